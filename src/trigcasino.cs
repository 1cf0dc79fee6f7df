using UnityEngine;

/// <summary>
/// When an object tagged car that carries a triggervan component enters while by_auto_btn is
/// active, sets shop on miss4 and disables itself.
/// </summary>
public class trigcasino : MonoBehaviour {
	public Control cc;
	// Use this for initialization
	void Start () {
		cc=FindObjectOfType<Control>();
	}
	void OnTriggerEnter(Collider other){
		if(other.tag=="car" && other.GetComponent<triggervan>() && cc.by_auto_btn.activeSelf){
			FindObjectOfType<miss4>().shop=true;
			this.gameObject.SetActive(false);
		}
	}
}
