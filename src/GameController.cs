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
