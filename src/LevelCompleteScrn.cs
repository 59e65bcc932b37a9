/*
 * Runs the level-complete panel. When enabled, it advances the saved unlock counter if the
 * finished level was the newest unlocked one, sets the message, and shows the rate panel only
 * until a review is recorded. Each frame it cycles the message colour through a gradient. All
 * three button handlers follow one flow: call the ads manager, restore normal time, play a sound,
 * flicker the button, fade out, then load a scene after a delay through Invoke.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelCompleteScrn : MonoBehaviour
{
    public Text text;
    public Gradient ColorTransition;
    public UIFader fader;
    bool restartInProgress = false;
    public GameObject RateUSPanel;
    public float speed = 3.5f;

    void OnEnable()
    {
        // The next mission is unlocked only when the newest one is completed. For example,
        // UnlockedMission 3 with Level 3 becomes 4, while finishing level 2 leaves it at 3.
        if (PlayerPrefs.GetInt("UnlockedMission") == PlayerPrefs.GetInt("Level"))
        {
            PlayerPrefs.SetInt("UnlockedMission", PlayerPrefs.GetInt("UnlockedMission") + 1);
        }

        text.text = "You did a Great Job";
        GlobalAudioPlayer.PlaySFX("Complete");
        // A Review value of 0, which is also what an unsaved key reads as, keeps the rate panel
        // showing after every completed level.
        if (PlayerPrefs.GetInt("Review") == 0)
        {
            RateUSPanel.SetActive(true);
        }

        else
        {
            RateUSPanel.SetActive(false);
        }
    }

    void Update()
    {
        if (text != null && text.gameObject.activeSelf)
        {
            // PingPong sweeps t from 0 up to 1 and back, so at speed 3.5 one full colour cycle
            // lasts about 2 / 3.5 ≈ 0.57 seconds.
            float t = Mathf.PingPong(Time.time * speed, 1.0f);
            text.color = ColorTransition.Evaluate(t);
        }
    }

    public void RestartLevel(ButtonFlicker bf)
    {
        if (restartInProgress == false)
        {
            AdsManager.Instance.LevelFailedAndClearAdsWithOutChartBoost();
            // The flag makes repeated clicks do nothing until the delayed reload runs, so several
            // fades and reloads are never queued.
            restartInProgress = true;
            // Time scale is reset before Invoke because Invoke delays count scaled time, and at
            // zero the scene load would never fire.
            Time.timeScale = 1;
            GlobalAudioPlayer.PlaySFX("CharSelect");

            if (bf != null)
            {
                bf.StartButtonFlicker();
            }
            fader.Fade(UIFader.FADE.FadeOut, 0.5f, 0.5f);
            Invoke("RestartScene", 1f);
        }
    }

    void RestartScene()
    {
        restartInProgress = false;
        // Reloads the current scene by name, restarting the level from its initial state.
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }


    public void MainMenu(ButtonFlicker bf)
    {
        AdsManager.Instance.LevelFailedAndClearAdsWithOutChartBoost();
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

    public void Next(ButtonFlicker bf)
    {
        AdsManager.Instance.LevelFailedAndClearAdsWithOutChartBoost();

        restartInProgress = true;
        Time.timeScale = 1;
        GlobalAudioPlayer.PlaySFX( "CharSelect");

        if (bf != null)
        {
            bf.StartButtonFlicker();
        }

        fader.Fade(UIFader.FADE.FadeOut, 0.5f, 0.5f);
        Invoke("NextLevel", 1f);
    }
    void NextLevel()
    {

        // Next goes to the character selection scene rather than loading a level directly.
        UnityEngine.SceneManagement.SceneManager.LoadScene("CharacterSelection");
        restartInProgress = false;
  
    }
}
