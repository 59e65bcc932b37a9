using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
    // After 2 s the main menu loads, and the ads manager starts once and is kept.
    [Fact]
    public void SplashLoadsTheMainMenuAndKeepsOneAdsManager()
    {
        Play game = new Play();
        Assert.DoesNotContain("[scene] MainMenu", game.Run("wait 1.9"));
        Assert.Contains("[scene] MainMenu", game.Run("wait 0.2"));
        string later = game.Run("click Play", "click City", "click Level1", "wait 1.2", "look");
        Assert.Contains("objects: AdsManager, Player", later);
        Assert.Single(Engine.Objects, o => o.GetComponent<AdsManager>() != null);
        Assert.DoesNotContain("AdMob started", later);
        AdsManager first = AdsManager.Instance;
        later = game.Do(() => Engine.LoadScene(0)) + game.Run("wait 2.1");
        Assert.Single(Engine.Objects, o => o.GetComponent<AdsManager>() != null);
        Assert.Same(first, AdsManager.Instance);
        Assert.DoesNotContain("AdMob started", later);
    }

    // First launch writes the defaults once, and unlocked level buttons lose their locks.
    [Fact]
    public void FirstLaunchWritesDefaultsOnceAndUnlocksLevelOne()
    {
        Play game = new Play();
        string shown = game.Run("wait 2.1", "prefs", "click Play", "click City", "click Level2", "click Level1");
        Assert.Contains("LevelNo=1\nMainButtonsTaturial=0\nMusic=1\nPickButton=0\nRateUS=0\nReview=0\nSound=1\nStickPick=0\nTotalCash=100", shown.Replace("\r", ""));
        Assert.Contains("click: Level2 is covered", shown);
        Assert.DoesNotContain("Level1 is covered", shown);

        new Play(("LevelNo", 3), ("TotalCash", 500)).Run("wait 2.1", "click Play", "click City");
        Assert.Equal("500", Play.Pref("TotalCash"));
        Assert.False(GameObject.Find("Level3").transform.Find("LockImage").gameObject.activeSelf);
        Assert.True(GameObject.Find("Level4").transform.Find("LockImage").gameObject.activeSelf);
    }

    // The toggles follow the saved prefs; the buttons store them and set the volumes.
    [Fact]
    public void MainMenuSoundAndMusicTogglesFollowAndStoreThePrefs()
    {
        Play game = new Play(("LevelNo", 1), ("Music", 0f), ("Sound", 1f));
        string shown = game.Run("wait 2.0667", "look");
        Assert.Contains("MusicOn [button]", shown);
        Assert.DoesNotContain("MusicOff [button]", shown);
        Assert.Contains("SoundOff [button]", shown);
        Assert.Contains("music: MenuMusic at 0", shown);
        shown = game.Run("click MusicOn", "click SoundOff", "look");
        Assert.Contains("[sound] Click at 0", shown);
        Assert.Contains("music: MenuMusic at 1", shown);
        Assert.Contains("SoundOn [button]", shown);
        Assert.Equal(new[] { "1", "0" }, new[] { Play.Pref("Music"), Play.Pref("Sound") });
    }

    // A level button starts that level after 1 s with the loading bar; Next comes back to level selection.
    [Fact]
    public void LevelButtonLoadsTheLevelAndNextReturnsToLevelSelection()
    {
        Play game = Play.Returning(6);
        string shown = game.Run("wait 2.1", "click Play", "click City", "click Level2", "wait 0.9", "look");
        Assert.Contains("LoadingBar fill 0", shown);
        Assert.DoesNotContain("[scene] City", shown);
        Assert.Contains("[scene] City", game.Run("wait 0.2"));
        Assert.Equal(2, MainMenuGui.LevelNo);
        game.Run("click OK");
        SceneManager.TotalCash = 240;
        shown = game.Run("wait 3", "click Next", "wait 1.1", "look");
        Assert.Contains("[scene] MainMenu", shown);
        Assert.Contains("LevelSelection", shown);
        Assert.Contains("LevelScroll = 0.33", shown);
    }

    // The first street-fight visit opens the tutorial, later ones the street menu.
    [Fact]
    public void StreetModeOpensTheTutorialFirstAndTheStreetMenuAfter()
    {
        Assert.Contains("[scene] Tutorial", new Play().Run("wait 2.1", "click Play", "click Street", "wait 1.1"));
        Assert.Contains("[scene] StreetMenu", new Play(("LevelNo", 1), ("2ndModeTut", 1)).Run("wait 2.1", "click Play", "click Street", "wait 1.1"));
    }

    // Back shows an ad and the quit dialog; No closes it and Yes quits.
    [Fact]
    public void BackShowsAnAdAndTheQuitDialog()
    {
        Play game = new Play();
        string shown = game.Run("wait 2.1", "key Escape", "look");
        Assert.Contains("[ad] Unity Ads video shown", shown);
        Assert.Contains("QuitDialog", shown);
        Assert.DoesNotContain("QuitDialog", game.Run("click No", "look"));
        Assert.Contains("[quit]", game.Run("key Escape", "click Yes"));
        Assert.True(Engine.QuitRequested);
    }

    // Links open their URLs, the ad buttons show ads, and the remove-ads button follows RemoveAds.
    [Fact]
    public void LinksAdsAndRemoveAdsButton()
    {
        string shown = new Play().Run("wait 2.1", "click Rate", "click MoreGames", "click Privacy", "click FreeCash", "click Video", "look");
        Assert.Equal(3, Regex.Matches(shown, @"\[url\] https://").Count);
        Assert.Contains("[ad] AdMob interstitial shown", shown);
        Assert.Contains("[ad] Unity Ads video shown", shown);
        Assert.Contains("RemoveAds [button]", shown);
        shown = new Play(("LevelNo", 1), ("RemoveAds", 1)).Run("wait 2.1", "click FreeCash", "click Video", "look");
        Assert.DoesNotContain("RemoveAds [button]", shown);
        Assert.DoesNotContain("shown", shown);
    }
}
