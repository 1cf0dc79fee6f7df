using UnityEngine;

/// <summary>
/// On entry by the player or a car, opens tutorial step 2 on miss3, sets its bag flag and disables
/// itself so this runs once.
/// </summary>
public class trigtalk : MonoBehaviour {
	public Control cc;
	// Use this for initialization
	void Start () {
		cc=FindObjectOfType<Control>();
	}
	void OnTriggerEnter(Collider other){
		if(other.tag=="Player" || other.tag=="car"){
			FindObjectOfType<miss3>().OpenTutorI(2);
			FindObjectOfType<miss3>().bag=true;
			this.gameObject.SetActive(false);
		}
	}
}
