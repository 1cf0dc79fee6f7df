/*
 * Tutorial pickup trigger. If the auto button is hidden, it opens page 8, sets mission0's bag,
 * spawns each bot prefab near itself, refills the first weapon and clears a kill count. Otherwise
 * it opens page 7.
 */
using UnityEngine;

public class miss0bag : MonoBehaviour {
	public Control cc;
	public GameObject[] bot;
	// Use this for initialization
	void Start () {
		cc = FindObjectOfType<Control>();
	
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.tag=="Player" || other.tag=="car")
		{
			if (!cc.by_auto_btn.activeSelf)
			{
				FindObjectOfType<mission0>().OpenTutorI(8);
				FindObjectOfType<mission0>().bag = true;
				for (int i = 0; i < bot.Length; i++)
				{
					int angle = Random.Range(0,360);
					// Each bot lands 20 units from this object on the XZ plane.
					Vector3 spawn = new Vector3(20*Mathf.Sin(angle), 0, 20*Mathf.Cos(angle));
					Instantiate(bot[i], transform.position+spawn, Quaternion.Euler(new Vector3(0,Random.Range(0, 360),0)));
					gameObject.SetActive(false);
					other.GetComponent<WeaponController>().weapons[0].bulletsInMag = 8;
					cc.cc.playerController.mission_Kills = 0;
				}
				other.GetComponent<WeaponController>().weapons[0].bulletsMag++;
			}
			else
			{
				FindObjectOfType<mission0>().OpenTutorI(7);
			}

		}
	}
}
