using UnityEngine;

/// <summary>
/// The player's seven weapons (0 pistol, 1 shotgun, 2 rifle, 3 machine gun, 4 sniper rifle,
/// 5 grenade launcher, 6 grenades). While the fire button is held the current one fires.
/// </summary>
public class WeaponController : MonoBehaviour
{
    public Weapon[] weapons;
    public int currentWeaponId;
    public bool isFire;

    /// <summary>
    /// The spare magazines come from the shop's saved counts (Shop.SaveShopPrefs), before
    /// PlayerController's Awake makes sure the pistol has one.
    /// </summary>
    void Awake()
    {
        Shop shop = FindObjectOfType<GameController>().shop.GetComponent<Shop>();
        shop.GetShopPrefs();
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].bulletsMag = shop.mags[i];
        }
    }

    public void ChangeWeaponTo(int id)
    {
        currentWeaponId = id;
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].gameObject.SetActive(i == id);
        }
    }

    public void FireDown()
    {
        isFire = true;
    }

    public void FireUp()
    {
        isFire = false;
    }

    void Update()
    {
        if (isFire)
        {
            weapons[currentWeaponId].Fire();
        }
    }

    /// <summary>
    /// Sent by PlayerController at the end of a level: the player stops moving and firing.
    /// </summary>
    void StopController()
    {
        isFire = false;
        enabled = false;
        GetComponent<Move_player>().enabled = false;
    }
}
