using UnityEngine;

/// <summary>
/// Holds only the loadingtext reference and the startimage flag; its methods are empty.
/// </summary>
public class loading : MonoBehaviour {
	public GameObject loadingtext;
	public bool startimage;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
