/*
 * Each frame, shows b1 and b2 while g1 or g2 is active and hides them when both are inactive;
 * invert reverses this. SetActive is called only when a state actually differs. For example,
 * invert true with g2 active hides both.
 */
using UnityEngine;

public class ShowHideBtn : MonoBehaviour
{
    public GameObject g1;
    public GameObject g2;

    public GameObject b1;
    public GameObject b2;
    /// <summary>
    /// With invert set, b1 and b2 are visible only while g1 and g2 are both inactive.
    /// </summary>
    public bool invert;
    // Update is called once per frame
    void Update()
    {
        if(!invert)
        {
            if (g1.activeSelf || g2.activeSelf)
            {
                if (!b1.activeSelf)
                {
                    b1.SetActive(true);
                }
                if (!b2.activeSelf)
                {
                    b2.SetActive(true);
                }
            }
            else
            {
                if (b1.activeSelf)
                {
                    b1.SetActive(false);
                }
                if (b2.activeSelf)
                {
                    b2.SetActive(false);
                }
            }
        }
        else
        {
            if (g1.activeSelf || g2.activeSelf)
            {
                if (b1.activeSelf)
                {
                    b1.SetActive(false);
                }
                if (b2.activeSelf)
                {
                    b2.SetActive(false);
                }
            }
            else
            {
                if (!b1.activeSelf)
                {
                    b1.SetActive(true);
                }
                if (!b2.activeSelf)
                {
                    b2.SetActive(true);
                }
            }
        }
    }
}
