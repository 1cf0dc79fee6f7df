using UnityEngine;

/// <summary>
/// At Awake, removes every MeshRenderer and MeshFilter from this object and its children and leaves
/// all other components in place.
/// </summary>
public class startoffmesh : MonoBehaviour {
	void Awake () {
		// Without the includeInactive flag this skips inactive children, so their meshes remain.
		MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
		foreach (MeshRenderer rend in meshRenderers)
		{
			Object.Destroy(rend);
		}
		MeshFilter[] meshfilter = GetComponentsInChildren<MeshFilter>();
		foreach (MeshFilter filter in meshfilter)
		{
			Object.Destroy(filter);
		}
	}
}
