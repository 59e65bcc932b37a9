/*
 * Runs the main menu. On start it restores music and sound volumes from PlayerPrefs and shows the
 * matching on/off buttons, then reopens the level or mode panel depending on static flags set in
 * GameManager and MissionSelection. Level and mode buttons store the choice and start a coroutine
 * that waits a second and then loads a scene by build index, filling LoadingImage with the load
 * progress. Each frame, Update clamps the level scrollbar after a mode button press, opens the
 * quit panel on Escape and shows the remove-ads button only while the RemoveAds pref is 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GUIAnimator;



public class MainMenuGui : MonoBehaviour {

	public static int LevelNo;
	public static int StageNo;
	public static int PlayerNo;
	public static int GunNum;
	public GameObject Quit;
	public GameObject LevelSelectionPanl;
	public GameObject NotEnoughCashPanl;
    public GameObject Rewarded;
    public GameObject MusicOn;
	public GameObject MusicOff;
	public GameObject SoundOn;
	public GameObject SoundOff;
    public GameObject BuyButton;
    public GameObject NextButtton;
    public GameObject removebuton;
	public GameObject ModeSelectonPnel;
	public string RateUS,MoreGames;  
	AudioSource[] audioSources;
	AudioSource MusicAudioSource; 
	AudioSource SoundAudioSource; 

	public AudioClip ButtonClickClip;
	public AudioClip OtherSoundClip;
    public Text TotalCashText;
    public Text LoadingText;
    public Text PriceText;
	public static int TotalEnemies;
    AsyncOperation asyncOperation;
    public Image LoadingImage;
    public Button FreeCash_Btn;

    public GameObject[] Guns;
 
    public Scrollbar HorizantolScrollbar;
    public float[] MinValue;
    public float[] MaxValue;
     public bool ModeButtonClick;
	// Use this for initialization
	void Start () {
        ModeButtonClick = false;
        Time.timeScale = 1;
		audioSources = GetComponents<AudioSource>(); 
		// Needs at least two AudioSource components on this object, taken in component order: the
		// first plays music and the second plays sound effects.
		MusicAudioSource = audioSources[0];
		SoundAudioSource = audioSources[1];
		// With this set, both volumes depend only on the stored prefs and not on
		// AudioListener.volume.
		MusicAudioSource.ignoreListenerVolume = true;
		SoundAudioSource.ignoreListenerVolume = true;
		Debug.Log(PlayerPrefs.GetFloat("Music"));
		// A stored volume above 0 counts as on, so the Off button is shown to let the player mute.
		// An unset key reads 0, so the menu then starts muted with the On button visible.
		if(PlayerPrefs.GetFloat("Music") > 0)
		{
			MusicAudioSource.volume = PlayerPrefs.GetFloat("Music");
			MusicOn.SetActive(false);
			MusicOff.SetActive(true);
		}
		else
		{
			MusicAudioSource.volume = PlayerPrefs.GetFloat("Music");
			MusicOn.SetActive(true);
			MusicOff.SetActive(false);
		}
		if(PlayerPrefs.GetFloat("Sound") > 0)
		{
			SoundAudioSource.volume = PlayerPrefs.GetFloat("Sound");
			SoundOn.SetActive(false);
			SoundOff.SetActive(true);
		}
		else
		{
			SoundAudioSource.volume = PlayerPrefs.GetFloat("Sound");
			SoundOn.SetActive(true);
			SoundOff.SetActive(false);
		}
      
        // Coming back from a finished level reopens level selection and clamps the scrollbar into
        // the stored level's range. The LevelNo pref must be between 1 and the length of MinValue
        // and MaxValue; for example, a value of 3 reads index 2.
        if (GameManager.NextBuutonClicked && !MissionSelection.MissionSelectionBackClick)
        {
            LevelSelectionPanl.SetActive(true);
            HorizantolScrollbar.value = Mathf.Clamp(HorizantolScrollbar.value, MinValue[PlayerPrefs.GetInt("LevelNo")-1], MaxValue[PlayerPrefs.GetInt("LevelNo")-1]);
            GameManager.NextBuutonClicked = false;
        }

		// Coming back from mission selection opens mode selection instead. The flag is cleared so
		// this happens only once.
		if (MissionSelection.MissionSelectionBackClick) {
			
			ModeSelectonPnel.SetActive(true);
			MissionSelection.MissionSelectionBackClick = false;
		}
	}
	
    void Update()
    {
       
        // Set by CityModeSlectionButton, so the clamp runs once, on the first frame after the
        // press.
        if (ModeButtonClick)
        {
            HorizantolScrollbar.value = Mathf.Clamp(HorizantolScrollbar.value, MinValue[PlayerPrefs.GetInt("LevelNo") - 1], MaxValue[PlayerPrefs.GetInt("LevelNo") - 1]);
            ModeButtonClick = false;
        }
		if(Input.GetKeyDown(KeyCode.Escape)){
            UnityheyadmobstartAppVideo();
            Quit.SetActive(true);
		}
        // Checked every frame, so the button hides as soon as the RemoveAds pref turns nonzero.
        if (PlayerPrefs.GetInt("RemoveAds") != 0)
        {
            removebuton.SetActive(false);
        }
        else
        {
            removebuton.SetActive(true);
        }
        
    }
    public void CityModeSlectionButton()
    {
        ModeButtonClick = true;
    }
	public void StartMissionButtonFnc()
    {
        StartCoroutine(Levelload(2));
    }

	public void LevelNoButton(int LevelNum)
	{
		LevelNo = LevelNum;
        PlayerPrefs.SetInt("Level#", LevelNo);
        StartMissionButtonFnc();
	}    

    /// <summary>
    /// Waits one second, then loads the scene with build index LevelLoadnum asynchronously and
    /// copies its progress into the image fill each frame until the load is done.
    /// </summary>
    IEnumerator Levelload(int LevelLoadnum)
    {
        yield return new WaitForSeconds(1f);
        asyncOperation = Application.LoadLevelAsync(LevelLoadnum);

        while (!asyncOperation.isDone)
        {
            LoadingImage.fillAmount = asyncOperation.progress;
            yield return null;
        }
    }
	public void StreetFightModefnc()
	{
        // An unset 2ndModeTut key reads 0 and loads scene 5; any other value loads scene 3.
        if (PlayerPrefs.GetInt("2ndModeTut", 0) == 0)
        {
            StartCoroutine(Levelload(5));
        }
        else
        {
            StartCoroutine(Levelload(3));
        }
	}

	public void QuitYesButtonFnc()
    {
        Application.Quit();
	}

	public void RateUsFnc()
	{
		Application.OpenURL(RateUS);
	}
	
	public void MoreGamesButtonFnc()
	{
			Application.OpenURL(MoreGames);
	}

	public void PriacyButtonFnc()
	{
		Application.OpenURL("https://privacy.example/policy");
	}
	
	public void ButtonClickSound()
	{
		SoundAudioSource.PlayOneShot(ButtonClickClip);
	}

	public void OtherButtonClickSound()
	{
		SoundAudioSource.PlayOneShot(OtherSoundClip);
	}
	
	
	public void SoundOnButtonFnc()
	{
		// Writes the pref and reads it back, so the saved value and the live volume always match.
		// The on/off buttons are not swapped here.
		PlayerPrefs.SetFloat("Sound", 1);
		SoundAudioSource.volume = PlayerPrefs.GetFloat("Sound");
	}
	
	public void SoundOffButtonFnc()
	{
		PlayerPrefs.SetFloat("Sound", 0);
		SoundAudioSource.volume = PlayerPrefs.GetFloat("Sound");
	}
	public void MusicOnButtonFnc()
	{
		PlayerPrefs.SetFloat("Music", 1);
		MusicAudioSource.volume = PlayerPrefs.GetFloat("Music");
	}

	public void MusicOffButtonFnc()
	{
		PlayerPrefs.SetFloat("Music", 0);
		MusicAudioSource.volume = PlayerPrefs.GetFloat("Music");
	}

    public void AddShow()
    {
        // Shows the interstitial only while RemoveAds is 0 or unset.
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
        {
            AdsManager.Instance.ShowAdmobInterstitial();
        }
    }

    public void UnityheyadmobstartAppVideo()
    {
        if (PlayerPrefs.GetInt("RemoveAds", 0) == 0)
        {
            AdsManager.Instance.PauseAndExitNoButtonFnWithoutChartboost();
        }
    }
}
