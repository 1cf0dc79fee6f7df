using UnityEngine;

public class TestAnim : MonoBehaviour {

   public Animator animator;

   public int value = 1;

	// Use this for initialization
	void Start () 
   {
       
	}
	
	// Update is called once per frame
	void Update () 
   {
        // Sent every frame, so the Animator's integer "switch" follows value when it changes in
        // the inspector.
        animator.SetInteger("switch", value);
    }
}
