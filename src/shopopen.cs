using UnityEngine;

/// <summary>
/// Turns the object toward the main camera around y only, and shows shopbtn while the player or a
/// car is inside its trigger, unless by_auto_btn is active; openshop calls HideJOY and then
/// StartShop on cc.cc.
/// </summary>
public class shopopen : MonoBehaviour {
	public  Control cc;
	public Transform cameraM;
	public GameObject shopbtn;
	// Use this for initialization
	void Start () {
		cc=FindObjectOfType<Control>();
		// Looks up the camera once by the exact name "Main Camera".
		cameraM = GameObject.Find("Main Camera").transform;
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(cameraM.position);
		// Keeps only the yaw, so the object turns toward the camera but never tilts.
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
	}
	void OnTriggerEnter(Collider other){
		if(other.tag=="Player" || other.tag=="car"){
			if(!cc.by_auto_btn.activeSelf){
				shopbtn.SetActive(true);
			}
		}
	}
	void OnTriggerExit(Collider other){
		if(other.tag=="Player" || other.tag=="car"){
			if(!cc.by_auto_btn.activeSelf){
				// Uses the same by_auto_btn check as entry, so the button stays shown if that
				// button became active while inside.
				shopbtn.SetActive(false);
			}
		}
	}
	public void openshop(){
		cc.cc.HideJOY();
		cc.cc.StartShop();
	}
}
