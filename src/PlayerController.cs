/*
 * Runs the player's HUD and mission outcome. Awake loads the money saved for the current location
 * and readies weapon 0. Update counts down the mission timer, checks the distance, kill, timer and
 * destruction objectives every fifth frame, and rewrites the ammo, health and mission labels every
 * twentieth frame. A completed objective pays money, clears its own flag so it runs once, resets
 * the shared Control state and removes every BotController. Win, Lose and Death set Time.timeScale
 * to 0, show a GameController end screen and save money under the current location's "Score" key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{

    /// <summary>
    /// Gates the countdown and the objective checks in Update; Win, Lose and Death set it false,
    /// but the twentieth-frame HUD refresh keeps running.
    /// </summary>
    public bool isActive;

    /// <summary>
    /// Loaded per location in Awake, changed by rewards, Death and the Shop, and saved by Win and
    /// Lose.
    /// </summary>
    public int money;

    /// <summary>
    /// Each missionFlag_ bool turns on one objective, and its Need value is the count to reach; for
    /// example, mission_Kills 5 against missionFlag_KillsNeed 5 completes the kill objective.
    /// </summary>
    public bool missionFlag_Kills;
    public int missionFlag_KillsNeed;

    public bool missionFlag_ObjectDestruction;
    public int missionFlag_ObjectDestructionNeed;


    /// <summary>
    /// In survival mode the kill labels show the current kill count and the time labels show the
    /// stored best score, in place of a target and a countdown.
    /// </summary>
    public bool survive;
    public bool missionFlag_Distance;

    public bool missionFlag_Timer;
    public bool missionFlag_deliver;

    public int mission_Kills;

    public int ObjectDestruction;

    /// <summary>
    /// Recomputed every fifth frame while missionFlag_Distance is set; a distance of 2 units or
    /// less wins the mission.
    /// </summary>
    public float mission_Distance;

    /// <summary>
    /// Lowered by Time.deltaTime every frame while isActive; when missionFlag_Timer is set and it
    /// reaches zero, the timer outcome runs.
    /// </summary>
    public float mission_Timer;

    public float boss_kill;

    public Vector3 mission_Target;

    /// <summary>
    /// One ammo label per weapon slot; UpdateWGUI and UpdateWGUIALL write indices 0 to 6, so this
    /// array and the weapon list each need at least seven entries.
    /// </summary>
    public Text[] wtxt;
    public Text weapontxt;
    public Image weaponimage;
    public Sprite[] weaponImass;

    /// <summary>
    /// Each numbered pair of labels is always given identical text.
    /// </summary>
    public Text score1;
    public Text score2;

    public Text health1;
    public Text health2;

    public Text Time1;
    public Text Time2;

    public Text Kills1;
    public Text Kills2;

    public Text Deliver;

    public Text Destroy1;
    public Text Destroy2;

    public Text targetText;

    public Player player;

    public GameObject hpbar;
    /// <summary>
    /// Full-health reference for the health bar, set to 2000 in Start whatever the inspector holds.
    /// </summary>
    public float starthp;

    /// <summary>
    /// Decides what timer expiry means: true pays 1000 and ends quietly, false shows "Failed" and
    /// starts GameController's Mission coroutine.
    /// </summary>
    public bool winorloose;

    WeaponController wc;
    GameController cc;

    void Awake()
    {
        isActive = true;
        wc = GetComponent<WeaponController>();
        // The saved Location index picks the per-location key; for example, Location 2 reads
        // "Score2".
        int l = PlayerPrefs.GetInt("Location");
        
            // With no saved "Score" key for the location the player starts with 500.
            money = (PlayerPrefs.HasKey("Score" + l)) ? PlayerPrefs.GetInt("Score" + l) : 500;
        
        
        // Writes all seven ammo labels once, after a 0.25 second delay.
        StartCoroutine("UpdateWGUIALL");
        cc = FindObjectOfType<GameController>();


        UpdateScore();

        // Selects slot 0 and makes sure it has at least one magazine.
        wc.ChangeWeaponTo(0);
        if (wc.weapons[0].bulletsMag < 1)
        {
            wc.weapons[0].bulletsMag++;
        }



    }


    void Start()
    {

        starthp = 2000;

    }

    /// <summary>
    /// Shows each objective's labels only while its flag is set; in survival mode the kill and time
    /// labels are shown regardless, and the time labels use best fit for their longer text.
    /// </summary>
    public void UpdMissionGUI()
    {

        Time1.enabled = missionFlag_Timer;
        Time2.enabled = missionFlag_Timer;


        Kills1.enabled = missionFlag_Kills;
        Kills2.enabled = missionFlag_Kills;

        Deliver.enabled = missionFlag_deliver;
        Destroy1.enabled = missionFlag_ObjectDestruction;
        Destroy2.enabled = missionFlag_ObjectDestruction;

        if (survive)
        {
            Kills1.enabled = true;
            Kills2.enabled = true;
            Time1.enabled = true;
            Time2.enabled = true;
            Time1.resizeTextForBestFit = true;
            Time2.resizeTextForBestFit = true;

        }

    }



    /// <summary>
    /// Both score labels show the amount after "$ "; for example, 1500 becomes "$ 1500".
    /// </summary>
    public void UpdateScore()
    {
        score1.text = "$ " + money.ToString();
        score2.text = "$ " + money.ToString();

    }

    public void UpdateHealth()
    {
        // The displayed health is player.health divided by 20; for example, 1000 shows as 50.
        health1.text = "Health: " + (player.health / 20).ToString();
        health2.text = "Health: " + (player.health / 20).ToString();
        
        // The fraction of starthp sets the bar's x scale, so 1000 of 2000 halves its width; y and
        // z scale are kept.
        float hp = player.health / starthp;

        hpbar.transform.localScale = new Vector3(hp, hpbar.transform.localScale.y, hpbar.transform.localScale.z);
    }

    /// <summary>
    /// Writes the same ammo text as UpdateWGUI, but only once after a delay; Awake and
    /// Shop.SaveShopPrefs start it by name.
    /// </summary>
    IEnumerator UpdateWGUIALL()
    {
        yield return new WaitForSeconds(0.25f);
        for (int i = 0; i < 7; i++)
        {
            // Shows bullets loaded over magazines times magazine size; for example, 12 loaded and
            // 3 magazines of 30 gives "12/90".
            wtxt[i].text = wc.weapons[i].bulletsInMag.ToString() + "/" + (wc.weapons[i].bulletsMag * wc.weapons[i].bulletsMagSize).ToString();
        }
    }

    public void UpdateWGUI()
    {   
        for (int i = 0; i < 7; i++)
        {
            wtxt[i].text = wc.weapons[i].bulletsInMag.ToString() + "/" + (wc.weapons[i].bulletsMag * wc.weapons[i].bulletsMagSize).ToString();
        }

        wtxt[wc.currentWeaponId].text = wc.weapons[wc.currentWeaponId].bulletsInMag.ToString() + "/" + (wc.weapons[wc.currentWeaponId].bulletsMag * wc.weapons[wc.currentWeaponId].bulletsMagSize).ToString();

    }

   

    /// <summary>
    /// Hides the GameController's mission message three seconds after it is shown.
    /// </summary>
    IEnumerator Miss()
    {
        yield return new WaitForSeconds(3.0f);
        cc.miss2.enabled = false;
    }

    public void UpdateWeaponGUI()
    {
        // Uses the same ammo format as the slot labels, for the current weapon only, with the
        // sprite at the same index in weaponImass.
        weapontxt.text = wc.weapons[wc.currentWeaponId].bulletsInMag.ToString() + "/" + (wc.weapons[wc.currentWeaponId].bulletsMag * wc.weapons[wc.currentWeaponId].bulletsMagSize).ToString();
        weaponimage.sprite = weaponImass[wc.currentWeaponId];
    }

 
    void Update()
    {
        if (isActive)
        {
            // Counts down on every active frame, whether or not a timer objective is set.
            mission_Timer -= Time.deltaTime;

            // Objectives are checked only on every fifth frame.
            if (Time.frameCount % 5 == 0)
            {
                if (missionFlag_Distance)
                {
                    mission_Distance = Vector3.Distance(transform.position, mission_Target);
                    if (mission_Distance <= 2)
                    {
                        StopAll();
                        Win();

                    }
                    
                }

                if (missionFlag_Kills)
                {
                    // Completion pays 1000, clears missionFlag_Kills so this block runs only once,
                    // ends the mission state on Control and destroys every BotController in the
                    // scene.
                    if (mission_Kills >= missionFlag_KillsNeed)
                    {
                        cc.miss2.text = "Complete";
                        cc.miss2.gameObject.SetActive(true);
                        cc.miss2.enabled = true;
                        StartCoroutine(Miss());
                        money = money + 1000;
                        UpdateScore();
                        missionFlag_Kills = false;

                        FindObjectOfType<missioncontroller>().ShowAll();
                        FindObjectOfType<Control>().mission = false;
                        FindObjectOfType<Control>().status = 0;
                        FindObjectOfType<Control>().aggression = 0;

                        Kills1.enabled = missionFlag_Kills;
                        Kills2.enabled = missionFlag_Kills;
                        UpdateMissionGUI();

                        BotController[] bots = FindObjectsOfType<BotController>();
                        foreach (BotController bot in bots)
                        {
                            Destroy(bot.gameObject);
                        }

                    }
                }

                if (missionFlag_Timer)
                {
                    // Both outcomes share the cleanup after the branch: the flag is cleared, the
                    // time labels are hidden, Control.GameController is reset, any miss4 gets win
                    // set true, missioncontroller.ShowAll runs and all bots are destroyed.
                    if (mission_Timer <= 0)
                    {
                        if(winorloose == true)
                        {
                            mission_Timer = 0;
                            money = money + 1000;

                        }
                        else
                        {
                            cc.miss2.text = "Failed";
                            cc.miss2.gameObject.SetActive(true);
                            cc.miss2.enabled = true;

                            FindObjectOfType<arrow>().gameObject.SetActive(false);
                            StartCoroutine(Miss());
                            // On failure, every active object tagged "run" is deactivated.
                            GameObject[] peoplesrun = GameObject.FindGameObjectsWithTag("run");
                            for (int i = 0; i < peoplesrun.Length; i++)
                            {
                                peoplesrun[i].SetActive(false);
                            }
                            cc.StartCoroutine(cc.Mission());
                        }
                        UpdateScore();
                        missionFlag_Timer = false;
                        Time1.enabled = missionFlag_Timer;
                        Time2.enabled = missionFlag_Timer;

                        UpdateMissionGUI();

                        Control.GameController.mission = false;
                        Control.GameController.status = 0;
                        Control.GameController.aggression = 0;


                        if (FindObjectOfType<miss4>())
                        {
                            FindObjectOfType<miss4>().win = true;
                        }
                        FindObjectOfType<missioncontroller>().ShowAll();
                        BotController[] bots = FindObjectsOfType<BotController>();
                        foreach (BotController bot in bots)
                        {
                            Destroy(bot.gameObject);
                        }
                        
                    }
                }

                if (missionFlag_ObjectDestruction)
                {
                    // Reaching the required number of destroyed objects wins the level.
                    if (ObjectDestruction >= missionFlag_ObjectDestructionNeed)
                    {
                        StopAll();
                        Win();
                    }
                }
                

               
            }

        }

        // This HUD refresh runs every twentieth frame, even after isActive turns false.
        if (Time.frameCount % 20 == 0)
        {
            UpdateWGUI();
            UpdateHealth();

            UpdateMissionGUI();

            UpdateWeaponGUI();
            
        }
    }

    
    /// <summary>
    /// Writes the text of each active objective's labels from the counters; UpdMissionGUI and
    /// Update's completion code decide which labels are visible.
    /// </summary>
    public void UpdateMissionGUI()
    {

        if (missionFlag_Kills)
        {
            string t = mission_Kills.ToString() + "/" + missionFlag_KillsNeed;
            Kills1.text = "Kills: " + t;
            Kills2.text = "Kills: " + t;
         
        }

        if(missionFlag_deliver)
        {
            Deliver.text = "Steal car";
        }

        if (survive)
        {
            string t = mission_Kills.ToString();
            Kills1.text = "Kills: " + t;
            Kills2.text = "Kills: " + t;

            t = PlayerPrefs.GetInt("maxkill", 0).ToString();
            Time1.text = "Best Score: " + t;
            Time2.text = "Best Score: " + t;

            // A new record is saved as soon as kills pass it, so the best score is kept even if
            // Lose never runs.
            if (PlayerPrefs.GetInt("maxkill", 0) < mission_Kills)
            {
                PlayerPrefs.SetInt("maxkill", mission_Kills);
                Debug.Log(PlayerPrefs.GetInt("maxkill", 0));
            }
        }
        if (missionFlag_Timer)
        {
           

            string t;
            // For example, 125.7 s truncates to 125; 125 / 60 = 2 and 125 % 60 = 5, which is below
            // 10, so the label reads "2:05", while 130 s gives "2:10".
            if ((int)mission_Timer % 60 < 10)
            {
                t = ((int)mission_Timer / 60).ToString() + ":0" + ((int)mission_Timer % 60).ToString();
            }
            else
            {
                t = ((int)mission_Timer / 60).ToString() + ":" + ((int)mission_Timer % 60).ToString();
            }


            Time1.text = "Time: " + t;
            Time2.text = "Time: " + t;

        }

        if (missionFlag_ObjectDestruction)
        {
            string t = ObjectDestruction.ToString() + "/" + missionFlag_ObjectDestructionNeed.ToString();
            Destroy1.text = "Destroyed: " + t;
            Destroy2.text = "Destroyed: " + t;
        }
    }

    /// <summary>
    /// Death costs 300, floored at zero (200 becomes 0), then goes through Lose.
    /// </summary>
    public void Death()
    {
        isActive = false;
        Debug.LogWarning ("YOU DIE!");
        GameObject.Find("sndDie").GetComponent<AudioSource>().Play();

        money = money - 300;
        if (money < 0)
        {
            money = 0;
        }
        UpdateScore();

        StopAll();
        // SendMessage runs StopController on each component of this GameObject that has it.
        SendMessage("StopController");

        Lose();

    }

    public void HideGameGUI()
    {
        GameObject.Find("Game").SetActive(false);
    }

    /// <summary>
    /// Freezes the game and shows the win screen; the saved LevelEnded goes up by one only when
    /// LevelCurrent is past it, so ended 3 and current 4 stores 4, while replaying level 2 leaves
    /// 3.
    /// </summary>
    public void Win()
    {
        isActive = false;
        Debug.LogWarning ("YOU WIN!");
        GameObject.Find("GameController").GetComponent<GameController>().ScreenWin.SetActive(true);
        GameObject.Find("GameController").GetComponent<GameController>().HideJOY();
        Time.timeScale = 0;
        //Save score

        int l = PlayerPrefs.GetInt("Location");

        int end = PlayerPrefs.GetInt("LevelEnded");
        int current = PlayerPrefs.GetInt("LevelCurrent");
        if (current > end)
        {
            PlayerPrefs.SetInt("LevelEnded", end + 1);
        }


        // Money is stored under the same per-location key that Awake reads.
        PlayerPrefs.SetInt("Score" + l, money);

        SendMessage("StopController");
    }

    /// <summary>
    /// Saves a survival record if there is one, hides the shooting buttons, shows the lose screen,
    /// freezes time, saves money for the location and calls GameController.Replay.
    /// </summary>
    public void Lose()
    {
        if (survive)
        { 
            if (PlayerPrefs.GetInt("maxkill", 0) < mission_Kills)
            {
                PlayerPrefs.SetInt("maxkill", mission_Kills);
            }
        }

        isActive = false;
        Debug.LogWarning ("YOU LOSE!");
        Control.GameController.by_auto_btn.SetActive(false);
        Control.GameController.by_shoot_btn.SetActive(false);
        GameObject.Find("GameController").GetComponent<GameController>().ScreenLose.SetActive(true);
        GameObject.Find("GameController").GetComponent<GameController>().HideJOY();
        Time.timeScale = 0;
        //Save score

        int l = PlayerPrefs.GetInt("Location");

        PlayerPrefs.SetInt("Score" + l, money);

        SendMessage("StopController");
        // Starts this component's Mission coroutine, which only waits three seconds.
        StartCoroutine("Mission");
        cc.Replay();

    }


    IEnumerator Mission()
    {
        yield return new WaitForSeconds(3.0f);
    }

    
    public void StopAll()
    {
    }

    public void StartAll()
    {
    }

}
