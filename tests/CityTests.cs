using System.Linq;
using Invector.CharacterController;
using UnityEngine;
using Xunit;

public class CityTests
{
    static int Health(string enemy) => GameObject.Find(enemy).GetComponent<EnemyAI3>().Health;

    // The level, spawn, description and timer are set; the game waits paused until OK; then music plays by the prefs.
    [Fact]
    public void LevelStartsPausedUntilOkThenMusicPlays()
    {
        Play game = Play.Returning(4);
        string shown = game.Run("wait 2.1", "click Play", "click City", "click Level4", "wait 1.2", "wait 2", "look");
        Assert.Contains("scene: City (paused)", shown);
        Assert.Contains("objects: AdsManager, Player, Camera, Music, GameManager, Canvas, L4", shown);
        Assert.Contains("Description: Kill 5 Enemies & Destroy 1 Vehicle", shown);
        Assert.Contains("Time: 5:0", shown);
        Assert.DoesNotContain("music: CityMusic", shown);
        shown = game.Run("click OK", "wait 2", "look");
        Assert.Contains("Time: 4:58", shown);
        Assert.Contains("music: CityMusic at 1", shown);
        shown = game.Run("click Pause", "click MusicOff", "click SoundOff", "click Resume", "look");
        Assert.Contains("music: CityMusic at 0", shown);
        Assert.Equal(0f, AudioListener.volume);
        Assert.Equal(new[] { "0", "0" }, new[] { Play.Pref("Music"), Play.Pref("Sound") });
    }

    // The level-1 timed tutorial, the level-2 pick tip and the level-4 switch tip, each once.
    [Fact]
    public void TutorialTipsShowOnce()
    {
        Play game = new Play();
        string shown = game.Run(Play.City(1), "wait 1", "look");
        Assert.Contains("TipText: This is map where you can see the enemy loaction.", shown);
        Assert.DoesNotContain("Kick [button]", shown);
        shown = game.Run("wait 27", "look");
        Assert.Contains("TipText: Let's Demolish the Enemies !!", shown);
        Assert.Contains("Kick [button]", shown);
        Assert.Equal("1", Play.Pref("MainButtonsTaturial"));

        game = Play.Returning(4, ("PickButton", 0), ("SwitchButton", 0));
        shown = game.Run(Play.City(2), "walk Vehicle1", "look", "wait 2.1", "look");
        Assert.Contains("TipText: You Use this Pick Button to Pick object", shown);
        Assert.DoesNotContain("TipPanel", shown.Substring(shown.LastIndexOf("> look")));
        Assert.Contains("TipText: You Can Switch between Punch", game.Run("click Pause", "click MainMenu", "wait 1.1", "click Play", "click City", "click Level4", "wait 1.1", "look"));
        Assert.DoesNotContain("TipPanel", game.Run("click OK", "click Pause", "click Restart", "wait 1.1", "look"));
    }

    // A strike meets an enemy only while attacking, costing it one health with the hit animation, sound and effect.
    [Fact]
    public void KickAndPunchCostAnEnemyOneHealthOnlyWhileAttacking()
    {
        Play game = Play.Returning(1);
        game.Run(Play.City(1), "walk Enemy1", "wait 0.5");
        Assert.Equal(3, Health("Enemy1"));
        string shown = game.Run("click Kick", "wait 0.4");
        Assert.Equal(2, Health("Enemy1"));
        Assert.Contains("[sound] EnemyHit at 1", shown);
        Assert.True(GameObject.Find("Enemy1").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Hit"));
        Assert.NotNull(GameObject.Find("HitEffect(Clone)"));
        game.Run("wait 0.5", "click Punch", "wait 0.6");
        Assert.Equal(1, Health("Enemy1"));
    }

    // Enemies chase within range and hurt the player by 2 at most once in 1.5 s; at zero health an enemy dies.
    [Fact]
    public void EnemiesChaseHurtAndDie()
    {
        Play game = Play.Returning(1);
        game.Run(Play.City(1), "stick 0 1", "wait 3.5", "stick 0 0");
        Vector3 enemy1 = GameObject.Find("Enemy1").transform.position, enemy2 = GameObject.Find("Enemy2").transform.position;
        game.Run("wait 0.5");
        Assert.True(GameObject.Find("Enemy1").transform.position.z < enemy1.z);
        Assert.Equal(enemy2, GameObject.Find("Enemy2").transform.position);
        while (!game.Run("look").Contains("Health = 98")) game.Run("wait 0.1");
        Assert.Contains("Health = 98", game.Run("wait 1.2", "look"));
        Assert.Contains("Health = 96", game.Run("wait 1.2", "look"));

        game.Run("click Kick", "wait 0.9", "click Kick", "wait 0.9", "click Kick", "wait 0.5");
        GameObject enemy = Engine.Objects.First(o => o.name == "Enemy1");
        Assert.False(enemy.GetComponent<Rigidbody>().isKinematic);
        Assert.False(enemy.GetComponent<bl_MiniMapItem>().enabled);
        Assert.Equal("Dead", enemy.tag);
        Assert.Equal(1, GameManager.EnemyKillCount);
        Assert.Contains("Money(Clone)", game.Run("look"));
        game.Run("wait 3.5");
        Assert.False(enemy);
    }

    // The switch button swaps punch and bat, and one bat swing kills an enemy.
    [Fact]
    public void BatSwingKillsAtOnce()
    {
        Play game = Play.Returning(4);
        Assert.Contains("Bat [button]", game.Run(Play.City(4), "click Switch", "look"));
        game.Run("walk Enemy1", "click Bat", "wait 1");
        Assert.Equal(1, GameManager.EnemyKillCount);
        Assert.Contains("Punch [button]", game.Run("click Switch", "look"));
    }

    // Pick up and throw a vehicle: it stops, comes to the hold point, flies, pays, explodes on a building and goes.
    [Fact]
    public void PickUpAndThrowAVehicle()
    {
        Play game = Play.Returning(2);
        Assert.Contains("Pick [button]", game.Run(Play.City(2), "walk Vehicle1", "look"));
        GameObject vehicle = GameObject.Find("Vehicle1");
        v3rdPersonCamera camera = GameObject.Find("Camera").GetComponent<v3rdPersonCamera>();
        game.Run("click Pick", "wait 1");
        Assert.Equal(GameObject.Find("PickUpLocation").transform, vehicle.transform.parent);
        Assert.False(vehicle.GetComponent<train2>().enabled);
        Assert.Equal(5.52f, camera.defaultDistance);
        string shown = game.Run("wait 1.5", "look");
        Assert.Null(vehicle.transform.parent);
        Assert.Equal(1, GameManager.PrpertyDemage);
        Assert.Contains("[sound] Crash at 1", shown);
        Assert.Contains("Explosion(Clone)", shown);
        Assert.Contains("Money(Clone)", shown);
        game.Run("wait 1");
        Assert.Equal(2.7f, camera.defaultDistance);
        game.Run("wait 19");
        Assert.False(vehicle);
    }

    // Vehicles drive back and forth with turning wheels, and stop while the player stands before them.
    [Fact]
    public void VehiclesDriveAndStopBeforeThePlayer()
    {
        Play game = Play.Returning(2);
        game.Run(Play.City(2));
        Transform vehicle = GameObject.Find("Vehicle1").transform, wheel = vehicle.Find("FRWheel");
        Vector3 before = vehicle.position;
        Quaternion turned = wheel.localRotation;
        game.Run("wait 0.5");
        Assert.Equal(2.5f, Vector3.Distance(before, vehicle.position), 1);
        Assert.NotEqual(turned, wheel.localRotation);
        game.Run("wait 1");
        Assert.True(Vector3.Distance(before, vehicle.position) < 2.5f);
        game.Run("walk Vehicle1");
        before = vehicle.position;
        game.Run("wait 1");
        Assert.Equal(before, vehicle.position);
    }

    // The landing leaves a crack, plays a sound and pushes the "AvoidingObject"s in range.
    [Fact]
    public void JumpLandingCracksAndPushes()
    {
        Play game = Play.Returning(1);
        game.Run(Play.City(1));
        Vector3 box = GameObject.Find("Box1").transform.position;
        string shown = game.Run("click Jump", "wait 1", "look");
        Assert.Contains("[sound] Landing at 1", shown);
        Assert.Contains("Crack(Clone)", shown);
        Assert.NotEqual(box, GameObject.Find("Box1").transform.position);
    }

    // Taking money shows the cash panel for a second and sets the cash to kills×30 + damage×150.
    [Fact]
    public void MoneyShowsTheCash()
    {
        Play game = Play.Returning(2);
        game.Run(Play.City(2), "walk Vehicle1", "click Pick", "wait 2.5");
        GameManager.EnemyKillCount = 2;
        string shown = game.Run("walk Money(Clone)", "look", "wait 1.1", "look");
        Assert.Contains("CashCollected", shown);
        Assert.Contains("Cash: $ 210", shown);
        Assert.DoesNotContain("CashCollected", shown.Substring(shown.LastIndexOf("> look")));
    }
}
