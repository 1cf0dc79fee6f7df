/*
 * Every frame, activates each district within 100 units of this object and deactivates farther
 * ones. SetActive is called only when the state changes.
 */
using UnityEngine;

public class City_district : MonoBehaviour
{
    public GameObject[] district;

    private void Update()
    {
       for(int i =0; i < district.Length; i++)
        {
            Vector3 offset = this.district[i].transform.position - base.transform.position;
            float distance = offset.magnitude;
            if (distance < 100.0f)
            {
                if (!this.district[i].activeSelf)
                {
                    this.district[i].SetActive(true);
                }
            }
            else if (this.district[i].activeSelf)
            {
                this.district[i].SetActive(false);
            }
        }
    }
}
