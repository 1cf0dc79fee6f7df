/*
 * Runs one mission in the same way as miss1. There is no starting money and no tutorial 3. A shop
 * request is handled instead. Entering on foot starts the mission and disables the box collider.
 * The first frame with the auto button active attaches the arrow to the player and points it at
 * target. The shop and win flags are set from outside and are checked every frame. Win stores
 * currmiss 4.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class miss2 : MonoBehaviour {
	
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
	public GameObject player;
	public GameObject target;
	public GameObject mission;
	public bool shop, win, bag;
	public bool endofbattle;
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
			// Closing page 16 stores currmiss 2.
			PlayerPrefs.SetInt("currmiss",2);
			pc.Win();
		}
	}
	void Update ()
	{
		if (!control1&&cc.by_auto_btn.activeSelf)
		{			
			// player must already be set by the foot entry.
			arrow.transform.position = player.transform.position;
			arrow.transform.parent = player.transform;
			arrow.GetComponent<arrow>().enabled = true;
			arrow.GetComponent<arrow>().target = target.transform.position;			
			control1 = true;
		}

		if (!oneshotCar&&cc.by_auto_btn.activeSelf)
		{
			cc.status = 0;
			oneshotCar = true;
		}
		if (shop)
		{
			OpenTutorI(2);
			cc.cc.HideJOY();
			cc.Pause = true;
			cc.cc.SetPause(false);
			cc.by_auto_btn.SetActive(false);
			cc.cc.StartShop();
			shop = false;
		}
		if (win)
		{
			cc.cc.HideJOY();
			PlayerPrefs.SetInt("currmiss",4);
			pc.Win();
		}
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.name=="FPSController")
		{
			cc.mission = true;
			mission.SetActive(false);
			player = other.gameObject;
			OpenTutorI(0);
			gameObject.GetComponent<BoxCollider>().enabled = false;
			
		}
		
		if (other.name=="suv_wh")
		{
			cc.mission = false;
			cc.status = 0;			
			cc.aggression = 0;
			pc.money+=1000;
			
			// Destroy is deferred to the end of the frame, so the parent lookup still works.
			Destroy(gameObject);
			transform.parent.GetComponent<missioncontroller>().ShowAll();
			
		}
	}
}
