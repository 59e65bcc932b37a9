using System.Linq;
using UnityEngine;
using Xunit;

public class StreetTests
{
    static Play Street(params (string, object)[] saved) => new Play(new (string, object)[] { ("LevelNo", 1), ("2ndModeTut", 1), ("Sound", 1f), ("Music", 1f), ("UnlockedMission", 1) }.Concat(saved).ToArray());

    static string[] Missions => new[] { "wait 2.1", "click Play", "click Street", "wait 1.1", "click Next", "wait 0.1" };

    // The banner shows; the sound and music saved by the main menu apply, and the street menu's own choices are stored.
    [Fact]
    public void StreetMenuAppliesAndStoresSoundAndMusic()
    {
        Play game = new Play(("LevelNo", 1), ("2ndModeTut", 1), ("Sound", 1f), ("Music", 1f));
        string shown = game.Run("wait 2.1", "click Play", "click Street", "wait 1.1", "look");
        Assert.Contains("[ad] AdMob banner shown at Bottom", shown);
        Assert.Contains("SoundOff [button]", shown);
        Assert.Contains("music: StreetMusic at 1", shown);
        shown = game.Run("click MusicOff", "click SoundOff", "look");
        Assert.DoesNotContain("music:", shown);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Contains("MusicOn [button]", game.Run("click Next", "wait 0.1", "click Back", "wait 0.6", "look"));
        Assert.Equal(new[] { "0", "0" }, new[] { Play.Pref("Music"), Play.Pref("Sound") });
        Assert.Contains("[scene] CharacterSelection", game.Run("click Street", "wait 1.1", "click TapToStart", "wait 1"));
    }

    // The street menu's rate and more-games links, its two ad buttons and quit.
    [Fact]
    public void StreetMenuLinksAdsAndQuit()
    {
        Play game = new Play(("LevelNo", 1), ("2ndModeTut", 1));
        string shown = game.Run("wait 2.1", "click Play", "click Street", "wait 1.1", "click Rate", "click MoreGames", "click Ad", "click Video", "click Quit");
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=", shown);
        Assert.Contains("[url] https://play.google.com/store/apps/developer?id=", shown);
        Assert.Contains("[ad] AdMob interstitial shown", shown);
        Assert.Contains("[ad] Unity Ads video shown", shown);
        Assert.Contains("[quit]", shown);
    }

    // The steps advance on the joystick, crate, barrel, two buttons and weapon; Start saves the tutorial as done.
    [Fact]
    public void TutorialStepsThroughToMissionSelection()
    {
        Play game = new Play();
        game.Run("wait 2.1", "click Play", "click Street", "wait 1.1");
        Tutorial tutorial = Object.FindObjectOfType<Tutorial>();
        int[] steps = { 1, 2, 3, 4, 5, 6, 8 };
        string[][] moves =
        {
            new[] { "stick 0 1", "wait 0.1", "stick 0 0" }, new[] { "walk Crate" }, new[] { "hide Crate", "wait 0.1", "walk Barrel" },
            new[] { "hide Barrel", "wait 0.1" }, new[] { "click Jump" }, new[] { "click Defend" }, new[] { "walk Weapon", "hide Weapon", "wait 0.1" },
        };
        for (int i = 0; i < moves.Length; i++)
        {
            game.Run(moves[i]);
            Assert.Equal(steps[i], tutorial.Value);
        }
        string shown = game.Run("click Start", "wait 1");
        Assert.Contains("[scene] CharacterSelection", shown);
        Assert.Equal(new[] { "1", "1" }, new[] { Play.Pref("2ndModeTut"), Play.Pref("Tutorial") });
    }

    // Locks follow UnlockedMission; a mission stores Level and loads Game through the loading screen; Back returns to the mode panel.
    [Fact]
    public void MissionSelectionLocksLoadsAndGoesBack()
    {
        Play game = Street(("UnlockedMission", 3));
        string shown = game.Run(Missions);
        shown = game.Run("click Mission4", "click Mission3", "wait 0.35", "look");
        Assert.Contains("click: Mission4 is covered", shown);
        Assert.Contains("LoadingScreen", shown);
        Assert.Equal("3", Play.Pref("Level"));
        shown = game.Run("wait 0.3", "look");
        Assert.Contains("[scene] Game", shown);
        Assert.Contains("objects: AdsManager, LevelManager, Level3, EnemyWaveSystem, Canvas", shown);

        game = Street();
        shown = game.Run(Missions);
        shown = game.Run("click Back", "wait 0.6", "look");
        Assert.Contains("[scene] MainMenu", shown);
        Assert.Contains("ModePanel", shown);
    }

    // The chosen level shows; completing the highest mission unlocks the next, with the title colours, the sound
    // and the rate panel until Rate; Restart replays the same level, and Next goes to mission selection.
    [Fact]
    public void LevelCompleteUnlocksRatesAndRestarts()
    {
        Play game = Street();
        game.Run(Missions);
        game.Run("click Mission1", "wait 0.7");
        string shown = game.Run("show LevelComplete", "look");
        Assert.Contains("[sound] Complete at 1", shown);
        Assert.Contains("RateUsPanel", shown);
        Assert.Equal("2", Play.Pref("UnlockedMission"));
        Color before = GameObject.Find("Title").GetComponent<UnityEngine.UI.Text>().color;
        game.Run("wait 0.1");
        Assert.NotEqual(before, GameObject.Find("Title").GetComponent<UnityEngine.UI.Text>().color);
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=com.example.fightinggame", game.Run("click Rate"));
        Assert.Equal("1", Play.Pref("Review"));

        shown = game.Run("click Restart", "wait 1", "look", "show LevelComplete", "look");
        Assert.Contains("objects: AdsManager, LevelManager, Level1,", shown);
        Assert.DoesNotContain("[error]", shown);
        Assert.DoesNotContain("RateUsPanel", shown);
        Assert.Equal("2", Play.Pref("UnlockedMission"));
        Assert.Contains("[scene] CharacterSelection", game.Run("click Next", "wait 1"));
        Assert.Contains("[scene] MainMenu", game.Run("click Mission2", "wait 0.7", "show LevelComplete", "click MainMenu", "wait 0.5"));
        Assert.Equal("3", Play.Pref("UnlockedMission"));
    }

    // Showing the pause screen shows an ad and stops time; hiding it resumes; Restart and Main Menu load.
    [Fact]
    public void PauseScreenStopsAndResumesTime()
    {
        Play game = Street();
        game.Run(Missions);
        game.Run("click Mission1", "wait 0.7");
        Assert.Contains("[ad] Unity Ads video shown", game.Run("show Paused"));
        Assert.Equal(0f, Time.timeScale);
        game.Run("click Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.Contains("[scene] Game", game.Run("show Paused", "click Restart", "wait 0.5"));
        Assert.Contains("[scene] MainMenu", game.Run("show Paused", "click MainMenu", "wait 0.5"));
    }

    // Each showing is counted, an ad shows on even counts, and Back hides the screen.
    [Fact]
    public void WaveCompleteCountsAndShowsAdsOnEvenCounts()
    {
        Play game = Street();
        game.Run(Missions);
        game.Run("click Mission1", "wait 0.7");
        string first = game.Run("show WaveComplete", "click Back", "wait 1", "look");
        Assert.DoesNotContain("[ad]", first);
        Assert.DoesNotContain("WaveComplete", first.Substring(first.LastIndexOf("> look")));
        Assert.Contains("[ad] AdMob interstitial shown", game.Run("show WaveComplete", "click Back", "wait 1"));
        Assert.Equal("2", Play.Pref("AdTemp"));
    }
}
