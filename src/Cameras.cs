/*
 * Holds a car's camera views, body and interior. Start gives the car a random numeric name used as
 * its identity.
 */
using UnityEngine;

public class Cameras : MonoBehaviour
{
    public GameObject[] View; 
    public string name_car;
  
    public GameObject car_body;
    public GameObject car_salon;
    private void Start()
    {
        this.name_car = string.Empty + (int)Mathf.Round(Random.Range(0f, 100f) * 100f);
    }
}
