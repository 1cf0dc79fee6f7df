/*
 * Waypoint chain: when the player enters, this point hides and next_WP appears.
 */
using UnityEngine;

public class next_point : MonoBehaviour {

	public GameObject next_WP;
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player") 
		{
			gameObject.SetActive(false);
			next_WP.SetActive(true);
		}
	}
}
