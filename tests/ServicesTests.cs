/*
 * Tests for the analytics, ad, achievement and leaderboard services, run against a host whose
 * service calls write lines to Engine.Log, which the tests count and compare. Several tests reset
 * a static one-time flag with Host.SetStatic so that a fresh Host.Start repeats work a real launch
 * does once, and some relaunch with the saved folder to check what persists. Platform, purchase
 * status, sign-in state and network reachability are changed between calls to pick which branch a
 * service takes.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;
using Build = Example.Build;

public class ServicesTests
{
    /// <summary>
    /// Counts log lines by prefix, so lines with extra trailing detail still count.
    /// </summary>
    static int Count(string text) => Engine.Log.Count(l => l.StartsWith(text));

    /// <summary>Has the next launch find the startup sign-in done already, so the player stays signed out.</summary>
    static void SkipStartupSignIn() => Host.SetStatic<AuthenticationForLeaderboard>("authenticatePlayer", true);

    [Fact]
    public void LaunchesKeepTheUserAndCountSessions()
    {
        // Clearing the one-time flag makes this launch assign the user, session ID and session
        // count again instead of skipping it.
        Host.SetStatic<FirebaseEventDecider>("oneTimeExecuteSessionIdAndSessionCount", false);
        string save = Host.Start();
        var first = FirebaseEventDecider.firebaseEventDeciderInstance;
        string user = first.userIdValue;
        Assert.True(Host.Logged("Its a first time"));
        Assert.Equal(1, first.sessionCountValue);
        Assert.Contains("Analytics user " + user, Engine.Log);
        // A second decider built in the same run reuses the values already assigned and must not
        // log the analytics user a second time.
        var later = Build.Object<FirebaseEventDecider>("Later");
        Assert.Equal((user, first.sessionIdValue, 1), (later.userIdValue, later.sessionIdValue, later.sessionCountValue));
        Assert.Single(Engine.Log, l => l.StartsWith("Analytics user "));

        // Saving prefs and clearing the flag again lets the relaunch read the stored user and
        // count as a returning launch would.
        PlayerPrefs.Save();
        Host.SetStatic<FirebaseEventDecider>("oneTimeExecuteSessionIdAndSessionCount", false);
        Host.Start(save);
        var second = FirebaseEventDecider.firebaseEventDeciderInstance;
        Assert.True(Host.Logged("Its not a first time"));
        // The same user is kept and the session count goes from 1 to 2; the new session ID is
        // stored under SessionID.
        Assert.Equal((user, 2), (second.userIdValue, second.sessionCountValue));
        Assert.Equal(second.sessionIdValue, PlayerPrefs.GetString("SessionID"));
        Assert.Contains("Analytics user " + user, Engine.Log);
    }

    [Fact]
    public void AnalyticsCollectionStartsOnceAndSampleEventsLog()
    {
        // Clearing the static flag lets this launch enable collection; the extra UIHandler built
        // afterwards must not log the enabling line again.
        Host.SetStatic<UIHandler>("isAnalyticsCollectionEnabled", false);
        Host.Start();
        Build.Object<UIHandler>("Another");
        Assert.Single(Engine.Log, l => l == "Analytics collection enabled");
        var ui = Host.Find<UIHandler>("LocalizationManager");
        ui.AnalyticsLogin(); ui.AnalyticsProgress(); ui.AnalyticsScore(); ui.AnalyticsGroupJoin(); ui.AnalyticsLevelUp();
        // The comparer is b.StartsWith(a), so each logged event only needs to begin with the
        // expected text.
        Assert.Equal(new[] { "Analytics event login", "Analytics event progress percent=0.4", "Analytics event post_score score=42",
            "Analytics event join_group group_id=spoon_welders", "Analytics event level_up level=5 character=mrspoon hit_accuracy=3.14" },
            Engine.Log.Where(l => l.StartsWith("Analytics event ")).ToArray(), (a, b) => b.StartsWith(a));
    }

    [Fact]
    public void OneAdManagerDrivesTheBanner()
    {
        string save = Host.Start();
        Engine.Run(1);
        var ads = NewAdmob.Admob;
        ads.BannerStart("banner-a");
        // A second ad manager added after the first one has started destroys itself on the next
        // step, and NewAdmob.Admob keeps pointing at the first.
        var copy = Build.Object<NewAdmob>("AdmobPlugins");
        Engine.Step();
        Assert.True(copy == null);
        Assert.Same(ads, NewAdmob.Admob);

        // Repositioning and resizing rebuild the banner, which is why each is logged as a destroy
        // followed by a new banner.
        ads.RepositionBanner(AdPosition.Bottom);
        ads.ResizeBanner(AdSize.Banner);
        ads.ChangeBannerId("banner-b");
        ads.HideBanner();
        ads.ShowBanner();
        Engine.Step();
        ads.DestroyAd();
        // The log is read from the first banner placed at the bottom, so lines from startup are
        // left out.
        string[] lines = Engine.Log.SkipWhile(l => !l.Contains("at Bottom")).ToArray();
        // The expected order shows the size going from 468x60 to 320x50 after ResizeBanner and the
        // new ID taking over after ChangeBannerId, with the load and destroy lines coming last.
        Assert.Equal(new[] { "Ads banner banner-a 468x60 at Bottom", "Ads banner destroyed",
            "Ads banner banner-a 320x50 at Bottom", "Ads banner destroyed", "Ads banner banner-b 320x50 at Bottom",
            "Ads banner hidden", "Ads banner shown", "Ads banner loaded", "#####Destroy Ad ", "####Destroy Ad calling", "Ads banner destroyed" }, lines);

        // Marking ads as not removed and relaunching with the same save shows where a fresh banner
        // starts, at the top, before it is moved to the bottom.
        PlayerPrefs.SetString("InAppPurchaseStatus", "False");
        PlayerPrefs.Save();
        Host.Start(save);
        Engine.Step();
        NewAdmob.Admob.BannerStart("banner-c");
        NewAdmob.Admob.RepositionBanner(AdPosition.Bottom);
        Engine.Step();
        Assert.Equal(new[] { "Ads banner banner-c 468x60 at Top", "Ads banner destroyed", "Ads banner banner-c 468x60 at Bottom", "Ads banner loaded" },
            Engine.Log.SkipWhile(l => !l.Contains("banner-c")).Where(l => l.StartsWith("Ads banner")));
    }

    [Fact]
    public void InterstitialsFollowTheSceneAndPurchaseRules()
    {
        Host.Start();
        Engine.Run(1);
        var menu = Host.Find<mainMenu>("SCRIPT");
        int Shown() => Count("Ads interstitial shown");
        // Sets the purchase status that the ad calls read, "True" when ads are bought off.
        void Purchased(bool paid) => PlayerPrefs.SetString(InAppStatus.playerPrefInstance.inAppPurchaseStatus, paid ? "True" : "False");
        Purchased(true);
        NewAdmob.Admob.ShowInterstitial();
        // With ads bought off, the normal interstitial stays hidden, but the free coins offer
        // still shows one and pays 20 coins.
        Assert.Equal(0, Shown());
        menu.GetFreeCoins();
        Assert.Equal((1, 20, false), (Shown(), PlayerPrefs.GetInt("gems"), menu.isFullBannerShowedForCoins));

        Purchased(false);
        // With ads on, ShowInterstitial does not show anything at once; the count rises only after
        // the next step, and the 20 coins from the free offer are not paid again.
        NewAdmob.Admob.ShowInterstitial();
        Assert.Equal(1, Shown());
        Engine.Step();
        Assert.Equal((2, 20), (Shown(), PlayerPrefs.GetInt("gems")));
        Engine.Step();
        // The exit interstitial ends by asking the application to quit.
        NewAdmob.Admob.ShowExitInterstitial();
        Assert.True(Engine.QuitRequested);

        // Setting the endless mode, marking the local achievement popup as already shown and
        // loading gamePlay puts the ad calls in the race scene.
        PlayerPrefs.SetString("GameMode", "EndlessMode");
        PlayerPrefs.SetInt("LocalAchievement_IsOneTimeShowed", 1);
        Application.LoadLevel("gamePlay");
        Host.RunUntil(() => oneTwoThree.isGo);
        NewAdmob.Admob.InterstitialStart("ca-app-pub-0000000000000000/0000000000");
        Engine.Step();
        Player.instance.overlayForChartboostIniOS.SetActive(true);
        Purchased(true);
        // In the race scene with ads bought off, ShowInterstitial is expected to log the
        // VideoWatchedSuccessfully event and hide the player's overlay.
        NewAdmob.Admob.ShowInterstitial();
        Assert.True(Host.Logged("Analytics event VideoWatchedSuccessfully"));
        Assert.False(Player.instance.overlayForChartboostIniOS.activeSelf);
    }

    [Fact]
    public void OffTheMobilePlatformsAdCallsOnlyPrint()
    {
        Host.Start();
        Engine.Run(1);
        // Switching to the editor platform after startup makes each later ad call print its name
        // instead of logging an ad action.
        Application.platform = RuntimePlatform.WindowsEditor;
        int adLines = Count("Ads ");
        var ads = NewAdmob.Admob;
        ads.BannerStart("b"); ads.RepositionBanner(AdPosition.Top); ads.ResizeBanner(AdSize.Banner); ads.HideBanner();
        ads.ShowBanner(); ads.ChangeBannerId("c"); ads.InterstitialStart("i"); ads.ShowInterstitial(); ads.ShowExitInterstitial();
        Engine.Step();
        // No new line starting with "Ads " appears, and the exit call does not ask to quit.
        Assert.Equal(adLines, Count("Ads "));
        foreach (string call in new[] { "Banner Start", "RepositionBanner", "ResizeBanner", "HideBanner", "ShowBanner",
            "ChangeBannerId", "Interstitial Start", "Show Interstitial", "Exit Ads" })
            Assert.True(Host.Logged(call + " Called"), call);
        Assert.False(Engine.QuitRequested);
    }

    [Fact]
    public void AchievementsAreReportedOnlyWhenSignedIn()
    {
        // The player stays signed out for this launch, so the calls before LogIn must log no
        // PlayGames achievement.
        SkipStartupSignIn();
        Run.Start();
        var android = AchievementsHolder.instance;
        var ios = AchievementsHolder_iOS.instance;
        android.UnlockNormalAchievement(AchievementsHolder._Reach120kmph_id);
        android.UnlockIncrementalAchievements(AchievementsHolder._UseNitro10Times_id, 1);
        ios.UnlockNormalAchievement(AchievementsHolder_iOS._Reach120kmph_id);
        ios.UnlockIncrementalAchievementsForCoinCollection_WithReportProgress(AchievementsHolder_iOS._collect5000coins_id);
        Assert.False(Host.Logged("PlayGames achievement"));

        GameLeaderboard.instance.LogIn();
        var gm = GM.instance;
        // With 50 close calls recorded, unlocking the close-call achievement resets the count to 0
        // and sets its flag; the overtake achievement does the same with 13 cars.
        gm.totalCloseCalls = 50;
        android.UnlockNormalAchievement(AchievementsHolder._Make50CloseCallsInSingleRun_id);
        Assert.Equal(0, gm.totalCloseCalls);
        Assert.True(android._Make50CloseCallsInSingleRun);
        gm.totalCarsCrossedInSingleRun = 13;
        ios.UnlockNormalAchievement(AchievementsHolder_iOS._Overtake13CarsInSingleRun_id);
        Assert.Equal(0, gm.totalCarsCrossedInSingleRun);
        Assert.True(ios._Overtake13CarsInSingleRun);

        android.UnlockIncrementalAchievements(AchievementsHolder._UseNitro10Times_id, 2);
        ios.UnlockIncrementalAchievementsForCoinCollection(AchievementsHolder_iOS._collect5000coins_id, 30);
        android.UnlockIncrementalAchievementsForCoinCollection_WithReportProgress(AchievementsHolder._collect5000coins_id);
        // Incremental calls log the ID with the step amount, +2 for nitro and +30 for coins.
        Assert.True(Host.Logged("PlayGames achievement " + AchievementsHolder._UseNitro10Times_id + " +2"));
        Assert.True(Host.Logged("PlayGames achievement " + AchievementsHolder_iOS._collect5000coins_id + " +30"));
        Assert.True(Host.Logged("UnlockIncrementalAchievementsForCoinCollection_WithReportProgress"));
        Assert.True(android._collect5000coins);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FullyUpgradingABikeIncrementsItsAchievementOnceAndSavesTheMark()
    {
        // Bike 3 is saved with power and handling at 3 and nitro at 2, one upgrade short of fully
        // upgraded, so opening the scene must not yet report the bike-upgrade achievement.
        string save = Host.Start();
        GameLeaderboard.instance.LogIn();
        PlayerPrefs.SetInt("playerNum", 3);
        PlayerPrefs.SetString("Bike3Bought", "True");
        PlayerPrefs.SetInt("gems", 10000);
        PlayerPrefs.SetInt("Bike3PowerUpgradedCount", 3);
        PlayerPrefs.SetInt("Bike3HandlingUpgradedCount", 3);
        PlayerPrefs.SetInt("Bike3NitroUpgradedCount", 2);
        Application.LoadLevel("playerSelect");
        Host.RunUntil(() => Engine.ActiveSceneName == "playerSelect");
        Engine.Step();
        Assert.False(Host.Logged("IncrementalAchievement_BikeUpgrade"));
        // The nitro upgrade completes the bike; the achievement is incremented once and the mark
        // is saved in the record and in BikeDetails.json.
        Engine.Click("UpgradeNitro");
        Assert.Equal(1, Count("IncrementalAchievement_BikeUpgrade"));
        Assert.True(BikeDetailsManager.instance.loadedData.bikes[2].isAchievementUpdatedForTheBike);
        Assert.Contains("\"isAchievementUpdatedForTheBike\":true", System.IO.File.ReadAllText(System.IO.Path.Combine(save, "BikeDetails.json")));
    }

    [Fact]
    public void LeaderboardsTakeScoresOnceSignedIn()
    {
        SkipStartupSignIn();
        Host.Start();
        var boards = GameLeaderboard.instance;
        // Both scores are submitted while signed out and must not appear as PlayGames scores yet.
        PlayerPrefs.SetInt("hScore", 900);
        PlayerPrefs.SetInt("Novice_Score", 40);
        boards.OnAddScoreLeaderBorad(900);
        boards.AddTimerModeScore(40, boards.NoviceBoard_Android);
        // With the network unreachable, LogIn fails and still posts nothing.
        Application.internetReachability = NetworkReachability.NotReachable;
        boards.LogIn();
        Assert.True(Host.Logged("Login failed"));
        Assert.False(Host.Logged("PlayGames score"));

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Once the network is reachable, showing the leaderboards posts the stored high score and
        // the Novice score and lists the board with its value.
        boards.ShowLeaderBoard();
        Assert.True(Host.Logged("PlayGames score 900 to YOUR_LEADERBOARD_ID"));
        Assert.True(Host.Logged("PlayGames score 40 to " + boards.NoviceBoard_Android));
        Assert.True(Host.Logged("PlayGames leaderboards: YOUR_LEADERBOARD_ID=900 "));
        // The leaderboard button analytics event is expected twice by this point.
        Assert.Equal(2, Count("Analytics event LeaderboardButtonClicked"));

        // A second LogIn with nobody's achievements returned logs that case instead of failing.
        boards.LogIn();
        Assert.True(Host.Logged("No achievements returned"));
    }

    [Fact]
    public void TestLogsTheCurveKeys()
    {
        Host.Start();
        // Startup is expected to log the curve keys array, printed as its type name.
        Assert.True(Host.Logged("UnityEngine.Keyframe[]"));
    }
}
