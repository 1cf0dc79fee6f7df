/*
 * Keeps this object above "player_detected" in X and Z while it holds its own height. When type is
 * not zero, it also copies that object's Y rotation. The lookup is by name, so that object must
 * exist at Start.
 */
using UnityEngine;

public class point_char : MonoBehaviour {
	public int type;
	private Transform target;
	// Use this for initialization
	void Start () {
		target = GameObject.Find("player_detected").transform;
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.position = new Vector3(target.position.x, gameObject.transform.position.y, target.position.z);
		if (type!=0)
		{
		gameObject.transform.eulerAngles= new Vector3(gameObject.transform.eulerAngles.x, target.eulerAngles.y, gameObject.transform.eulerAngles.z);
		}
	}
}
