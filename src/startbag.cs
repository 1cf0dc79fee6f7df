using UnityEngine;

/// <summary>
/// On entry by the player or a car, opens tutorial step 5 on mission0, sets its startbag flag,
/// points the arrow at the bag, shows the bag and then disables itself.
/// </summary>
public class startbag : MonoBehaviour {
	public Control cc;
	public GameObject bag;
	// Use this for initialization
	void Start () {
		cc=FindObjectOfType<Control>();
	}
	void OnTriggerEnter(Collider other){
		if(other.tag=="Player" || other.tag=="car"){
			FindObjectOfType<mission0>().OpenTutorI(5);
			FindObjectOfType<mission0>().startbag=true;
			GameObject.Find("arrow").GetComponent<arrow>().target=bag.transform.position;
			bag.SetActive(true);
			// Deactivating this object stops further triggers, so the sequence runs once.
			this.gameObject.SetActive(false);
		}
	}
}
