using UnityEngine;

public class sizechange : MonoBehaviour {
	float x;
	float y;
	float z;
	Camera parent;
	// Use this for initialization
	void Start () {
		// The parent must carry a Camera.
		parent=transform.parent.GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
		// An orthographic camera sees 2*orthographicSize units vertically, so size 5 gives 10;
		// both axes use that height.
		transform.localScale=new Vector3(parent.orthographicSize*2,parent.orthographicSize*2,1);
	}
}
