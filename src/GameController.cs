using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's controller, on the object "GameController" beside Control: pause, the on-screen
/// joysticks, the shop, the pursuit bots and the end screens.
/// </summary>
public class GameController : MonoBehaviour
{
    public PlayerController playerController;
    public Text miss2;
    public GameObject ScreenWin;
    public GameObject ScreenLose;
    // Pursuit bots alive; each BotController counts itself in and out.
    public int botNum;
    public int botMax;
    public float botAddDelay;
    public GameObject bot;
    public float botRadius = 30f;
    public GameObject[] joysticks;
    public GameObject shop;
    // The story missions' markers (tutorial, missions 1-4) and each one's own objects; a scene
    // without story missions hands none.
    public GameObject[] storyMissions = new GameObject[0];
    public GameObject[] storyObjects = new GameObject[0];

    /// <summary>
    /// Shows the one story mission that "currmiss" (saved by each mission's win) points to, the
    /// tutorial on a new game; before missioncontroller's Start lists the shown markers. Level 15
    /// is the survival level: kills against the best score.
    /// </summary>
    void Awake()
    {
        int currmiss = PlayerPrefs.GetInt("currmiss", 1);
        for (int i = 0; i < storyMissions.Length; i++)
        {
            storyMissions[i].SetActive(i == currmiss - 1);
            storyObjects[i].SetActive(i == currmiss - 1);
        }
        if (PlayerPrefs.GetInt("LevelCurrent") == 15)
        {
            playerController.survive = true;
            playerController.UpdMissionGUI();
        }
    }

    /// <summary>
    /// Play starts at normal speed, whatever the last scene left: a won mission calls Win, which
    /// stops time, on every frame until the next scene loads.
    /// </summary>
    void Start()
    {
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Spawns a pursuit bot botRadius away from the player while fewer than botMax are alive.
    /// </summary>
    public void MakeBot()
    {
        if (botNum < botMax)
        {
            float a = Random.Range(0f, 360f) * Mathf.Deg2Rad;
            Vector3 pos = playerController.transform.position + new Vector3(botRadius * Mathf.Sin(a), 0, botRadius * Mathf.Cos(a));
            Instantiate(bot, pos, Quaternion.identity);
        }
    }

    public void HideJOY()
    {
        foreach (GameObject j in joysticks)
        {
            j.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the joysticks with both sticks back at rest.
    /// </summary>
    public void ShowJOY()
    {
        foreach (GameObject j in joysticks)
        {
            j.SetActive(true);
        }
        Move_player mp = playerController.GetComponent<Move_player>();
        mp.joy1.position = new Vector3(mp.joystart.x, mp.joystart.y, mp.joy1.position.z);
        mp.joy2.position = new Vector3(mp.joyHorstart.x, mp.joyHorstart.y, mp.joy2.position.z);
    }

    /// <summary>
    /// false freezes play and hides the joysticks; true resumes it.
    /// </summary>
    public void SetPause(bool play)
    {
        Time.timeScale = play ? 1f : 0f;
        if (play)
        {
            ShowJOY();
        }
        else
        {
            HideJOY();
        }
    }

    public void StartShop()
    {
        shop.SetActive(true);
        shop.GetComponent<Shop>().Open();
    }

    public void Replay()
    {
        Control.GameController.button_replay();
    }

    public IEnumerator Mission()
    {
        yield return new WaitForSeconds(3f);
        miss2.enabled = false;
    }
}
