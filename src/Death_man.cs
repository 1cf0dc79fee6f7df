/*
 * Handles a pedestrian bot's death, which comes from its Player health reaching 0 or from trigger
 * contacts. DeathAction spawns blood matching the bot's gender and frees the bot's slot and count
 * in res_Man. It then drops a ragdoll, awards money, updates the score, removes the bot from aim's
 * targets and destroys the bot.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Death_man : MonoBehaviour
{
    public Ai_Man ai_Man;
    public GameObject man;
    public bool woman;
    public GameObject BotRagDoll;
    public SkinnedMeshRenderer meshObj;
    public Player player;
    public GameObject bloodman;
    public GameObject bloodwoman;
    public aim sanar;

    public Control cc;
    private void Start()
    {
        this.meshObj = base.GetComponentInChildren<SkinnedMeshRenderer>();
        this.player = base.GetComponent<Player>();
        cc = Control.GameController;
        this.ai_Man = base.GetComponent<Ai_Man>();
        this.man = base.gameObject;
        this.bloodwoman = UnityEngine.Object.FindObjectOfType<prefabmaster>().bloodwoman;
        this.bloodman = UnityEngine.Object.FindObjectOfType<prefabmaster>().bloodman;
    }

    private void Update()
    {
       // Destroy takes effect at the end of the frame, so this runs DeathAction on the frame
       // health reaches 0.
       if(this.player.health <= 0)
        {
            DeathAction();
        }
    }
    
    private void DeathAction()
    {
        GameObject blood;
        if (this.woman)
        {
            blood = UnityEngine.Object.Instantiate<GameObject>(this.bloodwoman);
        }
        else
        {
            blood = UnityEngine.Object.Instantiate<GameObject>(this.bloodman);
        }
        // Blood is placed 0.8 units above the bot's position.
        blood.transform.position = new Vector3(base.transform.position.x, base.transform.position.y + 0.8f, base.transform.position.z);
        this.ai_Man.res_Man.man[this.ai_Man.i] = 0;
        this.ai_Man.res_Man.botNum--;
        // The ragdoll faces 180 degrees in yaw with up to 5 degrees of random pitch and roll.
        UnityEngine.Object.Instantiate(this.BotRagDoll, base.transform.position, Quaternion.Euler(new Vector3(UnityEngine.Random.Range(-5f, 5f), 180f, UnityEngine.Random.Range(-5f, 5f))));
        // The integer Random.Range excludes 20, so the reward is 10 to 19.
        UnityEngine.Object.FindObjectOfType<PlayerController>().money += UnityEngine.Random.Range(10, 20);
        UnityEngine.Object.FindObjectOfType<PlayerController>().UpdateScore();
        if (UnityEngine.Object.FindObjectOfType<aim>())
        {
            UnityEngine.Object.FindObjectOfType<aim>().RemoveObj(base.gameObject);
        }
        UnityEngine.Object.Destroy(this.man);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.name == "Car_player1" || other.tag == "collider")
        {

            this.DeathAction();

        }
        if(other.tag == "car")
        {
            // An enabled controller marks a driven car, since Control enables it on entry and
            // disables it on exit. Such kills add aggression, which raises Control.status.
            if (other.GetComponent<RCCCarControllerV2>().enabled == true)
            {
              
                cc.aggression +=1;
                this.DeathAction();
            }
        }
    }

}
