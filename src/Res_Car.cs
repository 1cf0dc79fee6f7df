/*
 * Spawns AI cars around this object: while MakeBotArroundPlayer is set, Update waits botAddDelay
 * seconds between rounds and each round makes count2resp attempts. Each spawned car is a random
 * prefab from the Resources folder Car/, placed radius units from this object with a random
 * heading, linked back to this spawner and sent by its navigation agent toward the nearest
 * WP-tagged waypoint collected in Start.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Res_Car : MonoBehaviour {

    public static Object[] _carAIs;
    /// <summary>
    /// Loads the Car/ resources on first access and caches them in a static field, so all spawners
    /// share one load.
    /// </summary>
    public static Object[] carAIs
    {
        get
        {
            if (_carAIs == null)
            {
                _carAIs = Resources.LoadAll("Car/");
            }

            return _carAIs;
        }
    }
    public int[] man;
    int timer;
    public int botcount;
    public int botNum;
    public int botMax;
    private float lifeDistance = 10f;
    public GameObject[] bot;
    public GameObject[] WP;
    public Transform currWP;
    public int radius = 60; // Spawn Radius

    public int count2resp; // bot Spawn count
    private float _t;

    public bool MakeBotArroundPlayer;
    public float botAddDelay;

    // Use this for initialization
    void Start()
    {
        WP = GameObject.FindGameObjectsWithTag("WP");

        lifeDistance = 10f;
        timer = 0;
        for (int i = 0; i < man.Length; i++)
        {
            man[i] = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (MakeBotArroundPlayer)
        {
            _t -= Time.deltaTime;
            // _t starts at zero, so the first round happens on the first frame.
            if (_t <= 0)
            {
                _t = botAddDelay;

                for (int i = 0; i < count2resp; i++)
                {
                    // botNum is raised before MakeBot checks it, so refused attempts count too;
                    // with botMax 5, cars spawn only on the attempts that bring botNum to 1
                    // through 4.
                    botNum++;
                    MakeBot();
                }

            }
        }
    }

    /// <summary>
    /// Same rule as the player's search: nearest within 100 units, otherwise a random element, null
    /// when the array is empty.
    /// </summary>
    GameObject ClosestObject(GameObject[] obj, GameObject target)
    {
        float minDist = 10000;
        if (obj.Length > 0)
        {
            GameObject closest = obj[Random.Range(0, obj.Length)];
            for (int i = 0; i < obj.Length; i++)
            {
                if ((target.transform.position - obj[i].transform.position).sqrMagnitude < minDist)
                {
                    minDist = (target.transform.position - obj[i].transform.position).sqrMagnitude;
                    closest = obj[i];
                }
            }
            return closest;
        }
        return null;
    }

    public void MakeBot()
    {
        if (CanMakeBot())
        {
            // The int overload of Random.Range excludes its upper bound, giving indices 0 to
            // Length - 1.
            int rnd = Random.Range(0, carAIs.Length);
            if (rnd > carAIs.Length)
                rnd = carAIs.Length;

            int angle = Random.Range(0, 360);
           

            Vector3 pos = new Vector3(radius * Mathf.Sin(angle), 0, radius * Mathf.Cos(angle));

            GameObject tempBot = Instantiate(carAIs[rnd], this.transform.position + pos, Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0))) as GameObject;
            // Throws if the scene has no "WP"-tagged objects, since ClosestObject then returns null.
            currWP = ClosestObject(WP, tempBot).transform;
            // Every car spawned here gets this same name.
            tempBot.name = "Car_player1";
            Car car = tempBot.GetComponent<Car>();
            car.res_Car = this;
            car.current_wp = currWP;
            car.agent.SetDestination(currWP.position);
        }
    }

    public bool CanMakeBot()
    {
        if (botNum < botMax)
        {
            return true;
        }
        return false;
    }

}
