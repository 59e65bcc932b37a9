using System.Linq;
using UnityEngine;
using Xunit;

public class LevelEndTests
{
    // At the exact target the passed panel comes 2.5 s later with its figures; cash is saved once, the next level unlocks, and the timer no longer fails it.
    [Fact]
    public void LevelOnePassedAfterThreeKills()
    {
        Play game = Play.Returning(1, ("TotalCash", 100));
        game.Run(Play.City(1));
        for (int e = 1; e <= 3; e++) game.Run("walk Enemy" + e, "click Kick", "wait 0.9", "click Kick", "wait 0.9", "click Kick", "wait 0.9", "walk Money(Clone)");
        string shown = game.Run("wait 2.4", "look", "wait 0.2", "look");
        Assert.Contains("Cash: $ 90", shown);
        Assert.DoesNotContain("PassedPanel", shown.Substring(0, shown.IndexOf("> wait 0.2")));
        Assert.Contains("PassedPanel\n    Kills: 3\n    Reward: $ 90\n    Damage: $ 0\n    Score: $ 190\n    TotalCash: $ 290", shown.Replace("\r", ""));
        Assert.DoesNotContain("FailedPanel", game.Run("wait 300", "look"));
        Assert.Equal(new[] { "290", "2" }, new[] { Play.Pref("TotalCash"), Play.Pref("LevelNo") });
    }

    // The check is exact: a cash amount that skips the target never passes the level.
    [Fact]
    public void OnlyTheExactTargetPasses()
    {
        Play game = Play.Returning(1);
        game.Run(Play.City(1));
        SceneManager.TotalCash = 120;
        Assert.DoesNotContain("PassedPanel", game.Run("wait 3", "look"));
        SceneManager.TotalCash = 90;
        Assert.Contains("PassedPanel", game.Run("wait 3", "look"));
    }

    // Level 3 first needs the bat: it spawns 2 above its marker, and picking it up puts it in the hand and passes the level.
    [Fact]
    public void LevelThreeWaitsForTheBat()
    {
        Play game = Play.Returning(3, ("StickPick", 0));
        game.Run(Play.City(3));
        SceneManager.TotalCash = 420;
        string shown = game.Run("wait 3", "look");
        Assert.Contains("TipText: Go, Find a Bat", shown);
        Assert.DoesNotContain("PassedPanel", shown);
        Assert.Equal(new Vector3(0f, 2f, -10f), GameObject.Find("Bat(Clone)").transform.position);
        Assert.Contains("PassedPanel", game.Run("walk Bat(Clone)", "wait 2.6", "look"));
        Assert.True(GameObject.Find("Player").transform.Find("Armature/root_ground/root_hips/spine_lower/spine_upper/arm_shoulder_1_right/arm_shoulder_2_right/arm_elbow_right/arm_wrist_right/Bat").gameObject.activeSelf);
        Assert.Equal(new[] { "1", "4" }, new[] { Play.Pref("StickPick"), Play.Pref("LevelNo") });

        game = Play.Returning(3);
        game.Run(Play.City(3));
        SceneManager.TotalCash = 420;
        Assert.Contains("PassedPanel", game.Run("wait 2.6", "look"));
    }

    // The rate prompt follows even levels until Now; replays keep the unlocked levels; level 15 completes the game.
    [Fact]
    public void RatePromptAndGameComplete()
    {
        Play game = Play.Returning(15, ("RateUS", 0));
        game.Run(Play.City(2));
        SceneManager.TotalCash = 240;
        Assert.Contains("RateUsPanel", game.Run("wait 2.9", "look"));
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=com.example.brawlergame", game.Run("click Now"));
        Assert.Equal(new[] { "1", "15" }, new[] { Play.Pref("RateUS"), Play.Pref("LevelNo") });
        game.Run("click Restart", "wait 1.1", "click OK");
        SceneManager.TotalCash = 240;
        Assert.DoesNotContain("RateUsPanel", game.Run("wait 3", "look"));

        game.Run("click MainMenu", "wait 1.1", "click Play", "click City", "click Level15", "wait 1.1", "click OK");
        SceneManager.TotalCash = 3030;
        game.Run("wait 0.1");
        Assert.Equal("true", Play.Pref("GameLevelComplete"));
    }

    // When time runs out the failed panel comes 1.5 s later with its figures, cash grows by 20 once, and time stops.
    [Fact]
    public void TimeRunningOutFailsTheLevel()
    {
        Play game = Play.Returning(1, ("TotalCash", 100));
        game.Run(Play.City(1), "wait 300");
        Assert.DoesNotContain("FailedPanel", game.Run("wait 1.4", "look"));
        string shown = game.Run("wait 0.2", "look", "wait 2");
        Assert.Contains("scene: City (paused)", shown);
        Assert.Contains("FailedPanel\n    Kills: 0\n    Reward: $ 0\n    Damage: $ 0\n    Score: $ 20\n    TotalCash: $ 120", shown.Replace("\r", ""));
        Assert.Equal("120", Play.Pref("TotalCash"));
    }

    // At zero health the player dies once and the level fails.
    [Fact]
    public void ZeroHealthKillsThePlayerAndFailsTheLevel()
    {
        Play game = Play.Returning(1);
        string shown = game.Run(Play.City(1), "walk Enemy1", "wait 104", "look");
        Assert.Contains("Health = 0", shown);
        Assert.Contains("state Death", shown);
        Assert.Contains("FailedPanel", shown);
        Assert.True(GameObject.Find("Player").GetComponent<Rigidbody>().isKinematic);
    }

    // Pause stops time and hides the map, resume goes on, restart and main menu load after 1 s.
    [Fact]
    public void PauseResumeRestartAndMainMenu()
    {
        Play game = Play.Returning(1, ("RateUS", 0));
        string shown = game.Run(Play.City(1), "wait 5", "click Pause", "wait 2", "look");
        Assert.Contains("scene: City (paused)", shown);
        Assert.Contains("Time: 4:55", shown);
        Assert.DoesNotContain("Map", shown);
        // The pause panel's Rate opens the store and leaves RateUS as it was.
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=com.example.brawlergame", game.Run("click Rate"));
        Assert.Equal("0", Play.Pref("RateUS"));
        shown = game.Run("click Resume", "wait 1", "look");
        Assert.Contains("Time: 4:54", shown);
        Assert.Contains("Map", shown);
        Assert.DoesNotContain("[scene]", game.Run("click Pause", "click Restart", "wait 0.9"));
        Assert.Contains("[scene] City", game.Run("wait 0.1"));
        Assert.Contains("[scene] MainMenu", game.Run("click OK", "click Pause", "click MainMenu", "wait 1"));
    }

    // Hit, money, crack and explosion effects remove themselves 1.5 s after they appear.
    [Fact]
    public void EffectsRemoveThemselves()
    {
        Play game = Play.Returning(2);
        string shown = game.Run(Play.City(2), "walk Vehicle1", "click Pick", "wait 2.2", "walk Money(Clone)", "click Jump", "wait 1", "look");
        foreach (string effect in new[] { "MoneyEffect(Clone)", "Crack(Clone)" }) Assert.Contains(effect, shown);
        game.Run("wait 1.6");
        Assert.DoesNotContain(Engine.Objects, o => o.activeInHierarchy && o.GetComponent<DestroyParticle>() != null);
    }
}
