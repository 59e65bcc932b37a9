/*
 * Sets up a level scene and decides when it is won. Start applies the saved Music and Sound
 * volumes and shows the matching toggle buttons. It then uses MainMenuGui.LevelNo to enable one
 * numbered object, place the player at the spawn point of the same number, and set the description
 * text, TotalEnemies and gameManager.Timer. Each frame, Update compares the static TotalCash,
 * reset to 0 in Start, with a fixed target for the current level. On a match it sets
 * GameManager.GameOver and MissionCompleteCount, unlocks the next level in the LevelNo pref, and
 * on some levels opens the rate panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneManager : MonoBehaviour
{
    /// <summary>
    /// Start enables exactly one of L1 to L15, the one whose number equals MainMenuGui.LevelNo, and
    /// moves the player to the point of the same number below.
    /// </summary>
    public GameObject L1, L2, L3, L4, L5, L6, L7, L8, L9, L10, L11, L12, L13, L14, L15, MusicOn, MusicOff, SoundOn,
            SoundOff, bat, Tutrialpanel, Ok, batposition, arrowimage;
    public Transform P1Point, P2Point, P3Point, P4Point, P5Point, P6Point, P7Point, P8Point, P9Point, P10Point, P11Point, P12Point,
        P13Point, P14Point, P15Point;
    public GameObject player;
    public Text LevelDescriptionText,TutrialText;
    /// <summary>
    /// Static so code outside this class can change the counts. Start resets TotalCash to 0 each
    /// time the scene loads, but sets TotalEnemies only for levels 1 to 15.
    /// </summary>
    public static int TotalEnemies, TotalCash;
    private GameManager gameManager;
    AudioSource BGAudioSource;
    /// <summary>
    /// These guard one-time actions inside Update, which repeats a branch every frame while its win
    /// condition holds: oncebat spawns the bat once and oncerate schedules the rate panel once.
    /// </summary>
    bool once,oncebat;

    public int Stagenum, Levelnum;
    public GameObject RateUSPanl;

    /// <summary>
    /// Start resets GameEnd to false; StickPick is read by Update for level 3 and is not reset in
    /// this class.
    /// </summary>
    public static bool GameEnd,StickPick;
    bool oncerate;

    void Start()
    {
        GameEnd = false;
        oncebat= oncerate= once = true;
        // GameManager must be on the same GameObject, because every level branch in Start writes
        // Timer through this reference.
        gameManager = GetComponent<GameManager>();
        // Needs an object tagged AudioSource in the scene for the background music.
        BGAudioSource = GameObject.FindGameObjectWithTag("AudioSource").GetComponent<AudioSource>();
       
        // The source stays disabled until OkButonfnc enables it.
        BGAudioSource.enabled = false;
        // Music ignores AudioListener.volume, so the Sound setting below cannot mute it; only its
        // own volume, taken from the Music pref, controls it.
        BGAudioSource.ignoreListenerVolume = true;

        // GetFloat returns 0 when nothing is saved, so on a first run music and sound both start
        // muted unless these prefs were written elsewhere.
        BGAudioSource.volume = PlayerPrefs.GetFloat("Music");

        TotalCash = 0;

        AudioListener.volume = PlayerPrefs.GetFloat("Sound");

        // The visible button is the one that changes the current state: with music audible,
        // MusicOff is shown and MusicOn hidden.
        if (PlayerPrefs.GetFloat("Music") > 0)
        {
            MusicOn.SetActive(false);
            MusicOff.SetActive(true);
        }
        else
        {
            MusicOn.SetActive(true);
            MusicOff.SetActive(false);
        }

        if (PlayerPrefs.GetFloat("Sound") > 0)
        {
            SoundOn.SetActive(false);
            SoundOff.SetActive(true);
        }
        else
        {
            SoundOn.SetActive(true);
            SoundOff.SetActive(false);
        }

        // Player spwan location

        if (MainMenuGui.LevelNo == 1)
        {
            L1.SetActive(true);
            player.transform.position = P1Point.position;
            LevelDescriptionText.text = "Kill 3 Enemies To Complete Level." + "\n" +
                "Look for Reward After Kill, You Should Take Reward for Level Completion. ";
            TotalEnemies = 3;
            // Levels 1 to 5 set Timer to 300 and levels 6 to 15 set it to 500.
            gameManager.Timer = 300f;
        }
        else if (MainMenuGui.LevelNo == 2)
        {
            L2.SetActive(true);
            player.transform.position = P2Point.position;
            LevelDescriptionText.text = "Kill 3 Enemies & Destroy 1 Bike," + "\n" + "Look for Money After Kill, You Should Take Money for Level Completion.";
            TotalEnemies = 6;
            gameManager.Timer = 300f;
        }
        else if (MainMenuGui.LevelNo == 3)
        {
            L3.SetActive(true);
            LevelDescriptionText.text = "Kill 4 Enemies & Destroy 2 Bikes to Complete this Level," +
               "\n" + "Look for Money After Kill, You Should Take Money for Level Completion.";
            player.transform.position = P3Point.position;
            TotalEnemies = 6;
            gameManager.Timer = 300f;

        }
        else if (MainMenuGui.LevelNo == 4)
        {
            L4.SetActive(true);
            LevelDescriptionText.text = "Kill 5 Enemies & Destroy 1 Vehicle to Complete this Level," +
                "\n" + "Look for Money After Kill, You Should Take Money for Level Completion.";
            player.transform.position = P4Point.position;

            // The tutorial about switching between the punch and bat buttons appears only the
            // first time level 4 loads, since SwitchButton is then saved as 1.
            if (PlayerPrefs.GetInt("SwitchButton",0) == 0)
            {
                Tutrialpanel.SetActive(true);
                arrowimage.SetActive(true);
                TutrialText.text = "You Can Switch between Punch Button and Bat Button through this";
                Ok.SetActive(true);
                PlayerPrefs.SetInt("SwitchButton", 1);
            }
            TotalEnemies = 9;
            gameManager.Timer = 300f;
        }
        else if (MainMenuGui.LevelNo == 5)
        {
            L5.SetActive(true);
            LevelDescriptionText.text = "Kill 5 Enemies & Destroy 2 Vehicles to Complete this Level," +
                "\n" + "Look for Money After Kill, You Should Take Money for Level Completion.";
            player.transform.position = P5Point.position;
            TotalEnemies = 6;
            gameManager.Timer = 300f;
        }
        else if (MainMenuGui.LevelNo == 6)
        {
            L6.SetActive(true);
            LevelDescriptionText.text = "Kill 4 Enemies & Destroy 3 Vehicles to Complete this Level,"+
                "\n" + "Look for Money After Kill, You Should Take Money for Level Completion.";
            player.transform.position = P6Point.position;
            TotalEnemies = 5;
            gameManager.Timer = 500f;
        }
        else if (MainMenuGui.LevelNo == 7)
        {
            L7.SetActive(true);
            LevelDescriptionText.text = "Kill 4 Enemies & Destroy 3 Vehicles to Complete this Level," +
                "\n" + "Look for Money After Kill, You Should Take Money for Level Completion.";
            player.transform.position = P7Point.position;
            TotalEnemies = 6;
            gameManager.Timer = 500f;
        }
        else if (MainMenuGui.LevelNo == 8)
        {
            L8.SetActive(true);
            LevelDescriptionText.text = "Kill 4 Enemies & Destroy 5 Vehicles to Complete this Level," +
                "\n" + "Look for Money After Kill, You Should Take Money for Level Completion.";
            player.transform.position = P8Point.position;
            TotalEnemies = 6;
            gameManager.Timer = 500f;
        }

        if (MainMenuGui.LevelNo == 9)
        {
            L9.SetActive(true);
            LevelDescriptionText.text = "Kill 6 Enemies & Destroy 5 Vehicles to Complete this Level," +
                "\n" + "Look for Money After Kill, You Should Take Money for Level Completion.";
            player.transform.position = P9Point.position;
            TotalEnemies = 6;
            gameManager.Timer = 500f;
        }
        else if (MainMenuGui.LevelNo == 10)
        {
            L10.SetActive(true);
            LevelDescriptionText.text = "Kill 7 Enemies & Destroy 6 Vehicles to Complete this Level," +
                "\n" + "Look for Money After Kill, You Should Take Money for Level Completion.";
            player.transform.position = P10Point.position;
            TotalEnemies = 7;
            gameManager.Timer = 500f;
        }
        else if (MainMenuGui.LevelNo == 11)
        {
            L11.SetActive(true);
            LevelDescriptionText.text = "Kill 6 Enemies & Destroy 6 Vehicles to Complete this Level," +
                "\n" + "Look for Money After Kill, You Should Take Money for Level Completion.";
            player.transform.position = P11Point.position;
            TotalEnemies = 7;
            gameManager.Timer = 500f;
        }
        else if (MainMenuGui.LevelNo == 12)
        {
            L12.SetActive(true);
            LevelDescriptionText.text = "Kill 6 Enemies & Destroy 8 Vehicles to Complete this Level," +
                "\n" + "Look for Money After Kill, You Should Take Money for Level Completion.";
            player.transform.position = P12Point.position;
            TotalEnemies = 7;
            gameManager.Timer = 500f;
        }
        else if (MainMenuGui.LevelNo == 13)
        {
            L13.SetActive(true);
            LevelDescriptionText.text = "Kill 8 Enemies & Destroy 8 Vehicles to Complete this Level," +
                "\n" + "Look for Money After Kill, You Should Take Money for Level Completion.";
            player.transform.position = P13Point.position;
            TotalEnemies = 7;
            gameManager.Timer = 500f;
        }
        else if (MainMenuGui.LevelNo == 14)
        {
            L14.SetActive(true);
            LevelDescriptionText.text = "Destroy 19 Vehicles to Complete this Level," +
                "\n" + "Look for Money After Kill, You Should Take Money for Level Completion.";
            player.transform.position = P14Point.position;
            TotalEnemies = 7;
            gameManager.Timer = 500f;
        }
        else if (MainMenuGui.LevelNo == 15)
        {
            L15.SetActive(true);
            LevelDescriptionText.text = "Destroy 19 Vehicles and Kill 6 Enemies," +
                "\n" + "Look for Money After Kill, You Should Take Money for Level Completion.";
            player.transform.position = P15Point.position;
            TotalEnemies = 7;
            gameManager.Timer = 500f;
        }
     
    }

    public void SoundOnButtonFnc()
    {
        // The sound buttons save 1 or 0 and apply it at once through the global listener volume.
        // They do not swap the On and Off buttons, which Start sets only from the saved values.
        PlayerPrefs.SetFloat("Sound", 1);
        AudioListener.volume = PlayerPrefs.GetFloat("Sound");
    }

    public void SoundOffButtonFnc()
    {
        PlayerPrefs.SetFloat("Sound", 0);
        AudioListener.volume = PlayerPrefs.GetFloat("Sound");
    }

    public void MusicOnButtonFnc()
    {
        PlayerPrefs.SetFloat("Music", 1);
        // Music volume goes straight to the background source, which ignores the listener volume.
        BGAudioSource.volume = PlayerPrefs.GetFloat("Music");
    }

    public void MusicOffButtonFnc()
    {
        PlayerPrefs.SetFloat("Music", 0);
        BGAudioSource.volume = PlayerPrefs.GetFloat("Music");
    }

    public void ActivePanel()
    {
       
    }
    void Update()
    {
        // Targets are compared for exact equality: 90, 240, 420, 300, 450, 570, 570, 870, 930,
        // 1110, 1080, 1380, 1440, 2100 and 3030 for levels 1 to 15. While the total equals its
        // target, Update repeats that branch's writes every frame.
        if (MainMenuGui.LevelNo == 1 && TotalCash == 90)
        {
            GameManager.GameOver = true;
            GameManager.MissionCompleteCount = 100;
            // The unlock only raises the saved level. With 7 saved, replaying level 1 gives 7 <=
            // 1, which is false, so the save stays 7; with 1 saved it becomes 2.
            if (PlayerPrefs.GetInt("LevelNo") <= MainMenuGui.LevelNo)
            {
                PlayerPrefs.SetInt("LevelNo", 2);
            }

        }
        else if (MainMenuGui.LevelNo == 2 && TotalCash == 240)
        {
            GameManager.GameOver = true;
            GameManager.MissionCompleteCount = 100;

            // The rate panel can open only on levels 2, 4, 6, 8, 10, 12 and 14, and only while
            // RateUS is 0 and GameManager.LevelPassedPanlOn is true. oncerate stops the 0.3-second
            // Invoke from being scheduled again on later frames, and because Invoke uses the
            // string name, RateUSFnc must keep its name.
            if (PlayerPrefs.GetInt("RateUS") == 0 && GameManager.LevelPassedPanlOn)
            {
                if (oncerate)
                {
                    Invoke("RateUSFnc",0.3f);
                    oncerate = false;
                }
            }

            if (PlayerPrefs.GetInt("LevelNo") <= MainMenuGui.LevelNo)
            {
                PlayerPrefs.SetInt("LevelNo", 3);
            }
        }
        else if (MainMenuGui.LevelNo == 3 && TotalCash == 420)
        {
            // Until the StickPick pref is nonzero, the first frame at 420 shows the tutorial and
            // spawns the bat 2 units above batposition, and the level completes only once the
            // static StickPick turns true. With the pref set, reaching 420 completes the level at
            // once.
            if (PlayerPrefs.GetInt("StickPick") == 0)
            {
                if (oncebat)
                {
                    Tutrialpanel.SetActive(true);
                    TutrialText.text = "Go, Find a Bat for playing next Level, Bat Location is Shown in Map";
                    Ok.SetActive(true);
                    Instantiate(bat, new Vector3(batposition.transform.position.x, batposition.transform.position.y + 2.0f, batposition.transform.position.z), Quaternion.identity);
                    oncebat = false;
                }
                if (StickPick)
                {
                    GameManager.GameOver = true;
                    GameManager.MissionCompleteCount = 100;

                    if (PlayerPrefs.GetInt("LevelNo") <= MainMenuGui.LevelNo)
                    {
                        PlayerPrefs.SetInt("LevelNo", 4);
                    }
                }
            }
            else
            {
                GameManager.GameOver = true;
                GameManager.MissionCompleteCount = 100;

                if (PlayerPrefs.GetInt("LevelNo") <= MainMenuGui.LevelNo)
                {
                    PlayerPrefs.SetInt("LevelNo", 4);
                }
            }
           
        }
        else if (MainMenuGui.LevelNo == 4 && TotalCash == 300)
        {
            GameManager.GameOver = true;
            GameManager.MissionCompleteCount = 100;

           

            if (PlayerPrefs.GetInt("LevelNo") <= MainMenuGui.LevelNo)
            {
                PlayerPrefs.SetInt("LevelNo", 5);
            }
            if (PlayerPrefs.GetInt("RateUS") == 0 && GameManager.LevelPassedPanlOn)
            {
                if (oncerate)
                {
                    Invoke("RateUSFnc",0.3f);
                    oncerate = false;
                }
            }
        }
        else if (MainMenuGui.LevelNo == 5 && TotalCash == 450)
        {
            GameManager.GameOver = true;
            GameManager.MissionCompleteCount = 100;

            if (PlayerPrefs.GetInt("LevelNo") <= MainMenuGui.LevelNo)
            {
                PlayerPrefs.SetInt("LevelNo", 6);
            }
        }
        else if (MainMenuGui.LevelNo == 6 && TotalCash == 570)
        {
            GameManager.GameOver = true;
            GameManager.MissionCompleteCount = 100;

            if (PlayerPrefs.GetInt("RateUS") == 0 && GameManager.LevelPassedPanlOn)
            {
                if (oncerate)
                {
                    Invoke("RateUSFnc",0.3f);
                    oncerate = false;
                }
            }

            if (PlayerPrefs.GetInt("LevelNo") <= MainMenuGui.LevelNo)
            {
                PlayerPrefs.SetInt("LevelNo", 7);
            }
        }
        else if (MainMenuGui.LevelNo == 7 && TotalCash == 570)
        {
            GameManager.GameOver = true;
            GameManager.MissionCompleteCount = 100;

            if (PlayerPrefs.GetInt("LevelNo") <= MainMenuGui.LevelNo)
            {
                PlayerPrefs.SetInt("LevelNo", 8);
            }
        }
        else if (MainMenuGui.LevelNo == 8 && TotalCash == 870)
        {
            GameManager.GameOver = true;
            GameManager.MissionCompleteCount = 100;

            if (PlayerPrefs.GetInt("RateUS") == 0 && GameManager.LevelPassedPanlOn)
            {
                if (oncerate)
                {
                    Invoke("RateUSFnc",0.3f);
                    oncerate = false;
                }
            }

            if (PlayerPrefs.GetInt("LevelNo") <= MainMenuGui.LevelNo)
            {
                PlayerPrefs.SetInt("LevelNo", 9);
            }
        }

        else if (MainMenuGui.LevelNo == 9 && TotalCash == 930)
        {
            GameManager.GameOver = true;
            GameManager.MissionCompleteCount = 100;

            if (PlayerPrefs.GetInt("LevelNo") <= MainMenuGui.LevelNo)
            {
                PlayerPrefs.SetInt("LevelNo", 10);
            }
        }
        else if (MainMenuGui.LevelNo == 10 && TotalCash == 1110)
        {
            GameManager.GameOver = true;
            GameManager.MissionCompleteCount = 100;

            if (PlayerPrefs.GetInt("LevelNo") <= MainMenuGui.LevelNo)
            {
                PlayerPrefs.SetInt("LevelNo", 11);
            }

            if (PlayerPrefs.GetInt("RateUS") == 0 && GameManager.LevelPassedPanlOn)
            {
                if (oncerate)
                {
                    Invoke("RateUSFnc",0.3f);
                    oncerate = false;
                }
            }
        }
        else if (MainMenuGui.LevelNo == 11 && TotalCash == 1080)
        {
            GameManager.GameOver = true;
            GameManager.MissionCompleteCount = 100;

            if (PlayerPrefs.GetInt("LevelNo") <= MainMenuGui.LevelNo)
            {
                PlayerPrefs.SetInt("LevelNo", 12);
            }
        }

        else if (MainMenuGui.LevelNo == 12 && TotalCash == 1380)
        {
            GameManager.GameOver = true;
            GameManager.MissionCompleteCount = 100;

            if (PlayerPrefs.GetInt("LevelNo") <= MainMenuGui.LevelNo)
            {
                PlayerPrefs.SetInt("LevelNo", 13);
            }

            if (PlayerPrefs.GetInt("RateUS") == 0 && GameManager.LevelPassedPanlOn)
            {
                if (oncerate)
                {
                    Invoke("RateUSFnc",0.3f);
                    oncerate = false;
                }
            }
        }
        else if (MainMenuGui.LevelNo == 13 && TotalCash == 1440)
        {
            GameManager.GameOver = true;
            GameManager.MissionCompleteCount = 100;

            if (PlayerPrefs.GetInt("LevelNo") <= MainMenuGui.LevelNo)
            {
                PlayerPrefs.SetInt("LevelNo", 14);
            }
        }
        else if (MainMenuGui.LevelNo == 14 && TotalCash == 2100)
        {
            GameManager.GameOver = true;
            GameManager.MissionCompleteCount = 100;

            if (PlayerPrefs.GetInt("LevelNo") <= MainMenuGui.LevelNo)
            {
                PlayerPrefs.SetInt("LevelNo", 15);
            }

            if (PlayerPrefs.GetInt("RateUS") == 0 && GameManager.LevelPassedPanlOn)
            {
                if (oncerate)
                {
                    Invoke("RateUSFnc",0.3f);
                    oncerate = false;
                }
            }
        }
        else if (MainMenuGui.LevelNo == 15 && TotalCash == 3030)
        {
            GameManager.GameOver = true;
            GameManager.MissionCompleteCount = 100;

            // Level 15 unlocks nothing further; it records the game as finished in the
            // GameLevelComplete pref instead.
            PlayerPrefs.SetString("GameLevelComplete", "true");
           
        }

        

        
    }

    public void OkButonfnc()
    {
        // Enables the background source that Start disabled. Its volume was already set from the
        // Music pref, so music plays at the saved level, or stays silent at 0.
        BGAudioSource.enabled = true;
    }

    void RateUSFnc()
    {
        RateUSPanl.SetActive(true);
    }
    public void NowButtonFnc()
    {
        // RateUS is saved before the store page opens, so later Update checks no longer schedule
        // the rate panel.
        PlayerPrefs.SetInt("RateUS", 1);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.brawlergame");
    }
    /// <summary>
    /// Opens the same store page but leaves RateUS at 0, so the panel can still appear after later
    /// levels.
    /// </summary>
    public void RateUSLink() { Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.brawlergame"); }
}
