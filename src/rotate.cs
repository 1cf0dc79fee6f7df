/*
 * Spins 1 degree per frame around Y. It also bobs vertically at 0.25 units per second and flips
 * direction whenever frameCount mod 10 is 1, which is once every 10 frames.
 */
using UnityEngine;

public class rotate : MonoBehaviour {
	private float bobDirection;
	private int i;
	void Start () 
	{
		transform.Rotate(0,1,0);
		bobDirection = 1;
	}
	void Update () {
    transform.Rotate(0,1,0);
    transform.Translate(new Vector3(0,bobDirection,0)*Time.deltaTime*0.25f);
	if ((Time.frameCount%10)==1)
	{
		bobDirection = -bobDirection;			
	}
						}
}
