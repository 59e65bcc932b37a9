// The menu scenes: MainMenu, StreetMenu, CharacterSelection and Tutorial, laid out with the objects,
// inspector values and button wiring that their scripts bind.
using UnityEngine;
using UnityEngine.UI;
using static Scenes.Lay;

namespace Scenes
{
    /// <summary>
    /// MainMenuScene builds the main menu: a mode panel, a fifteen-level selection panel, a loading
    /// bar and a quit dialog, all driven by MainMenuGui.
    /// </summary>
    static class MainMenuScene
    {
        public static void Build()
        {
            GameObject canvas = Obj("Canvas");
            // LevelUnlock comes first, so that its first-launch defaults are written before MainMenuGui reads them.
            LevelUnlock unlock = Obj("LevelUnlock").AddComponent<LevelUnlock>();
            MainMenuGui gui = Obj("MainMenuGui").AddComponent<MainMenuGui>();
            // Music adds the looping source first, and the click source is a second AudioSource on
            // the same object.
            Music(gui.gameObject, "MenuMusic");
            gui.gameObject.AddComponent<AudioSource>();
            gui.ButtonClickClip = new AudioClip("Click");
            gui.OtherSoundClip = new AudioClip("OtherClick");
            gui.RateUS = StoreLink;
            gui.MoreGames = MoreGamesLink;

            GameObject mode = gui.ModeSelectonPnel = Panel("ModePanel", canvas);
            GameObject levels = gui.LevelSelectionPanl = Panel("LevelSelection", canvas);
            GameObject load = Panel("LoadingPanel", canvas);
            gui.LoadingImage = Obj("LoadingBar", load).AddComponent<Image>();
            // The loading bar's fill starts empty.
            gui.LoadingImage.fillAmount = 0f;
            GameObject quit = gui.Quit = Panel("QuitDialog", canvas);

            Button("Play", canvas, () => mode.SetActive(true), gui.ButtonClickSound);
            // Each toggle hides itself and shows its partner. The lambdas read gui's fields when
            // clicked, so the partner assigned on the next line is already set.
            gui.MusicOn = Button("MusicOn", canvas, gui.MusicOnButtonFnc, () => gui.MusicOn.SetActive(false), () => gui.MusicOff.SetActive(true), gui.ButtonClickSound);
            gui.MusicOff = Button("MusicOff", canvas, gui.MusicOffButtonFnc, () => gui.MusicOff.SetActive(false), () => gui.MusicOn.SetActive(true), gui.ButtonClickSound);
            gui.SoundOn = Button("SoundOn", canvas, gui.SoundOnButtonFnc, () => gui.SoundOn.SetActive(false), () => gui.SoundOff.SetActive(true), gui.ButtonClickSound);
            gui.SoundOff = Button("SoundOff", canvas, gui.SoundOffButtonFnc, () => gui.SoundOff.SetActive(false), () => gui.SoundOn.SetActive(true), gui.ButtonClickSound);
            Button("Rate", canvas, gui.RateUsFnc);
            Button("MoreGames", canvas, gui.MoreGamesButtonFnc);
            Button("Privacy", canvas, gui.PriacyButtonFnc);
            // FreeCash is stored as its Button component, not its object.
            gui.FreeCash_Btn = Button("FreeCash", canvas, gui.AddShow).GetComponent<Button>();
            Button("Video", canvas, gui.UnityheyadmobstartAppVideo);
            gui.removebuton = Button("RemoveAds", canvas, gui.OtherButtonClickSound);

            // City runs its handler, shows the level list, then hides the mode panel.
            Button("City", mode, gui.CityModeSlectionButton, () => levels.SetActive(true), () => mode.SetActive(false), gui.ButtonClickSound);
            Button("Street", mode, () => load.SetActive(true), gui.StreetFightModefnc, gui.ButtonClickSound);
            gui.HorizantolScrollbar = Obj("LevelScroll", levels).AddComponent<Scrollbar>();
            // Entry i of MinValue and MaxValue bounds level i + 1's stretch of the scroll bar, in
            // fifteenths.
            gui.MinValue = Steps(15, 0f);
            gui.MaxValue = Steps(15, 1f);
            unlock.LevelButtons = new GameObject[15];
            for (int i = 1; i <= 15; i++)
            {
                // The copy is needed because a for loop shares one variable across iterations;
                // without it, every button would pass 16.
                int level = i;
                // Level i's button is stored at index i - 1, and each button has a lock image
                // child.
                GameObject b = unlock.LevelButtons[i - 1] = Button("Level" + i, levels, () => load.SetActive(true), gui.ButtonClickSound, () => gui.LevelNoButton(level));
                Obj("LockImage", b).AddComponent<Image>();
            }
            Button("Back", levels, () => levels.SetActive(false), () => mode.SetActive(true));

            Label("QuitText", quit, "Do you want to quit?");
            Button("Yes", quit, gui.QuitYesButtonFnc);
            Button("No", quit, () => quit.SetActive(false));
        }
    }

    /// <summary>
    /// StreetMenuScene builds the street menu: MenuManager with its sounds, toggles and links, and
    /// a tap-to-start panel.
    /// </summary>
    static class StreetMenuScene
    {
        public static void Build()
        {
            GameObject canvas = Obj("Canvas");
            MenuManager menu = Obj("MenuManager").AddComponent<MenuManager>();
            // This AudioSource is later handed to the tap panel as SoundPlay.
            AudioSource click = menu.gameObject.AddComponent<AudioSource>();
            menu.ButtonNext = new AudioClip("Next");
            menu.ButtonBack = new AudioClip("Back");
            menu.Camera = Obj("Camera", tag: "MainCamera");
            Music(menu.Music = Obj("Music"), "StreetMusic");

            menu.SGreen = Obj("SoundGreen", canvas);
            menu.SGreen.AddComponent<Image>();
            menu.SRed = Obj("SoundRed", canvas);
            menu.SRed.AddComponent<Image>();
            menu.MGreen = Obj("MusicGreen", canvas);
            menu.MGreen.AddComponent<Image>();
            menu.MRed = Obj("MusicRed", canvas);
            menu.MRed.AddComponent<Image>();
            // Each sound or music button swaps itself with its partner and flips the green and red
            // indicators. The On buttons play the next sound and the Off buttons the back sound.
            menu.SoundOn = Button("SoundOn", canvas, menu.OnPressSoundOnButton, () => menu.SoundOn.SetActive(false), () => menu.SoundOFf.SetActive(true),
                () => menu.SGreen.SetActive(true), () => menu.SRed.SetActive(false), menu.PlayButtonSoundNext);
            menu.SoundOFf = Button("SoundOff", canvas, menu.OnPressSoundOffButton, () => menu.SoundOFf.SetActive(false), () => menu.SoundOn.SetActive(true),
                () => menu.SRed.SetActive(true), () => menu.SGreen.SetActive(false), menu.PlayButtonSoundBack);
            menu.MusicOn = Button("MusicOn", canvas, menu.OnPressMusicOnButton, () => menu.MusicOn.SetActive(false), () => menu.MusicOFF.SetActive(true),
                () => menu.MGreen.SetActive(true), () => menu.MRed.SetActive(false), menu.PlayButtonSoundNext);
            menu.MusicOFF = Button("MusicOff", canvas, menu.OnPressMusicOffButton, () => menu.MusicOFF.SetActive(false), () => menu.MusicOn.SetActive(true),
                () => menu.MRed.SetActive(true), () => menu.MGreen.SetActive(false), menu.PlayButtonSoundBack);
            Button("Next", canvas, menu.PlayButtonSoundNext, menu.LoadNextLevel);
            menu.Rateus = StoreLink;
            menu.MoreGamesS = MoreGamesLink;
            Button("Rate", canvas, menu.RateUS);
            Button("MoreGames", canvas, menu.MoreGames);
            Button("Quit", canvas, menu.GameQuit);
            Button("Ad", canvas, menu.ShowAd);
            Button("Video", canvas, menu.ShowHeyZapp);

            // The tap panel is created active, since it is the first thing shown.
            GameObject tap = Panel("TapPanel", canvas, true);
            MainMenuPanel panel = tap.AddComponent<MainMenuPanel>();
            panel.SoundPlay = click;
            panel.text = Label("Title", tap, "Tap to start");
            panel.ColorTransition = TitleColours();
            panel.fader = Obj("Fader", canvas).AddComponent<UIFader>();
            AudioClip start = new AudioClip("Start");
            // The start clip is made once and captured, so each tap passes the same clip.
            Button("TapToStart", tap, () => panel.RestartLevel(start));
        }
    }

    /// <summary>
    /// CharacterSelectionScene builds five mission buttons, a coming-soon button and their locks,
    /// driven by MissionSelection.
    /// </summary>
    static class CharacterSelectionScene
    {
        public static void Build()
        {
            GameObject canvas = Obj("Canvas");
            MissionSelection missions = Obj("MissionSelection").AddComponent<MissionSelection>();
            missions.ContinueButtonSFXOnClick = "CharSelect";
            missions.LoadingScreen = Panel("LoadingScreen", canvas);
            missions.ComingSoon = Panel("ComingSoon", canvas);
            missions.HorizantolScrollbar = Obj("MissionScroll", canvas).AddComponent<Scrollbar>();
            missions.MinValue = Steps(6, 0f);
            missions.MaxValue = Steps(6, 1f);
            // UnLocked is an empty array, not null.
            missions.UnLocked = new GameObject[0];
            // Missions 1 to 5 are the street levels; the sixth button, locked until mission 5 is done, says more are coming.
            missions.Locked = new GameObject[5];
            for (int i = 1; i <= 6; i++)
            {
                // The copy gives each button its own mission number, as in the level loop of the
                // main menu.
                int id = i;
                GameObject b = i < 6 ? Button("Mission" + i, canvas, () => missions.MissionButton(id))
                    : Button("Mission6", canvas, () => missions.ComingSoon.SetActive(true));
                // Mission i stores its lock at i - 2, so Mission2 fills entry 0 and Mission6 entry
                // 4. Mission1 has no lock.
                if (i > 1) (missions.Locked[i - 2] = Obj("Lock", b)).AddComponent<Image>();
            }
            Button("Back", canvas, missions.Back);
            // UIManager gets a fader of its own, separate from the panels.
            Obj("UIManager").AddComponent<UIManager>().UI_fader = Obj("UI_fader", canvas).AddComponent<UIFader>();
        }
    }

    /// <summary>
    /// TutorialScene places the player, props and colliders, and gives Tutorial its step images,
    /// controls and hidden start button.
    /// </summary>
    static class TutorialScene
    {
        public static void Build()
        {
            GameObject canvas = Obj("Canvas");
            Tutorial tutorial = Obj("Tutorial").AddComponent<Tutorial>();
            GameObject player = tutorial.Player = Obj("Player", tag: "Player");
            player.AddComponent<Animator>();
            player.AddComponent<Invector.CharacterController.vThirdPersonController>();
            Sphere(player, 0.5f);
            // The crate, barrel, weapon and two colliders all sit 6 ahead of the player, spread
            // across x from -6 to 6.
            Sphere(tutorial.Crate = Obj("Crate", z: 6f), 0.5f);
            Sphere(tutorial.Barrel = Obj("Barrel", x: 6f, z: 6f), 0.5f);
            Sphere(tutorial.Weapon = Obj("Weapon", x: -6f, z: 6f), 0.3f);
            Sphere(tutorial.Collider1 = Obj("Collider1", x: 3f, z: 6f), 1f);
            Sphere(tutorial.Collider2 = Obj("Collider2", x: -3f, z: 6f), 1f);

            tutorial.TutorialImages = new GameObject[9];
            // Nine step images are created, named Step0 to Step8.
            for (int i = 0; i < 9; i++) (tutorial.TutorialImages[i] = Obj("Step" + i, canvas)).AddComponent<Image>();
            string[] names = { "Punch", "Kick", "Jump", "Defend" };
            tutorial.Buttons = new GameObject[4];
            // The four action buttons each get a UIButton and start hidden.
            for (int i = 0; i < 4; i++)
            {
                tutorial.Buttons[i] = Button(names[i], canvas);
                tutorial.Buttons[i].AddComponent<UIButton>();
                tutorial.Buttons[i].SetActive(false);
            }
            tutorial.JoyStick = Obj("JoyStick", canvas);
            tutorial.JoyStick.AddComponent<UIJoystick>();
            tutorial.HandPointer = Obj("HandPointer", canvas);
            tutorial.HandPointer.AddComponent<HandPointer>();
            // The hand image under the pointer starts inactive.
            Obj("Hand", tutorial.HandPointer, active: false).AddComponent<Image>();
            tutorial.fader = Obj("Fader", canvas).AddComponent<UIFader>();
            // The Start button passes its flicker to Tutorial.MainMenu and starts hidden.
            tutorial.StartButton = FlickerButton("Start", canvas, tutorial.MainMenu);
            tutorial.StartButton.SetActive(false);
        }
    }
}
