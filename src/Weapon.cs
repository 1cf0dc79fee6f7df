using UnityEngine;

/// <summary>
/// One weapon: a loaded magazine and spare magazines. An empty magazine is reloaded from the
/// spares after reloadTime; with none left the weapon cannot fire until the shop sells more.
/// </summary>
public class Weapon : MonoBehaviour
{
    public int bulletsInMag;
    public int bulletsMag;
    public int bulletsMagSize;
    public bool canFire = true;
    public Transform target;
    public int damage = 50;
    public float fireDelay = 0.2f;
    public float reloadTime = 1f;
    public float range = 50f;
    private float nextFire;
    private float _t;

    /// <summary>
    /// One shot, at most one per fireDelay: hurts the target picked by aim, or else what the
    /// forward ray hits within range.
    /// </summary>
    public void Fire()
    {
        if (!canFire || bulletsInMag <= 0 || Time.time < nextFire)
        {
            return;
        }
        nextFire = Time.time + fireDelay;
        bulletsInMag--;
        Player hurt = null;
        RaycastHit hit;
        if (target != null)
        {
            hurt = target.GetComponent<Player>();
        }
        else if (Physics.Raycast(new Ray(transform.position + transform.forward * 0.25f, transform.forward), out hit, range))
        {
            hurt = hit.collider.GetComponent<Player>();
        }
        if (hurt != null)
        {
            bool alive = hurt.health > 0;
            hurt.health -= damage;
            // A person shot dead counts as aggression, once; a pursuit bot counts its own death.
            if (alive && hurt.health <= 0 && hurt.GetComponent<Death_man>())
            {
                Control.GameController.aggression++;
            }
        }
    }

    public void WeaponRechargeNow()
    {
        if (bulletsMag > 0)
        {
            bulletsMag--;
            bulletsInMag = bulletsMagSize;
        }
    }

    void Update()
    {
        if (bulletsInMag > 0)
        {
            _t = 0;
        }
        else if (bulletsMag > 0)
        {
            _t += Time.deltaTime;
            if (_t >= reloadTime)
            {
                WeaponRechargeNow();
            }
        }
        else
        {
            canFire = false;
        }
    }
}
