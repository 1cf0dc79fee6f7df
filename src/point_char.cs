using UnityEngine;

public class point_char : MonoBehaviour {
	public int type;
	private Transform parent;
	// Use this for initialization
	void Start () {
		// The scene must contain an object named "player_detected".
		parent = GameObject.Find("player_detected").transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Follows the target on X and Z but keeps its own height.
		gameObject.transform.position = new Vector3(parent.position.x, gameObject.transform.position.y, parent.position.z);
		// Type 0 keeps its own heading. Any other type copies the target's yaw.
		if (type!=0)
		{
		gameObject.transform.eulerAngles= new Vector3(gameObject.transform.eulerAngles.x, parent.transform.eulerAngles.y, gameObject.transform.eulerAngles.z);
		}
	}
}
