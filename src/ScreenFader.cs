using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Full-screen fade. In darkens the screen, then opens the menu's level list when Control.Quit is
/// set or reloads the level when Control.Replay is set; Out clears the screen.
/// </summary>
public class ScreenFader : MonoBehaviour
{
    public enum FadeState
    {
        In,
        Out
    }

    public FadeState fadeState = FadeState.Out;
    public Image fadeImage;
    // Alpha per second, so a fade takes 1 / fadeSpeed seconds, paused or not.
    public float fadeSpeed = 1f;

    void Update()
    {
        Color c = fadeImage.color;
        if (fadeState == FadeState.In)
        {
            fadeImage.enabled = true;
            c.a = Mathf.Min(1f, c.a + fadeSpeed * Time.unscaledDeltaTime);
            if (c.a >= 1f)
            {
                if (Control.GameController.Quit)
                {
                    PlayerPrefs.SetInt("levels", 1);
                    SceneManager.LoadScene("menu");
                }
                else if (Control.GameController.Replay)
                {
                    SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                }
            }
        }
        else
        {
            c.a = Mathf.Max(0f, c.a - fadeSpeed * Time.unscaledDeltaTime);
            fadeImage.enabled = c.a > 0f;
        }
        fadeImage.color = c;
    }
}
