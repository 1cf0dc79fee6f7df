using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class missiondestroy : MonoBehaviour {

	public	Control cc;
	public	PlayerController pc;
	public	GameObject kills1;
	public	GameObject kills2;
	public	Text miss;
	private	float _t;
	// Use this for initialization
	void Start ()
	{
		cc = FindObjectOfType<Control>();
		pc = FindObjectOfType<PlayerController>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	IEnumerator Mission() {
		//открывается после пауза
		yield return new WaitForSeconds(3);// время выполнения мини-миссии
		miss.enabled = false;// то, что пишется на сообщении
		Destroy(gameObject);		
	}
	void OnTriggerEnter(Collider other) {
		if (other.name=="FPSController")
		{
			cc.mission = true;
			// Random.Range with ints excludes the top value, so status is 3 or 4.
			cc.status = Random.Range(3,5);
			pc.missionFlag_Kills = true;
			pc.mission_Kills = 0;
			cc.cc.botNum = 0;
			// The kill target is between 10 and 24.
			pc.missionFlag_KillsNeed = Random.Range(10,25);
			miss.enabled = true;
			transform.parent.GetComponent<missioncontroller>().HideOther(gameObject);
			other.GetComponent<PlayerController>().UpdMissionGUI();
			miss.text = "Kill cops around and survive";
			StartCoroutine("Mission");
		}
	}
}
