/*
 * Shows a wave-complete screen whose text pulses along a colour gradient. Each time the screen is
 * enabled it increments a persisted AdTemp counter. MainMenu uses that counter to choose an ad,
 * fades out, and one second later fades back in and deactivates the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WaveCmpltScrn : MonoBehaviour
{
    public Text text;
    public Gradient ColorTransition;
    public UIFader fader;
    public GameObject Wave;
    public float speed = 3.5f;
    void OnEnable()
    {
        Wave = GameObject.Find("EnemyWaveSystem");
        // This counter is kept in PlayerPrefs, so it persists between sessions.
        PlayerPrefs.SetInt("AdTemp", PlayerPrefs.GetInt("AdTemp") + 1);
    }
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (text != null && text.gameObject.activeSelf)
        {
            // With speed 3.5, t runs from 0 to 1 in about 0.29 seconds and back.
            var t = Mathf.PingPong(Time.time * speed, 1.0f);
            text.color = ColorTransition.Evaluate(t);
        }
    }
    public void MainMenu(ButtonFlicker bf)
    {
        // With AdTemp at 4 the combined ad call runs, at 2 or 6 an AdMob interstitial shows, and
        // odd values show no ad.
        if (PlayerPrefs.GetInt("AdTemp") % 2 == 0)
        {
            if (PlayerPrefs.GetInt("AdTemp") % 4 == 0)
            {
                AdsManager.Instance.LevelFailedAndClearAdsWithOutChartBoost();
            }
            else
            {
                AdsManager.Instance.ShowAdmobInterstitial();
            }            
        }
        GlobalAudioPlayer.PlaySFX("CharSelect");
        if (bf != null)
            bf.StartButtonFlicker();
        fader.Fade(UIFader.FADE.FadeOut, 0.5f, 0.5f);
        Invoke("MainMenuScene", 1.0f);
    }
    void MainMenuScene()
    {
        fader.Fade(UIFader.FADE.FadeIn, 0.5f, 0.5f);
        // Deactivating the screen means the next activation runs OnEnable again and raises AdTemp.
        this.gameObject.SetActive(false);
    }
}
