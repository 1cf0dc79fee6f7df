/*
 * Destroys its object on the 101st physics step after Start.
 */
using UnityEngine;

public class Del : MonoBehaviour
{
    private int t;

    private void Start()
	{
		this.t = 0;
	}

	private void FixedUpdate()
	{
		this.t++;
		if (this.t > 100)
		{
			Object.Destroy(base.gameObject);
		}
	}


}
