/*
 * Draws green editor gizmo lines from this waypoint to each non-null point in next, lifted five
 * units above both ends.
 */
using UnityEngine;

public class Point_car : MonoBehaviour
{
    public GameObject[] next;

    public void OnDrawGizmos()
    {
        foreach (GameObject point in next)
        {
            if (point != null)
            {
                Gizmos.color = Color.green;
                Gizmos.DrawLine(this.transform.position + new Vector3(0,5,0), point.transform.position + new Vector3(0, 5, 0));
            }

        }
    }
}
