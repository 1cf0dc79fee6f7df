/*
 * Holds this object at its start position. When that position is 150 units or more from point, it
 * places the object on the line toward the start, exactly 150 units from point.
 */
using System;
using UnityEngine;

public class posttranslate : MonoBehaviour{
	private Vector3 original;
	public Transform point; 
	public float mapDiast;
	private Vector3 Direction;
	
	void Start () {		
		original = gameObject.transform.position;
	}
	void Update () 
	{
		Direction = original-point.position;
		if (Direction.magnitude<150)
		{
			transform.position = original;
		}
		else
		{
			Direction.Normalize();
			transform.position = point.position+Direction*150;
		}
	}
}
