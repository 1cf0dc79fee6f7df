using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the Image shown exactly when go is inactive, and writes enabled only when the state
/// differs.
/// </summary>
public class ShowHideImage : MonoBehaviour {
	Image img;
	public GameObject go;
	// Use this for initialization
	void Awake(){
		img = GetComponent<Image>();
	}
	
	// Update is called once per frame
	void Update () {
		if(img.enabled){
			if(go.activeSelf){
				img.enabled=false;
			}
		} else {
			if(!go.activeSelf){
				img.enabled=true;
			}
		}
	}
}
