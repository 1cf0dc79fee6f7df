using UnityEngine;

/// <summary>
/// Navigation arrow: while enabled it points at target.
/// </summary>
public class arrow : MonoBehaviour
{
    public Vector3 target;

    void Update()
    {
        transform.LookAt(target);
    }
}
