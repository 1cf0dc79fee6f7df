/*
 * When the player enters "Water" or touches "Car_player1", spawns the Resources prefab "Blood_man"
 * 0.8 units above the player. Health and game state are left unchanged here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Death_player : MonoBehaviour
{
    public Control control;
    public GameObject player;
 
    private void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.name == "Water")
        {
            GameObject blood = (GameObject)Instantiate(Resources.Load("Blood_man", typeof(GameObject)));
            blood.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 0.8f, this.transform.position.z);
            return;
        }
        if (other.name == "Car_player1")
        {
            GameObject blood = (GameObject)Instantiate(Resources.Load("Blood_man", typeof(GameObject)));
            blood.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 0.8f, this.transform.position.z);
            return;
        }
    }
}
