using UnityEngine;

/// <summary>
/// When the player or a car enters while by_auto_btn is inactive, opens tutorial step 1 on miss1,
/// sets its bag flag and disables itself.
/// </summary>
public class trigpistol : MonoBehaviour {
	public Control cc;
	public GameObject[] bot;
	// Use this for initialization
	void Start () {
		cc=FindObjectOfType<Control>();
	}
	void OnTriggerEnter(Collider other){
		if(other.tag=="Player" || other.tag=="car"){
			if(!cc.by_auto_btn.activeSelf){
				FindObjectOfType<miss1>().OpenTutorI(1);
				FindObjectOfType<miss1>().bag=true;
				this.gameObject.SetActive(false);
			}
		}
	}
}
