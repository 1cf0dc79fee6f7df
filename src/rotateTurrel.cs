using UnityEngine;

/// <summary>
/// Sweeps the object back and forth about its local y axis while isActive is set and its Rigidbody
/// is kinematic.
/// </summary>
public class rotateTurrel : MonoBehaviour {
	private Vector3 rotator;
	private float speed;
	private int i;
	private Rigidbody rigidbodyL;
	public bool isActive=false;
	// Use this for initialization
	void Start () {
		rotator =new Vector3(0f,1f,0f);
		speed=0.2f;
		rigidbodyL=GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {
		if(isActive && rigidbodyL.isKinematic){
			// This is the quaternion's y component, not an angle, so a limit of ±0.3 is about ±35
			// degrees; beyond it the step reverses sign.
			if(transform.localRotation.y<-0.3f || transform.localRotation.y>0.3f){
				speed=-speed;
			}
			// Rotate takes degrees, so each frame turns 0.2 degrees and the sweep speed depends on
			// the frame rate.
			transform.Rotate(rotator*speed);
		}
	}
}
