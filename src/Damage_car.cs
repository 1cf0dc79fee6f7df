/*
 * Tracks a car's health, set to 300 at Start. Each trigger contact with a collider whose name is
 * not in the exclusion list costs one point and plays a hit sound. Each frame, if this is the
 * player's current car and the player is in it, the life bar is scaled to the remaining health.
 * Below 0 health, the game shows an explosion, pauses, opens the end menu and calls
 * GameController.Replay. Any car below 0 health explodes, adds to
 * PlayerController.ObjectDestruction and destroys itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Damage_car : MonoBehaviour
{
    public int health;
    public Control control;
    public Cameras cameras;
    public AudioClip hit;
    public AudioSource damage_audio;
    private bool oneshot;
 
    private void Start()
    {
        this.health = 300;
        this.cameras = base.GetComponent<Cameras>();
        this.control = FindObjectOfType<Control>();
    }
    private void Update()
    {
        // Cars are matched to the player's current car by the random name from Cameras.
        if (this.control.name_car == this.cameras.name_car)
        {
            if (Control.GameController.by_auto_btn.activeSelf)
            {
                // The x scale is health / 300 as a float, so 150 health gives 0.5.
                this.control.life_bar.transform.localScale = new Vector3(this.health / 300f, 0.5f, 1f);
                // From 300, it takes 301 hits to go below 0.
                if (this.health < 0)
                {
                    // No end menu appears once a replay or quit is already underway.
                    if (!this.control.Replay && !this.control.Quit)
                    {
                        if (!this.control.end_menu.activeSelf)
                        {
                            
                            GameObject explosion = (GameObject)Instantiate(Resources.Load("Explosion", typeof(GameObject)));
                            explosion.transform.position = base.transform.position;
                            this.control.Pause = true;
                            Time.timeScale = 0f;
                            this.control.end_menu.SetActive(true);
                            FindObjectOfType<GameController>().Replay();
                        }
                    }
                }
            }
        }
        // Update still runs at timeScale 0, so the player's car also reaches this in the same
        // frame, spawns a second explosion and is destroyed.
        if(this.health < 0)
        {
            GameObject explosion = (GameObject)Instantiate(Resources.Load("Explosion", typeof(GameObject)));
            explosion.transform.position = base.transform.position;
            FindObjectOfType<PlayerController>().ObjectDestruction++;
            Destroy(this.gameObject);
        }
    }
    
    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "Water")    
        { 
            // Setting health to 0 does not trigger the < 0 destruction; the water case ends the
            // game directly, when it is the car the player is in.
            this.health = 0;
            GameObject explosion = (GameObject)Instantiate(Resources.Load("Explosion", typeof(GameObject)));
            explosion.transform.position = base.transform.position;
            if (this.control.name_car == this.cameras.name_car && this.control.by_auto_btn.activeSelf)
            {
                this.control.Pause = true;
                Time.timeScale = 0f;
                this.control.end_menu.SetActive(true);
            }
        }
        else if(other.name != "road" &&  other.name != "Terrain_land" && other.name != "point_man" && other.name != "point_car" && other.name != "res_man" && other.name != "res_car" && other.name != "Car_detected" && other.name != "ai_man")
        {
            this.health--;
            this.damage_audio.PlayOneShot(this.hit);
        }
    }


}
