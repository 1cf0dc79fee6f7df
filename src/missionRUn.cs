/*
 * Escape mission trigger. When a car enters and no mission timer is running, it activates _point,
 * aims the arrow there from player_detected, sets a timer from the distance, hides the other
 * missions and sets destroy. Update then removes the object about 3 seconds later. If a timer is
 * already running, this object acts as a checkpoint: it adds 15 and removes itself. Entering on
 * foot only shows a message.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class missionRUn : MonoBehaviour {

	public	Control cc;
	public	PlayerController pc;
	public	GameObject arrow;
	public	Text miss;
	public	Damage_car[] cars;
	private	float _t;
	public  GameObject _point;
	public	bool destroy;
	// Use this for initialization
	void Start () {
		cc = Control.GameController;
		pc = FindObjectOfType<PlayerController>();
		arrow = GameObject.Find("arrow");
		cars = FindObjectsOfType<Damage_car>();
	}
	
	// Update is called once per frame
	void Update () {
		if (destroy)
		{
			// _t adds frame time, so removal happens just after 3 seconds.
			_t += Time.deltaTime;
			if (_t>3)
			{
				miss.enabled = false;
				Destroy(gameObject);
			}
		}
	}

	IEnumerator Mission() {
		//открывается после пауза
		yield return new WaitForSeconds(3);// время выполнения мини-миссии
		miss.enabled = false;// то, что пишется на сообщении
	}

	void OnTriggerEnter(Collider other) {
		if (other.tag=="car")
		{
			// destroy blocks re-entry during that delay.
			if (destroy==false)
			{
				if (pc.missionFlag_Timer==false)
				{
					_point.SetActive(true);
					cc.mission = true;
					// Random.Range with ints excludes the upper bound, so status is 2, 3 or 4.
					cc.status = Random.Range(2,5);
					arrow.SetActive(true);
					arrow.transform.position = other.transform.position;
					arrow.transform.parent = cc.player_detected.transform;
					arrow.transform.localPosition = Vector3.zero;
					arrow.transform.localEulerAngles = Vector3.zero;
					arrow.GetComponent<arrow>().enabled = true;
					arrow.GetComponent<arrow>().target = _point.transform.position;
					
					pc.missionFlag_Timer = true;
					// The timer is distance divided by 4, so 200 units gives 50.
					pc.mission_Timer = (_point.transform.position - other.transform.position).magnitude/4;
					miss.text = "Ride over city and escape from cops" ;
					miss.enabled = true;
					destroy = true;
					transform.parent.GetComponent<missioncontroller>().HideOther(gameObject);
					pc.UpdMissionGUI();
				}
				else
				{
					pc.mission_Timer+=15;
					_point.SetActive(true);
					arrow.GetComponent<arrow>().target = _point.transform.position;
					Destroy(gameObject);
				}
			}
		}
		else if (other.name=="FPSController")
		{
			miss.text = "You need a car to start this mission";
			miss.enabled = true;
			StartCoroutine(Mission());
		}
	}
}
