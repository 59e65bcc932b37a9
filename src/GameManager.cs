/*
 * Runs one level's HUD, first-level tutorial, countdown and end-of-level flow. Start freezes time
 * and resets the static counters that other scripts raise during play. Update polls those statics
 * every frame to show cash, step the tutorial, mirror player health into the slider and toggle the
 * action buttons. Failure comes from the timer or health running out and arrives through a delayed
 * Invoke that sets levelfailed, while GameOver shows the passed panel after a delay; either path
 * adds the level's score to the stored TotalCash once. Button handlers set the time scale before
 * pausing, resuming or loading scenes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GameManager : MonoBehaviour {
	public static bool ActionButton;
	//Game Level Fnc
	public static int EnemyKillCount;
	public static int SimpleEnemyCount;
	public static int BomberEnemyCount;
	public static int TankenemyCount;
	public static int RocketEnemyCount;
	public static int HealthCount;
	public static int TimeCount;
	public static int MissionCompleteCount;
	public static int HeadShotCount;
	public static int PrpertyDemage;

	//Cash 2 Show
	public static bool CashText;

	//Panel's
	public static bool GameOver;
	public static bool LevelPassedPanlOn;
	public static bool PlayerHit;
	public static bool PlayerRun;
	public static bool NextBuutonClicked;
	public Slider playerHealthBarSlider;
	GameObject Player;
	public Text TimeText;

	//Game Over Panel Text
	public Text LCEnemyKillTxt;
	public Text LCSwagTxt;
	public Text LCPDamageText;
	public Text LCCashText;
	public Text LCTotalCash;

	//Level Failed Panel
	public Text LFEnemyKillTxt;
	public Text LFSwagTxt;
	public Text LFPDamageText;
	public Text LFCashText;
	public Text LFTotalCash;

	public Text TaturialText;
	public Text GamePlayScore;
	public float Timer; public float minutes;
	//Panels
	public GameObject LevelPassedPanel;
	public GameObject LevelFailedPanel;
	public GameObject InGamePAnel;
	public GameObject CashShow;
	public GameObject PausePanel;
	public GameObject TutarialPanel;
	public GameObject PickUpBtton;
	public GameObject TaturialPanel;
	public GameObject OkButton;
	public GameObject JoyStick;
	public GameObject Kick;
	public GameObject Jump;
	public GameObject Punch;
	public GameObject Run;
	public GameObject Batbutton;
	public GameObject Bat;
	public GameObject LeftUpperArrow;
	public GameObject LeftBottomArrow;
	public GameObject RightBottomArrow;
	public GameObject RightUpperArrow;
	public GameObject SwitchButton;
	bool once;

	//Life Check
	public static bool levelfailed;

	//Admob 
	public static bool AdmobCheck;

	public static bool PickUpButtonCheck;
	bool  ScoreCountCheck;
	bool OneTime;
	int num;
	public Image LoadingImage;

	public int Score;
	public int killreward;
	public int headshotreward;
	public int MfKillReward; public int MFHeadShotReward;

	//AudioClips
	public AudioClip Hurrah;
	public AudioClip ButtonClickClip;

	//Audio Source
	AudioSource audioSource;

	//MainPanel
	public GameObject mainpanl;
    public GameObject Map;
	public PlayerMovement3 PlayerScript;

	AsyncOperation asyncOperation;

	// Use this for initialization
	void Start () {

		// Gameplay stays frozen until OkButonfnc sets the scale back to 1.
		Time.timeScale = 0;

		audioSource = GetComponent<AudioSource> ();
		// Static fields keep their values across scene loads, so each one is reset here before the
		// level begins.
		ActionButton = OneTime = ScoreCountCheck = once = true;
		levelfailed = GameOver =	PlayerHit =	AdmobCheck  =  PickUpButtonCheck = CashText =  false;
		NextBuutonClicked = LevelPassedPanlOn = false;
		EnemyKillCount = MissionCompleteCount = TimeCount = HealthCount = RocketEnemyCount = TankenemyCount =	BomberEnemyCount = 	SimpleEnemyCount = HeadShotCount = PrpertyDemage= headshotreward = killreward = num = 0;

		Invoke ("TuturialFnc", 0);
		// Until the tutorial flag is saved, level 1 starts with the action controls hidden; Update
		// brings them back one at a time.
		if (PlayerPrefs.GetInt ("MainButtonsTaturial") == 0 && MainMenuGui.LevelNo == 1) {
			Kick.SetActive (false);
			Jump.SetActive (false);
			Punch.SetActive (false);
			JoyStick.SetActive (false);
			Run.SetActive (false);
		}
		// The switch button appears only from level 4 on.
		if (MainMenuGui.LevelNo > 3) {
			SwitchButton.SetActive (true);
		}

	}

	public void OkButonfnc()
	{
		Time.timeScale = 1;
	}

	void TuturialFnc ()
	{
		TutarialPanel.SetActive (true);
	}
	void HideTaturiaPanel()
	{
		TaturialPanel.SetActive (false);
	}
	void CashTFalse()
	{
		
		CashShow.SetActive (false);

	}

	// Update is called once per frame
	void Update () {
		// CashText acts as a one-shot request: it is cleared here, and CashTFalse hides the popup
		// 1 second later. For example, 4 kills and 1 property damage give 4*30 + 1*150 = 270.
		if (CashText) 
		{
			CashShow.SetActive (true);
			Invoke ("CashTFalse", 1);
			SceneManager.TotalCash = EnemyKillCount * 30 + PrpertyDemage * 150;
			GamePlayScore.text = "$ " +  SceneManager.TotalCash.ToString ();
			CashText = false;
		}
		// The time checks are cumulative, so on each frame every passed step runs and the latest
		// one overwrites the text and arrows. At 15 seconds, the 0.7, 3, 8 and 13 steps all run,
		// and the punch text is what remains.
		if (PlayerPrefs.GetInt ("MainButtonsTaturial") == 0 && MainMenuGui.LevelNo == 1) 
		{
			if (Time.timeSinceLevelLoad > 0.7f) {
				if (Time.timeSinceLevelLoad < 23)
				{
					TaturialPanel.SetActive (true);
				}
				TaturialText.text = "This is map where you can see the enemy loaction.";
				LeftUpperArrow.SetActive (true);
			}
			if (Time.timeSinceLevelLoad > 3) {
				TaturialText.text = "You Can Turn Left Right and Move form here.";
				JoyStick.SetActive (true);
				LeftUpperArrow.SetActive (false);
				LeftBottomArrow.SetActive (true);
			}
			if (Time.timeSinceLevelLoad > 8) {
				TaturialText.text = "You Can Run Fast from this Button.";
				Run.SetActive (true);
				LeftUpperArrow.SetActive (false);
				LeftBottomArrow.SetActive (false);
				RightUpperArrow.SetActive (true);
			}
			if (Time.timeSinceLevelLoad > 13) {
				TaturialText.text = "You Can Punch to Enemy from this button.";
				Punch.SetActive (true);
				LeftUpperArrow.SetActive (false);
				LeftBottomArrow.SetActive (false);
				RightUpperArrow.SetActive (false);
				RightBottomArrow.SetActive (true);
			}
			if (Time.timeSinceLevelLoad > 18) {
				TaturialText.text = "You Can Kick to Enemy from this button.";
				Kick.SetActive (true);
				Punch.SetActive (false);
				LeftUpperArrow.SetActive (false);
				LeftBottomArrow.SetActive (false);
				RightUpperArrow.SetActive (false);
				RightBottomArrow.SetActive (true);
			}
			if (Time.timeSinceLevelLoad > 23) {
				TaturialText.text = "You Can Jump from this button.";
				Jump.SetActive (true);
				Kick.SetActive (false);
				Punch.SetActive (false);
				LeftUpperArrow.SetActive (false);
				LeftBottomArrow.SetActive (false);
				RightUpperArrow.SetActive (false);
				RightBottomArrow.SetActive (true);
			}
			// Saving the flag ends this branch from the next frame and hands the buttons to the
			// ActionButton logic below.
			if (Time.timeSinceLevelLoad > 27) {
				TaturialText.text = "Let's Demolish the Enemies !!";
				Kick.SetActive (true);
				Punch.SetActive (true);
				OkButton.SetActive (true);
				LeftUpperArrow.SetActive (false);
				LeftBottomArrow.SetActive (false);
				RightUpperArrow.SetActive (false);
				RightBottomArrow.SetActive (false);
				PlayerPrefs.SetInt ("MainButtonsTaturial", 1);
			}
		}
		// The PlayerPrefs flag limits this hint to once ever, and OneTime limits it to once in
		// this scene.
		if (PlayerPrefs.GetInt ("PickButton") == 0 && MainMenuGui.LevelNo == 2 && PickUpButtonCheck && OneTime) {
			TaturialPanel.SetActive (true);
			TaturialText.text = "You Use this Pick Button to Pick object";
			RightBottomArrow.SetActive (true);
			Invoke ("HideTaturiaPanel", 2);
			PlayerPrefs.SetInt ("PickButton", 1);
			OneTime = false;
		}

		playerHealthBarSlider.value = PlayerScript.PlayerHealth;

		// The map is hidden while any failed, passed or pause panel is open.
		if (LevelFailedPanel.activeInHierarchy || LevelPassedPanel.activeInHierarchy || PausePanel.activeInHierarchy) {
			Map.SetActive (false);
		}
		else
		{
			Map.SetActive (true);
		}

		if (PickUpButtonCheck) {
			PickUpBtton.SetActive (true);

		} else {
			PickUpBtton.SetActive (false);
		}
		// Once the tutorial is finished, ActionButton turns all attack and jump buttons on or off
		// together. The bat button takes the punch button's place while the bat model is active.
		if (PlayerPrefs.GetInt ("MainButtonsTaturial") != 0) {
			if (ActionButton) {
				if (Bat.activeInHierarchy == true) {
					Batbutton.SetActive (true);
					Punch.SetActive (false);
				} else {
					Punch.SetActive (true);
					Batbutton.SetActive (false);
				}
				Kick.SetActive (true);
				Jump.SetActive (true);
			} else {
				Batbutton.SetActive (false);
				Punch.SetActive (false);
				Kick.SetActive (false);
				Jump.SetActive (false);
			}
		
		}
		// The countdown only runs while Timer is positive.
		if (Timer > 0) {
			TimerF ();
		} else {
			// The once flag makes sure LevelFailedFnc is scheduled only once, whether the cause is
			// time running out or health reaching zero, and never once the level is passed.
			if (once) {
				Invoke ("LevelFailedFnc", 1.5f);
				once = false;
			}
			}
		// Health reaching zero schedules failure through the same once flag, so a timeout in the
		// same frame cannot schedule it twice.
		if (playerHealthBarSlider.value <=0 && once) {
			Invoke ("LevelFailedFnc", 1.5f);
			once = false;
		}

		// levelfailed is cleared at the end of this block, so the panel and texts are filled once
		// per failure. Time is then frozen.
		if (levelfailed) 
		{
			LevelFailedPanel.SetActive (true);
			LFEnemyKillTxt.text = EnemyKillCount.ToString ();
			MfKillReward = EnemyKillCount * 0;
			LFSwagTxt.text = "$ " + killreward.ToString ();
			// For example, with MFHeadShotReward left at 0 the failure payout is 0 + 0 + 20 = 20,
			// whatever the kill count.
			Score = MfKillReward + MFHeadShotReward + 20;
			LFPDamageText.text = "$ " + (PrpertyDemage * 50).ToString ();
			LFCashText.text = "$ " + Score.ToString ();
			Time.timeScale = 0f;
			// ScoreCountCheck is shared with the GameOver branch, so only the first result to
			// arrive adds to the stored TotalCash.
			if (ScoreCountCheck) {
				PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") + Score);
				LFTotalCash.text = "$ " + PlayerPrefs.GetInt ("TotalCash").ToString ();
				ScoreCountCheck = false;
			}
			levelfailed = false;
		}
		if (GameOver) 
		{
			// The passed panel appears 2.5 seconds later, while the result texts are filled at
			// once.
			Invoke ("GameOverFnc", 2.5f);
			LCEnemyKillTxt.text = EnemyKillCount.ToString ();
		    killreward = EnemyKillCount * 30;
			LCSwagTxt.text = "$ " +killreward.ToString ();
			LCPDamageText.text = "$ " + (PrpertyDemage * 150).ToString ();
			// For example, 5 kills, 2 property damage and MissionCompleteCount 0 give a Score of
			// 150, and the stored total grows by 150 + 300 = 450.
			Score = killreward + MissionCompleteCount;
			LCCashText.text = "$ " +Score.ToString ();
			if (ScoreCountCheck) 
			{
				PlayerPrefs.SetInt ("TotalCash", PlayerPrefs.GetInt ("TotalCash") + Score + PrpertyDemage * 150);
				LCTotalCash.text = "$ " + PlayerPrefs.GetInt ("TotalCash").ToString ();
				ScoreCountCheck = false;
			}
			// Clearing once here stops a later timeout or health loss from scheduling a failure
			// after the level is passed.
			once = false;
			GameOver = false;
		}
	}
	void LevelFailedFnc()
	{
		levelfailed = true;
	}
	void GameOverFnc()
	{
		InGamePAnel.SetActive (false);
		LevelPassedPanel.SetActive (true);
		LevelPassedPanlOn = true;
	}

	/// <summary>
	/// The time is rounded to whole seconds before it is split. For example, 125.4 rounds to 125,
	/// giving minutes 2 and seconds 5, shown as "2:5" without padding.
	/// </summary>
	void TimerF()
	{
		Timer -= Time.deltaTime;
		minutes = Mathf.RoundToInt(Timer) / 60;
		float seconds = Mathf.RoundToInt(Timer) % 60;
		if (GameOver == false && levelfailed == false) {
			TimeText.text = minutes + ":" + seconds;

		}
	}

	public void PauseButtonFnc()
	{
		Time.timeScale = 0;
	}
	public void ButtonClickSound()
	{
		audioSource.PlayOneShot (ButtonClickClip);
	}
	public void MainMenuButtonFnc()
	{
		// The scale goes back to 1 first because WaitForSeconds counts scaled time and would never
		// finish while the game is frozen.
		Time.timeScale = 1;
		StartCoroutine (Levelload());

	}
	public void NextButtonFnc()
	{
		Time.timeScale = 1;
		NextBuutonClicked = true;
		StartCoroutine (Levelload ());

	}
	IEnumerator Levelload()
	{
		yield return new WaitForSeconds (1f);
        // Loads the scene at build index 1 after the one-second wait.
        asyncOperation = Application.LoadLevelAsync(1);
	}
	public void ResumeButtonFnc()
	{
		Time.timeScale = 1;
	}
	public void RestartLevelButtonFnc()
	{
		Time.timeScale = 1;
		StartCoroutine (LevelRestartLoad ());
	}
	IEnumerator LevelRestartLoad()
	{
		yield return new WaitForSeconds (1f);
		// Reloads the current scene's build index and yields each frame until loading finishes.
		asyncOperation = Application.LoadLevelAsync (Application.loadedLevel);
		while (!asyncOperation.isDone)
		{
			yield return null;
		}
	}
	public void AddShow()
	{
		// RemoveAds defaults to 0 when it is missing, so the interstitial is shown unless ads were
		// removed.
		if (PlayerPrefs.GetInt ("RemoveAds", 0) == 0) {
            AdsManager.Instance.ShowAdmobInterstitial();
		}
	}
	public void HeyzapUnityAdmobStartVideoFnc()
	{
		AdsManager.Instance.LevelFailedAndClearAdsWithOutChartBoost();
	}

	public void UntiyHeyzapAdmobStartVideoFnc()
	{
		// Unlike HeyzapUnityAdmobStartVideoFnc, this one skips the ad call when RemoveAds is set.
		if (PlayerPrefs.GetInt ("RemoveAds", 0) == 0) {
            AdsManager.Instance.LevelFailedAndClearAdsWithOutChartBoost();
		}
	}
}
