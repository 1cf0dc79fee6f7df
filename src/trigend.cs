using UnityEngine;

/// <summary>
/// Sets endofbattle on miss1 whenever the player or a car enters; the trigger stays active and can
/// fire again.
/// </summary>
public class trigend : MonoBehaviour {
	public Control cc;
	// Use this for initialization
	void Start () {
		cc=FindObjectOfType<Control>();
	}
	void OnTriggerEnter(Collider other){
		if(other.tag=="Player" || other.tag=="car"){
			FindObjectOfType<miss1>().endofbattle=true;
		}
	}
}
