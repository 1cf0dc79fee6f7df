/*
 * Spawns pedestrian bots around this object: while MakeBotArroundPlayer is set, Update makes one
 * attempt every botAddDelay seconds, starting on the first frame since _t begins at zero. Each
 * spawn picks a random prefab from bot, places it radius units from this object with a random
 * heading, and hands it this spawner through its Ai_Man component; spawning stops once botNum
 * reaches botMax.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class Res_Man : MonoBehaviour {

    public int[] man;
    int timer;
    public int botcount;
    public int botNum;
    public int botMax;
    private float lifeDistance = 10f;
    public GameObject[] bot;
    public int radius; // Spawn Radius

     private float _t;

    public bool MakeBotArroundPlayer;
    public float botAddDelay;

    // Use this for initialization
    void Start()
    {        
        lifeDistance = 10f;
        timer = 0;
        for (int i = 0; i < man.Length; i++)
        {
            man[i] = 0;
        }
      
    }

    // Update is called once per frame
    void Update()
    {
        if (MakeBotArroundPlayer)
        {
            _t -= Time.deltaTime;
            if (_t <= 0)
            {
                _t = botAddDelay;
                MakeBot();
            }
        }
    }

    public void MakeBot()
    {
        if (CanMakeBot())
        {
            // Only a spawn is counted, so a place that a death frees is filled again.
            botNum++;
            int angle = Random.Range(0, 360);
            Vector3 pos = new Vector3(radius * Mathf.Sin(angle), 0, radius * Mathf.Cos(angle));

            // Random.Range with ints excludes the upper bound, so any index from 0 to bot.Length -
            // 1 can be picked.
            GameObject tempBot = Instantiate(bot[Random.Range(0, bot.Length)], this.transform.position + pos, Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0))) as GameObject;
            tempBot.GetComponent<Ai_Man>().res_Man = this;
        }
    }

    public bool CanMakeBot()
    {
        if (botNum < botMax)
        {
            return true;
        }
        return false;
    }
    
}
