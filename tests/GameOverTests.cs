/*
 * Drives the gameOver scene end to end. Reach seeds PlayerPrefs with one finished run (score 1234,
 * high score 5000, novice top score 2500, run coins 210, total coins 3210), loads gameOver through
 * the engine loop and returns its gameOver script. The tests then click the scene's buttons with
 * Engine.Click. They check its texts with Host.Text and the engine's output lines with
 * Host.Logged, covering ads, analytics, the store, sharing and Play Games leaderboards. Tests that
 * call Reach twice check the ads-removed or TimeMode case in the second call.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class GameOverTests
{
    /// <summary>Ends a run the way GM does: the run's values in PlayerPrefs, then the gameOver scene.</summary>
    static gameOver Reach(string mode = "EndlessMode", int subMode = 0, bool adsRemoved = false)
    {
        Host.Start();
        Engine.Run(1);
        PlayerPrefs.SetString("GameMode", mode);
        PlayerPrefs.SetInt("SelectedSubMode", subMode);
        PlayerPrefs.SetInt("score", 1234);
        PlayerPrefs.SetInt("hScore", 5000);
        PlayerPrefs.SetInt("NoviceModeTopScore", 2500);
        PlayerPrefs.SetInt("CurrentGems", 210);
        PlayerPrefs.SetInt("gems", 3210);
        PlayerPrefs.SetFloat("TimeSpent", 1.5f);
        // The key's name comes from InAppStatus, and storing "True" under it is what makes the
        // ads-removed cases expect no interstitial or Chartboost lines.
        if (adsRemoved) PlayerPrefs.SetString(InAppStatus.playerPrefInstance.inAppPurchaseStatus, "True");
        Application.LoadLevel("gameOver");
        Host.RunUntil(() => Engine.ActiveSceneName == "gameOver");
        Engine.Step();
        return Host.Find<gameOver>("SCRIPT");
    }

    [Fact]
    public void ResultsShowWithAdsUnlessRemoved()
    {
        // A first launch, whose store start creates the banner.
        Host.SetStatic<InAppPurchaser>("m_StoreController", null);
        Reach();
        // The seeded values come back with thousands separators: gems 3210 as Coins - 3,210, score
        // 1234 as Score - 1,234 and hScore 5000 as High Score - 5,000.
        Assert.Equal(("Coins - 3,210", "Score - 1,234", "High Score - 5,000"), (Host.Text("Coins"), Host.Text("Score"), Host.Text("HighScore")));
        Assert.True(Host.Logged("Ads interstitial shown"));
        Assert.True(Host.Logged("Ads banner shown"));
        Assert.True(Host.Logged("Chartboost interstitial cached for Home Screen"));

        Reach("TimeMode", 2, adsRemoved: true);
        // In TimeMode with sub-mode 2, the high score line shows NoviceModeTopScore (2,500) rather
        // than hScore.
        Assert.Equal("High Score - 2,500", Host.Text("HighScore"));
        Assert.False(Host.Logged("Ads interstitial shown"));
        Assert.False(Host.Logged("Chartboost"));
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData("RaceAgain", "PlayAgainButtonClicked", "gamePlay")]
    [InlineData("MainMenu", "MainMenuButtonClicked", "mainMenu")]
    [InlineData("ChooseRider", "ChooseRiderButtonClicked", "playerSelect")]
    public void ButtonsLeaveForTheirScenes(string button, string analyticsEvent, string scene)
    {
        Reach();
        Engine.Click(button);
        Assert.True(Host.Logged("Analytics event " + analyticsEvent + " UserID="));
        Host.RunUntil(() => Engine.ActiveSceneName == scene);
    }

    [Fact]
    public void MoreGamesShowsAnAdOrTheDeveloperPage()
    {
        Reach();
        Engine.Step();
        Engine.Click("MoreGames");
        // There are two interstitial lines: one logged on reaching the scene, as the first test
        // expects, and one from this first click. The second click turns to Chartboost instead.
        Assert.Equal(2, Engine.Log.FindAll(l => l == "Ads interstitial shown").Count);
        Engine.Click("MoreGames");
        Assert.True(Host.Logged("Chartboost interstitial shown for Home Screen"));
        Assert.False(Host.Logged("OpenURL"));

        Reach(adsRemoved: true);
        Engine.Click("MoreGames");
        Assert.True(Host.Logged("OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio"));
        Assert.False(Host.Logged("Ads interstitial shown"));
    }

    [Fact]
    public void CoinsBoughtInTheStoreShowOnTheCoinText()
    {
        Reach();
        Engine.Click("Store");
        Engine.Step();
        Host.BuyPaid("Buy2000Coins");
        // The 3210 seeded coins plus the 2000 bought give 5,210.
        Assert.Equal("Coins - 5,210", Host.Text("Coins"));
        Input.Press(KeyCode.Escape);
        // Two steps are needed because a pressed key goes down on the next frame, and GetKeyUp
        // only sees it on the frame after that.
        Engine.Step();
        Engine.Step();
        Assert.Null(GameObject.Find("InAppPurchaseWindow"));
        // The store window closes on the back key and logs its close event as if its close button
        // had been pressed.
        Assert.True(Host.Logged("Analytics event StoreCloseButtonClicked"));
    }

    [Fact]
    public void ShareSendsTheScreenshotWithTheHighScore()
    {
        Reach();
        Engine.Click("Share");
        Assert.True(Host.Logged("Analytics event TapToShareButtonClicked UserID="));
        Assert.True(Host.Logged("Game_Score=1234 Current_Game_Coins=210 Total_Coins=3210 High_Score=5000"));
        string screenshot = Path.Combine(Application.persistentDataPath, "Screenshot.png");
        Assert.True(File.Exists(screenshot));
        Assert.True(Host.Logged("Share " + screenshot + " \"Bike Racing\": I scored 5000 in Bike Racing!"));
    }

    [Fact]
    public void LeaderboardOpensTheBoardOfTheModePlayed()
    {
        Reach();
        Engine.Click("Leaderboard");
        // In EndlessMode, the logged board id is followed by that board's id with the 5000 high
        // score; in TimeMode with sub-mode 2, the novice timer board opens instead.
        Assert.True(Host.Logged("PlayGames leaderboards YOUR_LEADERBOARD_ID: YOUR_LEADERBOARD_ID=5000"));

        Reach("TimeMode", 2);
        Engine.Click("Leaderboard");
        Assert.True(Host.Logged("PlayGames leaderboards " + LeaderboardResources.leaderboard_novice_timer_mode + ":"));
    }
}
