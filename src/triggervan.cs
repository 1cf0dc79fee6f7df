using UnityEngine;

/// <summary>
/// Empty marker component; trigcasino checks for it on the entering car.
/// </summary>
public class triggervan : MonoBehaviour {
	// Use this for initialization
	public void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	
	}
}
