/*
 * Mission step that turns a shop request into a survival round. When the auto button is active and
 * the car has a triggervan component, page 2 opens once. A shop request shows fader. Fade then
 * waits 3 seconds, hides it and starts a 300-unit timer with status 5 and a message. Mission hides
 * that message 3 seconds later. A win stores currmiss 6.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class miss4 : MonoBehaviour {
		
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
	public GameObject fader;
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
	}
	IEnumerator Fade()
	{
		yield return new WaitForSeconds(3);
		fader.SetActive(false);
		cc.mission = true;
		// Status 5 is applied only after the 3-second fade.
		cc.status = 5;
		pc.missionFlag_Timer = true;
		pc.mission_Timer = 300;
		miss.enabled = true;
		// The message first reads "Survive in 300".
		miss.text = "Survive in "+pc.mission_Timer;
		pc.UpdMissionGUI();
		// This Mission only hides the message. It leaves this object alive.
		StartCoroutine("Mission");
	}
	void Update ()
	{
		if (!control1&&cc.by_auto_btn.activeSelf)
		{			
			cc.status = 0;
			control1 = true;
		}
		
		if (!oneshotCar&&cc.by_auto_btn.activeSelf&&cc.car_transform.GetComponent<triggervan>())
		{
			OpenTutorI(2);
			oneshotCar = true;
		
		}
		if (shop)
		{
			// The flag is cleared before the coroutine starts, so a single request starts only one
			// fade.
			shop = false;
			
			fader.SetActive(true);
			
			StartCoroutine(Fade());
		}
		
		if (win)
		{
			cc.cc.HideJOY();
			PlayerPrefs.SetInt("currmiss",6);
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
	}
}
