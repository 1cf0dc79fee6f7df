using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Waypoint node that lists its next waypoints; in the scene view it draws a green line to each
/// next waypoint that is not null.
/// </summary>
public class WP : MonoBehaviour
{
    public List<Transform> next_wps;
    public Transform[] prev_wps;

    void  OnDrawGizmos()
    {
         foreach(Transform next_wp in next_wps){
          if ( next_wp != null ){
           Gizmos.color = Color.green;
           // Both ends of the line are lifted 5 units on y.
           Gizmos.DrawLine ( new Vector3(transform.position.x, transform.position.y + 5.0f, transform.position.z),  new Vector3(next_wp.position.x, next_wp.position.y + 5.0f, next_wp.position.z));
         }}
       }
}
