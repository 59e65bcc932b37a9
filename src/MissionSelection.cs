/*
 * Controls the mission selection screen. Start hides the lock overlay of each mission up to the
 * saved unlock counter and clamps the scroll bar into the range stored for the newest unlocked
 * mission. A mission button shows an interstitial, plays a sound and saves the chosen level. After
 * 0.35 s it shows the loading screen, and after another 0.25 s it loads the game scene
 * asynchronously. Back fades out and returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;


    public class MissionSelection : MonoBehaviour
    {
        public string loadLevelOnExit = "Game";
        public string ContinueButtonSFXOnClick = string.Empty;

        public GameObject LoadingScreen;
        public GameObject ComingSoon;
        public GameObject[] Locked;
        public GameObject[] UnLocked;
        public Scrollbar HorizantolScrollbar;

        public float[] MinValue;
        public float[] MaxValue;
        public static bool MissionSelectionBackClick;

        void Start()
        {
            MissionSelectionBackClick = false;
            // Locked is offset by two because mission 1 has no lock entry. With UnlockedMission 4,
            // the loop hides Locked[0] through Locked[2].
            for (int i = 2; i <= PlayerPrefs.GetInt("UnlockedMission"); i++)
            {
                Locked[i - 2].SetActive(false);
            }

            // MinValue and MaxValue are indexed by the unlock count minus one, so UnlockedMission
            // must be at least 1 and within both arrays.
            HorizantolScrollbar.value = Mathf.Clamp(HorizantolScrollbar.value, MinValue[PlayerPrefs.GetInt("UnlockedMission")-1],MaxValue[PlayerPrefs.GetInt("UnlockedMission")-1]);
        }

        void Update()
        {

        }

        void loadLevel()
        {
            if (!string.IsNullOrEmpty(loadLevelOnExit))
            {
                UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(loadLevelOnExit);
            }
            else
            {
                Debug.Log("please define a level to load on character selection screen exit");
            }
        }

        void Loadingscreeen()
        {
            LoadingScreen.SetActive(true);
            Invoke("loadLevel", 0.25f);
        }

        public void MissionButton(int id)
        {
            AdsManager.Instance.ShowAdmobInterstitial();
            GlobalAudioPlayer.PlaySFX(ContinueButtonSFXOnClick);
            PlayerPrefs.SetInt("Level", id);
            Invoke("Loadingscreeen", 0.35f);
        }

        public void Back()
        {
            AdsManager.Instance.ShowAdmobInterstitial();
            GlobalAudioPlayer.PlaySFX(ContinueButtonSFXOnClick);
            UIManager uiManager = FindObjectOfType<UIManager>();
            // With no UIManager in the scene, Back shows the ad and plays its sound but stays on
            // this screen.
            if (uiManager)
            {
                uiManager.UI_fader.Fade(UIFader.FADE.FadeOut, 0.3f, 0f);
                Invoke("BackScreen", 0.5f);
            }
        }

        void BackScreen()
        {
            UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("MainMenu");
            // The async load completes in a later frame, so this static flag is already true when
            // the main menu scene starts.
            MissionSelectionBackClick = true;
        }
    }
