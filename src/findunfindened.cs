using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lists parent's transforms, including parent itself, minus those tagged Player, Untagged, car, WP
/// or tank, then deactivates parent.
/// </summary>
public class findunfindened : MonoBehaviour {

	public GameObject parent;
	private Transform[] childp;
	private List<Transform> child;
	// Use this for initialization
	void Start () {
		child=new List<Transform>();
		// Inactive children are not returned.
		childp = parent.GetComponentsInChildren<Transform>();
		for(int i=0;i<childp.Length;i++){
			child.Add(childp[i]);
		}
		for(int i=0;i<child.Count;i++){
			if(child[i].gameObject.tag=="Player" || child[i].gameObject.tag=="Untagged" || child[i].gameObject.tag=="car" || child[i].gameObject.tag=="WP" || child[i].gameObject.tag=="tank"){
				// Removal shifts later items down, so the scan restarts at 0 after the increment.
				child.Remove(child[i]);
				i=-1;
			} else if(child[i].gameObject.tag=="Undefinded"){
				// Kept in the list; the scan goes on.
			}
		}
		// Deactivated only after collecting, since the search skips inactive objects.
		parent.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
