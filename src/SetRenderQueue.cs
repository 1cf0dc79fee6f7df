/*
 * At Awake, gives each of this renderer's materials the render queue held at the same index in
 * m_queues.
 */
using UnityEngine;

[AddComponentMenu("Rendering/SetRenderQueue")]
public class SetRenderQueue : MonoBehaviour {
	[SerializeField]
	protected int[] m_queues = new int[]{3000};

	protected void Awake () {
		Material[] materials = GetComponent<Renderer>().materials;
		// Stops at the shorter array, so the default single entry of 3000 sets only the first
		// material and other materials keep their queue.
		for( int i = 0; i < materials.Length && i < m_queues.Length; ++i ) {
			materials[i].renderQueue = m_queues[i];
		}
	}
}
