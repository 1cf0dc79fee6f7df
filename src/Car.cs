using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Traffic car: drives its agent to current_wp, then on to a random next waypoint, and so on.
/// </summary>
public class Car : MonoBehaviour
{
    public NavMeshAgent agent;
    public Res_Car res_Car;
    public spawnbotonwp spawnbot;
    public Transform current_wp;
    public Vector3 target;

    // Taken at Awake: Res_Car sets the destination right after Instantiate.
    void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        if (current_wp != null && agent.remainingDistance < 1f)
        {
            List<Transform> next = current_wp.GetComponent<WP>().next_wps;
            current_wp = next[Random.Range(0, next.Count)];
            target = current_wp.position;
            agent.SetDestination(target);
        }
    }

    // A spawner fills the place of a car that is gone.
    void OnDestroy()
    {
        if (spawnbot != null)
        {
            spawnbot.countbot--;
        }
    }
}
