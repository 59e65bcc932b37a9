/*
 * Three xUnit tests drive AdsManager.Instance through Play. Each test builds a game, runs it for a
 * few seconds with Run, then calls the ad methods through Do and checks the text that each step
 * logs. Play.Pref reads the stored AdsTime counter, and the last test starts the game with
 * RemoveAds set to 1.
 */
using Xunit;

public class AdsTests
{
    // The networks start (with Chartboost caching), banners hide and show, and each kind of show works.
    [Fact]
    public void NetworksStartAndShow()
    {
        Play game = new Play();
        string shown = game.Run("wait 1.1");
        foreach (string line in new[] { "AdMob started", "AdMob banner shown at Top", "Unity Ads started", "Heyzap started", "Chartboost interstitial cached at Default" })
            Assert.Contains("[ad] " + line, shown);
        Assert.DoesNotContain("[error]", game.Run("wait 3"));
        AdsManager ads = AdsManager.Instance;
        Assert.Contains("banner hidden at Top", game.Do(ads.HideBanner));
        Assert.Contains("banner shown at Top", game.Do(ads.ShowBanner));
        Assert.Contains("AdMob interstitial shown", game.Do(ads.ShowAdmobInterstitial));
        // The second call checks that an interstitial still shows after the first one has been
        // shown.
        Assert.Contains("AdMob interstitial shown", game.Do(ads.ShowAdmobInterstitial));
        Assert.Contains("AdMob rewarded video shown", game.Do(ads.ShowRewardedVideoAdmob));
        Assert.Contains("Unity Ads video shown (rewardedVideo)", game.Do(ads.UnityRewardedvideo));
        // ShowUnityAd logs nothing at all here, so the test compares with the empty string instead
        // of checking for a fragment.
        Assert.Equal("", game.Do(ads.ShowUnityAd));
        Assert.Contains("Heyzap video shown", game.Do(ads.ShowHeyzapVideo));
    }

    // The level-end rotation steps through AdsTime: each call moves on one step, whatever it shows.
    [Fact]
    public void LevelEndRotationStepsThroughAdsTime()
    {
        Play game = new Play();
        game.Run("wait 1.1");
        AdsManager ads = AdsManager.Instance;
        string[] expected = { "Unity Ads video shown", "AdMob interstitial shown", "Heyzap video shown" };
        string[] steps = { "1", "2", "0" };
        // AdsTime starts unset and reads 1, 2, then 0, so the rotation wraps after three calls,
        // and the networks shown follow Unity Ads, AdMob, then Heyzap.
        for (int i = 0; i < 3; i++)
        {
            Assert.Contains(expected[i], game.Do(ads.LevelFailedAndClearAdsWithOutChartBoost));
            Assert.Equal(steps[i], Play.Pref("AdsTime"));
        }
        // The Chartboost variant logs nothing, yet it still moves AdsTime from 0 to 1, so both
        // methods share the counter.
        Assert.Equal("", game.Do(ads.LevelCompleteAndFailedAdWithChartBoost));
        Assert.Equal("1", Play.Pref("AdsTime"));
    }

    // Nothing loads or shows once RemoveAds is set.
    [Fact]
    public void RemoveAdsStopsEveryLoadAndShow()
    {
        Play game = new Play(("LevelNo", 1), ("RemoveAds", 1));
        string shown = game.Run("wait 2.1", "wait 16");
        AdsManager ads = AdsManager.Instance;
        shown += game.Do(() =>
        {
            ads.ShowAdmobInterstitial();
            ads.ShowRewardedVideoAdmob();
            ads.ShowUnityAd();
            ads.ShowHeyzapVideo();
            ads.ShowBanner();
            ads.HideBanner();
            ads.PauseAndExitNoButtonFnWithoutChartboost();
            ads.LevelFailedAndClearAdsWithOutChartBoost();
        });
        Assert.DoesNotContain("shown", shown);
        Assert.DoesNotContain("cached", shown);
        Assert.DoesNotContain("[error]", shown);
        // AdsTime stays unset, so with ads removed the level-end call never steps the rotation.
        Assert.Null(Play.Pref("AdsTime"));
    }
}
