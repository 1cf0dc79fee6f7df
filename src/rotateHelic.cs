using UnityEngine;

public class rotateHelic : MonoBehaviour {
    public float speed;
	// Use this for initialization
	void Start () {
        // Start overrides the inspector value with 12 degrees, applied on each frame.
        speed = 12;
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(0, speed, 0);
	}
}
