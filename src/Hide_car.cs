using UnityEngine;

/// <summary>
/// Shows cars only within 100 units of this object.
/// </summary>
public class Hide_car : MonoBehaviour
{
    public GameObject[] car;

    private void Start()
    {
        // The list is captured once at Start, so cars spawned later are never managed; a destroyed
        // car's entry is skipped.
        car = GameObject.FindGameObjectsWithTag("car");
    }

    private void Update()
    {
        for (int i = 0; i < this.car.Length; i++)
        {
            if (this.car[i] == null) continue;
            Vector3 offset = this.car[i].transform.position - this.transform.position;
            float distance = offset.magnitude;
            if (distance < 100f)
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
