/*
 * Sets up the main menu. Awake starts the bottom banner ad, loads the GameSettings asset from
 * Resources, applies its time scale, and restores the sound and music choices from PlayerPrefs
 * into the toggle visuals, AudioListener volume and settings volumes. The toggle handlers write
 * the same PlayerPrefs keys and settings fields, so the next Awake restores them. Other handlers
 * play button clips, open the Inspector-set links, quit, or show ads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    GameSettings settings;

    public AudioClip ButtonNext;
    public AudioClip ButtonBack;

    public GameObject Camera;
    public GameObject Music;

    public GameObject SoundOn;
    public GameObject SoundOFf;
    public GameObject MusicOn;
    public GameObject MusicOFF;

    public GameObject SGreen;
    public GameObject SRed;
    public GameObject MGreen;
    public GameObject MRed;

    public string Rateus;
    public string MoreGamesS;

    void Awake()
    {
       
        AdsManager.Instance.InitialzeAdmobSmartBannerAtBottom();


        // The GameSettings asset must sit in a Resources folder; otherwise the as cast yields null
        // and the next line throws.
        settings = Resources.Load("GameSettings", typeof(GameSettings)) as GameSettings;
        Time.timeScale = settings.timeScale;
        // A key that was never saved reads as 0, so on first launch sound and music both start
        // off.
        if (PlayerPrefs.GetFloat("Sound") == 1)
        {
            // Each toggle shows the button for the opposite action: with sound on, the off button
            // and the green marker are visible.
            SoundOFf.SetActive(true);
            SGreen.SetActive(true);
            SoundOn.SetActive(false);
            SRed.SetActive(false);
            AudioListener.volume = 1;
            settings.SFXVolume = 1f;
            settings.MusicVolume = 0.7f;
        }
        else
        {
            SoundOFf.SetActive(false);
            SoundOn.SetActive(true);
            SRed.SetActive(true);
            SGreen.SetActive(false);
            AudioListener.volume = 0;
            settings.SFXVolume = 0f;
            settings.MusicVolume = 0f;
        }
        // The music block runs after the sound block and overrides MusicVolume. With sound off but
        // music on, MusicVolume ends at 0.7 while AudioListener stays at 0.
        if (PlayerPrefs.GetFloat("Music") == 1)
        {
            MusicOFF.SetActive(true);
            MGreen.SetActive(true);
            MusicOn.SetActive(false);
            MRed.SetActive(false);
            settings.MusicVolume = 0.7f;
         
            Music.SetActive(true);
        }
        else
        {
            MusicOFF.SetActive(false);
            MusicOn.SetActive(true);
            MRed.SetActive(true);
            MGreen.SetActive(false);
            settings.MusicVolume = 0f;
           
            Music.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The on/off handlers change only the saved value, settings and volume. They switch no toggle
    /// objects; Awake sets those from the saved values.
    /// </summary>
    public void OnPressSoundOnButton()
    {
        PlayerPrefs.SetFloat("Sound", 1);
        settings.SFXVolume = 1f;
        settings.MusicVolume = 0.7f;
        AudioListener.volume = 1;
    }
    public void OnPressSoundOffButton()
    {

        PlayerPrefs.SetFloat("Sound", 0);
        settings.SFXVolume = 0f;
        settings.MusicVolume = 0f;
        AudioListener.volume = 0;
    }
    public void OnPressMusicOnButton()
    {
        PlayerPrefs.SetFloat("Music", 1);

        settings.MusicVolume = 0.7f;
        Music.SetActive(true);
    }
    public void OnPressMusicOffButton()
    {

        PlayerPrefs.SetFloat("Music", 0);
        settings.MusicVolume = 0f;
        Music.SetActive(false);
    }


    public void LoadNextLevel()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("CharacterSelection");
    }

    /// <summary>
    /// Requires an AudioSource on this same object, which is looked up again on every press.
    /// </summary>
    public void PlayButtonSoundNext()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(ButtonNext);
    }
    public void PlayButtonSoundBack()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(ButtonBack);
    }

    public void RateUS()
    {
        Application.OpenURL(Rateus);
    }

    public void MoreGames()
    {
        Application.OpenURL(MoreGamesS);
    }

    public void Share()
    {
    }
    public void GameQuit()
    {
        Application.Quit();
    }

    public void ShowAd()
    {
        AdsManager.Instance.ShowAdmobInterstitial();
    }
    public void ShowHeyZapp()
    {
        AdsManager.Instance.LevelFailedAndClearAdsWithOutChartBoost();
    }
}
