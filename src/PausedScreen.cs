/*
 * Pause panel. Enabling it calls the ads manager and freezes gameplay by setting time scale to
 * zero; disabling it restores normal time. Restart and main menu both reset time scale first,
 * flicker the button, fade out, and load their scene after 0.5 s. The main menu handler also shows
 * an interstitial.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class PausedScreen : MonoBehaviour
{
    public Text text;
    public Gradient ColorTransition;
    public UIFader fader;
    bool restartInProgress = false;
    public float speed = 3.5f;

    void OnEnable()
    {
        AdsManager.Instance.PauseAndExitNoButtonFnWithoutChartboost();
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Resuming only requires deactivating this panel; no separate unpause call is needed.
    /// </summary>
    void OnDisable()
    {
        Time.timeScale = 1;
    }
    void Update()
    {
        if (text != null && text.gameObject.activeSelf)
        {
            float t = Mathf.PingPong(Time.time * speed, 1.0f);
            text.color = ColorTransition.Evaluate(t);
        }
    }

    public void RestartLevel(ButtonFlicker bf)
    {
        if (restartInProgress == false)
        {
            restartInProgress = true;
            // Time scale must be 1 before Invoke: Invoke counts scaled time, so while paused the
            // reload would never fire.
            Time.timeScale = 1;
            GlobalAudioPlayer.PlaySFX("CharSelect");

            if (bf != null)
            {
                bf.StartButtonFlicker();
            }
            fader.Fade(UIFader.FADE.FadeOut, 0.5f, 0.5f);

            Invoke("RestartScene", 0.5f);
        }
    }

    void RestartScene()
    {
        restartInProgress = false;
        // Reloads the active scene by name, which discards the paused state along with the rest of
        // the level.
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }


    public void MainMenu(ButtonFlicker bf)
    {
        AdsManager.Instance.ShowAdmobInterstitial();
        restartInProgress = true;
        Time.timeScale = 1;
        GlobalAudioPlayer.PlaySFX("CharSelect");

        if (bf != null)
        {
            bf.StartButtonFlicker();
        }

        fader.Fade(UIFader.FADE.FadeOut, 0.5f, 0.5f);
        Invoke("MainMenuScene", 0.5f);
    }
    void MainMenuScene()
    {
        restartInProgress = false;
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
    }
}
