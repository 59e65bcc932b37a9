using Xunit;

public class StartTests
{
    // Job 1: after 2 s the main menu loads, and the ads manager starts once and is kept.
    [Fact]
    public void SplashLoadsTheMainMenuAndKeepsOneAdsManager()
    {
        Play game = new Play();
        string shown = game.Run("wait 1.9", "look", "wait 0.2", "look");
        Assert.DoesNotContain("[scene] MainMenu", shown.Substring(0, shown.IndexOf("> wait 0.2")));
        Assert.Contains("[scene] MainMenu", shown);
        Assert.Contains("objects: AdsManager, Canvas, LevelUnlock, MainMenuGui", shown);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(game.Run("click Play", "click City", "click Level1", "wait 2", "look"), "AdsManager"));
    }
}
