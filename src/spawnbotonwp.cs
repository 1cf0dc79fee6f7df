using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns AI cars from prefabs under Resources "Car/" at child waypoints of this object, within a
/// distance band around res_car. Start fills up to maxbot cars through repeated random passes over
/// the waypoints. Every 200 frames, Update destroys cars beyond HightDist and spawns more at
/// qualifying waypoints until countbot reaches maxbot. Each spawned car gets its spawn waypoint, a
/// random next waypoint as target, a NavMeshAgent destination and a reference back to this spawner.
/// </summary>
public class spawnbotonwp : MonoBehaviour
{
    public int maxbot;
    public int countbot;

    public WP[] WP;
    public Transform CurrWp;
    public int RandomCount;
    public Res_Car res_car;

    public float lowDist;
    public float HightDist;

    public List<Car> carmass;

    public static UnityEngine.Object[] _carAIs;
    /// <summary>
    /// Loads the prefabs on first access and caches them in the static _carAIs, so every spawner
    /// instance shares one load.
    /// </summary>
    public static UnityEngine.Object[] carAIs
    {
        get
        {
            if (_carAIs == null)
                _carAIs = Resources.LoadAll("Car/");

            return _carAIs;
        }
    }


    void Start()
    {
        // GetComponentsInChildren also searches this object itself and lists it first if it has a
        // WP.
        WP = gameObject.GetComponentsInChildren<WP>();
        // Repeats full passes over the waypoints until countbot reaches maxbot.
        while (countbot < maxbot)
        {
            // Starts at index 1, so the first WP found is never used as a spawn point.
            for (int i = 1; i < WP.Length; i++)
            {
                if (maxbot > countbot)
                {
                    // The integer Range excludes its maximum, so with a RandomCount of 4 a
                    // waypoint passes one time in four, and with a RandomCount of 1 or less it
                    // never passes.
                    if (UnityEngine.Random.Range(0, RandomCount) == 1)
                    {
                        Vector3 distance = WP[i].transform.position - res_car.transform.position;
                        float dist = distance.magnitude;
                        // Only waypoints strictly between lowDist and HightDist from res_car
                        // qualify; with a band of 50 to 200, a waypoint 120 away passes and one
                        // 200 away does not.
                        if (lowDist < dist && dist < HightDist)
                        {
                            // The upper bound is exclusive, so IDcar falls in 0 to Length-1.
                            int IDcar = UnityEngine.Random.Range(0, carAIs.Length);
                            if (IDcar > carAIs.Length)
                                IDcar = carAIs.Length - 1;
                            GameObject tmp = Instantiate(carAIs[IDcar]) as GameObject;
                            tmp.name = "Car_player1";
                            // Scatters the car up to 0.5 units on x and z around the waypoint
                            // while keeping its height.
                            tmp.transform.position = new Vector3(UnityEngine.Random.Range(WP[i].transform.position.x - 0.5f, WP[i].transform.position.x + 0.5f), WP[i].transform.position.y, UnityEngine.Random.Range(WP[i].transform.position.z - 0.5f, WP[i].transform.position.z + 0.5f));
                            WP wp_tmp = WP[i].GetComponent<WP>();

                            Car car_tmp = tmp.GetComponent<Car>();
                            // The randomly chosen next waypoint becomes both the target and the
                            // direction the car faces.
                            int rand = UnityEngine.Random.Range(0, wp_tmp.next_wps.Count);
                            car_tmp.target = wp_tmp.next_wps[rand].transform.position;
                            car_tmp.res_Car = res_car;
                            car_tmp.gameObject.transform.LookAt(wp_tmp.next_wps[rand].transform);
                            car_tmp.current_wp = wp_tmp.transform;
                            car_tmp.agent = car_tmp.GetComponent<NavMeshAgent>();
                            // The agent is first sent to the spawn waypoint itself, while target
                            // holds the next waypoint.
                            car_tmp.agent.SetDestination(wp_tmp.transform.position);
                            car_tmp.spawnbot = this;
                            countbot++;
                        }
                    }
                }
            }

            // Start returns only if a pass ends with countbot still 0; once any car exists, the
            // loop goes on until maxbot is reached.
            if (countbot == 0)
            {                
                return;
            }
        }
    }
    void randomDestroy()
    {
        // Checks every Car in the scene, not only those spawned here, and destroys each one
        // farther than HightDist from res_car.
        Car[] cars = FindObjectsOfType<Car>();
        for (int i = 0; i < cars.Length; i++)
        {
            Vector3 distance = cars[i].transform.position - res_car.transform.position;
            float dist = distance.magnitude;
            if (dist > HightDist)
            {
                Destroy(cars[i].gameObject);
            }
        }
    }
    void Update()
    {
        // Runs on frames 1, 201, 401 and so on.
        if (Time.frameCount % 200 == 1)
        {
            randomDestroy();
            // Unlike Start, there is no random roll here: each waypoint in the distance band
            // spawns a car until maxbot is reached.
            for (int i = 1; i < WP.Length; i++)
            {
                if (maxbot > countbot)
                {
                    Vector3 distance = WP[i].transform.position - res_car.transform.position;
                    float dist = distance.magnitude;
                    if (lowDist < dist && dist < HightDist)
                    {
                        int IDcar = UnityEngine.Random.Range(0, carAIs.Length);
                        if (IDcar > carAIs.Length)
                            IDcar = carAIs.Length - 1;
                        GameObject tmp = Instantiate(carAIs[IDcar]) as GameObject;
                        tmp.name = "Car_player1";
                        tmp.transform.position = new Vector3(UnityEngine.Random.Range(WP[i].transform.position.x - 0.5f, WP[i].transform.position.x + 0.5f), WP[i].transform.position.y, UnityEngine.Random.Range(WP[i].transform.position.z - 0.5f, WP[i].transform.position.z + 0.5f));
                        WP wp_tmp = WP[i].GetComponent<WP>();

                        Car car_tmp = tmp.GetComponent<Car>();
                        int rand = UnityEngine.Random.Range(0, wp_tmp.next_wps.Count);
                        car_tmp.target = wp_tmp.next_wps[rand].transform.position;
                        car_tmp.res_Car = res_car;
                        car_tmp.gameObject.transform.LookAt(wp_tmp.next_wps[rand].transform);
                        car_tmp.current_wp = wp_tmp.transform;
                        car_tmp.agent = car_tmp.GetComponent<NavMeshAgent>();
                        car_tmp.agent.SetDestination(wp_tmp.transform.position);
                        car_tmp.spawnbot = this;
                        countbot++;
                    }
                }
            }

        }
    }
}
