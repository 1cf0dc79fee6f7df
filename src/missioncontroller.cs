/*
 * Parent of the mission triggers. Start records every child transform so ShowAll can reactivate
 * them later. HideOther deactivates the active descendants other than the given one.
 */
using UnityEngine;

public class missioncontroller : MonoBehaviour {

	public Component[] mission;
	public Component[] missionStart;
	// Use this for initialization
	void Start () {
		missionStart = GetComponentsInChildren<Transform>();
	}
	
	public void HideOther(GameObject target)
	{
		// This list is rebuilt on every call and includes only active objects. Index 0 is this
		// object's own transform.
		mission = GetComponentsInChildren<Transform>();
		for (int i = 1; i<mission.Length; i++)
		{
			if (mission[i].gameObject.GetInstanceID()!=target.GetInstanceID())
			{
				mission[i].gameObject.SetActive(false);	
			}
		}
	}

	public void ShowAll()
	{
		// Starts at 1 to skip this object.
		for (int i = 1; i<missionStart.Length; i++)
		{
			// The null check skips children destroyed since Start, such as finished missions.
			if( missionStart[i]!=null)
			{
				missionStart[i].gameObject.SetActive(true);		
			}
		}
	}
	void Update () {
	
	}
}
