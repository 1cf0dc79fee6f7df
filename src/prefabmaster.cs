using UnityEngine;

/// <summary>
/// Holds only three prefab references; it has no behaviour of its own.
/// </summary>
public class prefabmaster : MonoBehaviour {
	public GameObject bloodman;
	public GameObject bloodwoman;
	public GameObject blood;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
