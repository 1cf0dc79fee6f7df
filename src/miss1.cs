/*
 * Runs one mission through its trigger, flags and tutorial pages. Start adds 200 money. When the
 * player enters on foot, the mission turns on and the box collider is switched off, so this entry
 * fires only once. Update waits for the auto button to appear. It then attaches the arrow to the
 * player, points it at target and opens tutorial 3, each only once. OpenTutorI sets Pause and
 * shows a page, and CloseTutor clears Pause. When "suv_wh" arrives, the mission ends with 1000
 * money and the sibling missions are shown again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class miss1 : MonoBehaviour {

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
	public bool bag;
	public bool endofbattle;
	// Use this for initialization
	void Start ()
	{
		cc = FindObjectOfType<Control>();
		pc = FindObjectOfType<PlayerController>();
		pc.money+=200;
		pc.UpdateScore();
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
			// Closing page 16 stores currmiss 2 before Win.
			PlayerPrefs.SetInt("currmiss",2);
			pc.Win();
		}
	}
	void Update ()
	{
		if (!control1&&cc.by_auto_btn.activeSelf)
		{			
			// player is only assigned in OnTriggerEnter, so the foot entry must happen before the
			// auto button appears.
			arrow.transform.position = player.transform.position;
			arrow.transform.parent = player.transform;
			arrow.GetComponent<arrow>().enabled = true;
			arrow.GetComponent<arrow>().target = target.transform.position;
			control1 = true;
		}
		if (endofbattle)
		{
			cc.cc.HideJOY();
			// endofbattle is never cleared here, so this runs on every frame while it stays true.
			PlayerPrefs.SetInt("currmiss",3);
			pc.Win();
		}
		if (!oneshotCar&&cc.by_auto_btn.activeSelf)
		{
			cc.status = 0;
			OpenTutorI(3);
			oneshotCar = true;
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

			// Destroy takes effect at the end of the frame, so the next line can still reach the
			// parent.
			Destroy(gameObject);
			transform.parent.GetComponent<missioncontroller>().ShowAll();

		}
	}
}
