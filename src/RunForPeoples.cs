using UnityEngine;

/// <summary>
/// Requests the "MoveMove" state each frame. The object needs an Animator.
/// </summary>
public class RunForPeoples : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<Animator>().Play("MoveMove");
    }
}
