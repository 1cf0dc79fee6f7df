/*
 * Another mission step in the same pattern. Entering on foot starts it and shows page 0. When bag
 * is set and the auto button is active, every car agent is turned on and the arrow retargets to
 * car[0]. Closing a tutorial only unpauses. A win stores currmiss 5. No vehicle entry is handled
 * here.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class miss3 : MonoBehaviour {
	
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
		
	}
	void Update ()
	{
		if (!control1&&cc.by_auto_btn.activeSelf)
		{			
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
		if (bag && cc.by_auto_btn.activeSelf)
		{
			cc.status = 0;
			foreach (NavMeshAgent agent in car)
			{
				agent.gameObject.SetActive(true);
				agent.enabled = true;
				bag = false;
				arrow.GetComponent<arrow>().target = agent.transform.position;
			}
			// Clearing bag makes the activation run once for each request.
			bag = false;
			arrow.GetComponent<arrow>().target = car[0].transform.position;
		}

		if (win)
		{
			cc.cc.HideJOY();
			PlayerPrefs.SetInt("currmiss",5);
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
