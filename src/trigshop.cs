using UnityEngine;

/// <summary>
/// When the player or a car enters while by_auto_btn is inactive, sets shop on miss2 and disables
/// itself so this happens once.
/// </summary>
public class trigshop : MonoBehaviour {
	public Control cc;
	// Use this for initialization
	void Start () {
		cc=FindObjectOfType<Control>();
	}
	void OnTriggerEnter(Collider other){
		if(other.tag=="Player" || other.tag=="car"){
			if(!cc.by_auto_btn.activeSelf){
				FindObjectOfType<miss2>().shop=true;
				this.gameObject.SetActive(false);
			}
		}
	}
}
