/*
 * Tutorial mission. Update watches the two joysticks, and once both have moved it opens page 2
 * once. A foot entry shows TUTOR and page 0. The first frame with the auto button active opens
 * page 3, turns on the car agents and attaches the arrow to the player. After bag is set, more
 * than one kill raises endofbattle, which opens page 12 once. Closing page 16 adds 300 money,
 * stores currmiss 2 and wins. A "suv_wh" entry ends the mission and shows the siblings again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class mission0 : MonoBehaviour {

	public	Control cc;
	public	PlayerController pc;
	public	GameObject arrow;
	public	Text miss;
	public	Damage_car[] cars;
	private	float _t;
	public  GameObject deliverend;
	public  GameObject TUTOR;
	public  GameObject[] TutorImage;
	public	Text[] Tutortext;
	public	Move_player mp;
	public  bool control1, control2, oneshotC, oneshotCar;
	public  NavMeshAgent[] car;
	public  bool bag;
	public bool startbag;
	public bool endofbattle;
	public GameObject mission;
	public GameObject player;
	// Use this for initialization
	void Start ()
	{
		cc = FindObjectOfType<Control>();
		pc = FindObjectOfType<PlayerController>();
		arrow = GameObject.Find("arrow");

		cars = FindObjectsOfType<Damage_car>();
		mp = pc.gameObject.GetComponent<Move_player>();
	}
	
	IEnumerator Mission() {
		//открывается после пауза
		yield return new WaitForSeconds(3);// время выполнения мини-миссии
		miss.enabled = false;// то, что пишется на сообщении
		Destroy(gameObject);		
	}
	public void OpenTutorI(int i)
	{
		cc.Pause = true;
		cc.cc.SetPause(false);
		TutorImage[i].SetActive(true);		
	}
	public void CloseTutor(int i)
	{
		cc.Pause = false;
		cc.cc.SetPause(true);
		if (i==16)
		{
			pc.money+=300;
			pc.UpdateScore();
			PlayerPrefs.SetInt("currmiss",2);
			pc.Win();
		}
	}
	void Update ()
	{
		// control1 and control2 stay true once set, so the two sticks can be used in any order.
		if (mp.joy.x!=0||mp.joy.y!=0)
		{
			control1 = true;
		}
		if (mp.joyHor.x!=0||mp.joyHor.y!=0)
		{
			control2 = true;
		}
		if (!oneshotC&&control1&&control2)
		{
			OpenTutorI(2);
			oneshotC = true;
		}
		// Kills must exceed 1, so two kills are needed. miss0bag zeroes a kill counter when it
		// sets bag.
		if (bag && pc.mission_Kills>1)
		{
			endofbattle = true;
			bag = false;
		}
		if (endofbattle)
		{
			OpenTutorI(12);
			// Clearing the flag keeps page 12 from reopening every frame.
			endofbattle = false;
		}
		if (!startbag)
		{
			// startbag is never set here, so the arrow follows car[0]'s current position on every
			// frame.
			arrow.GetComponent<arrow>().target = car[0].transform.position;	
		}
		if (!oneshotCar&&cc.by_auto_btn.activeSelf)
		{
			cc.status = 0;
			OpenTutorI(3);
			foreach (NavMeshAgent agent in car)
			{
				agent.gameObject.SetActive(true);
				agent.enabled = true;
				oneshotCar = true;
			}
			// This needs player, which the foot entry sets.
			arrow.transform.position = player.transform.position;
			arrow.transform.parent = player.transform;
			arrow.GetComponent<arrow>().enabled = true;
			arrow.GetComponent<arrow>().target = car[0].transform.position;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.name=="FPSController")
		{
			player = other.gameObject;
			cc.mission = true;
			mission.SetActive(false);
			TUTOR.SetActive(true);
			OpenTutorI(0);
			gameObject.GetComponent<BoxCollider>().enabled = false;
			
		}
		if (other.name=="suv_wh")
		{
			cc.mission = false;
			cc.status = 0;			
			cc.aggression = 0;
			pc.money+=1000;
			// Destroy is deferred, so the parent call below still runs.
			Destroy(gameObject);
			transform.parent.GetComponent<missioncontroller>().ShowAll();
			
		}
	}
}
