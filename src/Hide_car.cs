using UnityEngine;

/// <summary>
/// Shows cars only within 100 units of this object.
/// </summary>
public class Hide_car : MonoBehaviour
{
    public GameObject[] car;

    private void Start()
    {
        // The list is captured once at Start, so cars spawned later are never managed, and a
        // destroyed car leaves a dead entry that throws on access.
        car = GameObject.FindGameObjectsWithTag("car");
    }

    private void Update()
    {
        for (int i = 0; i < this.car.Length; i++)
        {
            Vector3 target = this.car[i].transform.position - this.transform.position;
            float num = target.magnitude;
            if (num < 100f)
            {
                if (!this.car[i].activeSelf)
                {
                    this.car[i].SetActive(true);
                }
            }
            else if (this.car[i].activeSelf)
            {
                this.car[i].SetActive(false);
            }
        }
    }
}
