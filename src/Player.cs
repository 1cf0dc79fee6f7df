using UnityEngine;

/// <summary>
/// Health of the player, a pedestrian or a pursuit bot. The player's death runs once.
/// </summary>
public class Player : MonoBehaviour
{
    public int health = 100;
    private bool dead;

    void Update()
    {
        if (!dead && health <= 0 && GetComponent<PlayerController>())
        {
            dead = true;
            GetComponent<PlayerController>().Death();
        }
    }
}
