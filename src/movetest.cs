/*
 * Drives a CharacterController from input axes. Horizontal turns at 90 degrees per second.
 * Vertical moves forward at 5 units per second. vSpeed carries jumping and gravity between frames.
 */
using UnityEngine;

public class movetest : MonoBehaviour {
	private float vSpeed = 0.0f;
	private float speed = 5.0f;
	private float turnSpeed = 90.0f;
	private float jumpSpeed = 8.0f;
	private float gravity = 9.8f;
	
	void Update() {
		transform.Rotate(0, Input.GetAxis("Horizontal") * turnSpeed *             
		                 Time.deltaTime, 0);
		Vector3 moveDirection = transform.forward * 
			Input.GetAxis("Vertical") * speed;
		CharacterController controller = GetComponent<CharacterController>();
		if (controller.isGrounded) 
		{             
			// On the ground the vertical speed resets. Space sets it to 8, and gravity removes 9.8
			// per second, so the peak comes after about 0.8 seconds.
			vSpeed = 0.0f; 
			if (Input.GetKeyDown ("space")) 
			{                 
				vSpeed = jumpSpeed;             
			}         
		}
		vSpeed -= gravity * Time.deltaTime;         
		moveDirection.y = vSpeed;
		controller.Move(moveDirection * Time.deltaTime);
	}
}
