using UnityEngine;

/// <summary>
/// Hides this marker's renderer once the scene starts.
/// </summary>
public class Point : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Renderer>().enabled = false;
    }


}
