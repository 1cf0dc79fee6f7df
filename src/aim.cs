/*
 * Keeps a list of the objects with a Player that are inside this trigger, leaving out the player's
 * own object. Each frame it gives the nearest one to the current weapon as its target.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Auto-aim zone in front of the player: the nearest object with a Player inside it becomes the
/// current weapon's target.
/// </summary>
public class aim : MonoBehaviour
{
    public List<GameObject> objs = new List<GameObject>();
    private WeaponController wc;

    void Start()
    {
        wc = FindObjectOfType<WeaponController>();
    }

    void OnTriggerEnter(Collider other)
    {
        // This leaves out the player's own object, and the Contains check stops a second entry
        // when the object enters the trigger again.
        if (other.GetComponent<Player>() && other.gameObject != wc.gameObject && !objs.Contains(other.gameObject))
        {
            objs.Add(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        objs.Remove(other.gameObject);
    }

    public void RemoveObj(GameObject go)
    {
        objs.Remove(go);
    }

    void Update()
    {
        // Removing null entries first keeps the distance loop from reading the transform of an
        // object that is gone.
        objs.RemoveAll(o => o == null);
        Transform nearest = null;
        float minDist = float.MaxValue;
        foreach (GameObject o in objs)
        {
            // Squared distances sort in the same order as true distances, and they need no square
            // root.
            float dist = (o.transform.position - wc.transform.position).sqrMagnitude;
            if (dist < minDist)
            {
                minDist = dist;
                nearest = o.transform;
            }
        }
        // With no one in range this is null, so Weapon.Fire uses its forward raycast instead.
        wc.weapons[wc.currentWeaponId].target = nearest;
    }
}
