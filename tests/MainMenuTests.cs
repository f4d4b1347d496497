/*
 * Drives the main menu through the Host helpers and single engine frames, with one fact per
 * feature: first-run keys, the back key, the store and billing, the daily bonus, daily tasks,
 * sound, sign-in, music across scenes, traffic, and the credits and secret code box. Each test
 * starts on a fresh save folder from Host.Start, or reopens an earlier folder by passing its path
 * to Menu, so keys saved there are read again at that start. The helpers act and then step frames,
 * so the game's scripts react before the test reads PlayerPrefs, log lines or object state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests
{
    /// <summary>A fresh game (or the given save) in the main menu after its first frame.</summary>
    static string Menu(string save = null)
    {
        // Host.Start returns as soon as the mainMenu scene is active; this extra step runs that
        // scene's first frame, so windows and keys set on start are in place before a test looks.
        save = Host.Start(save);
        Engine.Step();
        return save;
    }

    static void Click(string button)
    {
        // Engine.Click returns false when no active button has that name, so a missing or hidden
        // button fails here with its name rather than at a later assertion.
        Assert.True(Engine.Click(button), "no active button " + button);
        Engine.Step();
    }

    static void Press(KeyCode key)
    {
        // Two frames run after the key press before callers check its effect, such as a window
        // closed by Escape.
        Input.Press(key);
        Engine.Step();
        Engine.Step();
    }

    static void Gui(int n)
    {
        // Clicks an immediate-mode GUI control by its number and runs one frame, so the GUI code
        // can react to the click.
        GUI.Click(n);
        Engine.Step();
    }

    /// <summary>Any object of the scene by name, active or not.</summary>
    static GameObject Obj(string name) => Engine.LiveObjects().First(g => g.name == name);

    /// <summary>
    /// The label lags the gems key: after a buy, the gems key changes at once, but the label shows
    /// the new total only after about a second.
    /// </summary>
    static string Coins => Obj("TotalCoins").GetComponent<Text>().text;

    /// <summary>
    /// Today's midnight shifted by the given number of days, in the default string form used for
    /// the date keys. For example, Day(-1) and Day(0) mark a window from yesterday to today.
    /// </summary>
    static string Day(int days) => DateTime.Today.AddDays(days).ToString();

    [Fact]
    public void FirstRunSavesTheKeysAndTheTitleImageOnce()
    {
        string save = Menu();
        // A default of -1 tells a missing key apart from a stored 0, so this checks that the first
        // run writes the key.
        Assert.Equal(0, PlayerPrefs.GetInt("coins", -1));
        Assert.Equal("lock", PlayerPrefs.GetString("bike3"));
        Assert.Equal(0, PlayerPrefs.GetInt("Use100Powerups", -1));
        Assert.True(File.Exists(Path.Combine(save, "Screenshot.png")));

        // Deleting the image and restarting on the same save shows it is written only on the first
        // run, not whenever the file is missing.
        File.Delete(Path.Combine(save, "Screenshot.png"));
        Menu(save);
        Assert.False(File.Exists(Path.Combine(save, "Screenshot.png")));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PlayLogsAndOpensPlayerSelect()
    {
        Menu();
        Click("Play");
        Assert.True(Host.Logged("Analytics event PlayGameButtonClicked"));
        Assert.True(Host.Logged("Sound buttonSound"));
        Host.RunUntil(() => Engine.ActiveSceneName == "playerSelect");
    }

    [Fact]
    public void BackKeyClosesWindowsThenShowsAnAdThenQuits()
    {
        Menu();
        // On a fresh save the daily bonus window opens by itself, so the first Escape closes it;
        // each window opened after that closes the same way.
        Assert.True(Obj("DailyBonusWindow").activeSelf);
        Press(KeyCode.Escape);
        Assert.False(Obj("DailyBonusWindow").activeSelf);
        Click("Store");
        Press(KeyCode.Escape);
        Assert.False(Obj("InAppPurchaseWindow").activeSelf);
        Click("DailyTasks");
        Press(KeyCode.Escape);
        Assert.False(Obj("DailyTasksWindow").activeSelf);

        // With no window left open, the first Escape shows an interstitial and keeps running; only
        // the second Escape quits.
        Press(KeyCode.Escape);
        Assert.True(Host.Logged("Ads interstitial shown"));
        Assert.False(Engine.QuitRequested);
        Press(KeyCode.Escape);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void WithAdsRemovedBackQuitsAtOnceAndExitQuits()
    {
        Menu();
        // The status is set after the menu starts, so it is read when Escape is handled. The bonus
        // window is closed first so that Escape reaches the quit path and quits at once, with no
        // ad.
        PlayerPrefs.SetString("InAppPurchaseStatus", "True");
        Click("CloseDailyBonus");
        Press(KeyCode.Escape);
        Assert.True(Engine.QuitRequested);
        Assert.False(Host.Logged("Ads interstitial shown"));

        // A second start on a new save folder, so the removed-ads status from above is gone.
        Menu();
        Click("Exit");
        Assert.True(Host.Logged("Analytics event QuitButtonClicked"));
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void MoreGamesAndRateUsOpenTheUrlOrAnAd()
    {
        Menu();
        Click("RateUs");
        Assert.True(Host.Logged("OpenURL https://play.google.com/store/apps/details?id=com.example.runner"));
        Assert.False(Host.Logged("OpenURL https://example.com/more-games"));
        Click("MoreGames");
        Assert.True(Host.Logged("OpenURL https://example.com/more-games"));
        // With an empty URL, More Games falls back to an interstitial instead of opening a page.
        Host.Find<mainMenu>("SCRIPT").moreGamesURL = "";
        Click("MoreGames");
        Assert.True(Host.Logged("Ads interstitial shown"));

        Menu();
        // On a fresh save with ads removed, the same empty-URL fallback shows no ad.
        Host.Find<mainMenu>("SCRIPT").moreGamesURL = "";
        PlayerPrefs.SetString("InAppPurchaseStatus", "True");
        Click("MoreGames");
        Assert.False(Host.Logged("Ads interstitial shown"));
    }

    [Fact]
    public void StoreTabsAndPowerUpPurchase()
    {
        Menu();
        // The store label reads gems, not coins, so setting 600 gems before opening the store
        // shows "600".
        PlayerPrefs.SetInt("gems", 600);
        Click("Store");
        Assert.Equal("600", Coins);
        Click("PowerupsTab");
        Assert.True(Obj("PowerupsWindow").activeSelf);
        Assert.False(Obj("GetCoinsWindow").activeSelf);
        Click("RemoveAdsTab");
        Assert.True(Obj("RemoveAdsWindow").activeSelf);
        Assert.False(Obj("PowerupsWindow").activeSelf);
        Click("PowerupsTab");

        // A nitro costs 500 gems here: 600 less 500 leaves 100, and the count, its label and the
        // counter animation update on the same click.
        Click("BuyNitro");
        Assert.Equal(1, PlayerPrefs.GetInt("LocalStoreNitroCount"));
        Assert.Equal(100, PlayerPrefs.GetInt("gems"));
        Assert.Equal("1", Obj("NitroCount").GetComponent<Text>().text);
        Assert.Equal("Count_AnimationInLocalstore", Obj("Nitro").GetComponent<Animator>().State);
        Engine.Run(1.1f);
        Assert.Equal("100", Coins);

        // With 100 gems left and a price of 500, the buy is refused with a popup and the count
        // stays at 1.
        Click("BuyNitro");
        Assert.Equal("Not Enough Coins", MNPopup.Shown.Title);
        Assert.Equal(1, PlayerPrefs.GetInt("LocalStoreNitroCount"));

        Click("CloseStore");
        Assert.True(Host.Logged("Analytics event StoreCloseButtonClicked"));
        Assert.False(Obj("InAppPurchaseWindow").activeSelf);
    }

    [Fact]
    public void BillingAnswersUnpaidAndRestoreFollowsTheSavedStatus()
    {
        Menu();
        Click("Store");
        // When offline, the coin purchase stops at a popup before billing is asked. Pick dismisses
        // it so the next click reaches the store.
        Application.internetReachability = NetworkReachability.NotReachable;
        Click("Buy2000Coins");
        Assert.Equal("No Internet Connection", MNPopup.Shown.Title);
        MNPopup.Pick("Ok");

        // Once online, billing answers both purchases unpaid, as two log lines, so neither gems
        // nor the removed-ads status are granted.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Click("Buy2000Coins");
        Click("RemoveAdsTab");
        Click("RemoveAds");
        Assert.Equal(2, Engine.Log.Count(l => l.StartsWith("Billing purchase ") && l.EndsWith(" unpaid")));
        Assert.Equal(0, PlayerPrefs.GetInt("gems"));
        Assert.False(PlayerPrefs.HasKey("InAppPurchaseStatus"));
        // Restore reports from the saved status alone: no key gives "Nothing to Restore", and
        // "True" gives "Purchase Restored".
        Click("Restore");
        Assert.Equal("Nothing to Restore", MNPopup.Shown.Title);

        PlayerPrefs.SetString("InAppPurchaseStatus", "True");
        Click("Restore");
        Assert.Equal("Purchase Restored", MNPopup.Shown.Title);
        Click("RemoveAds");
        Assert.Equal("Purchase Successful", MNPopup.Shown.Title);
    }

    [Fact]
    public void PaidRemoveAdsSavesTheStatusAndDestroysTheBanner()
    {
        // Clearing the stored controller makes this start set up billing as a new process would.
        // Half a second runs before BuyPaid, which reads that controller.
        Host.SetStatic<InAppPurchaser>("m_StoreController", null);
        Menu();
        Engine.Run(0.5f);
        Click("Store");
        Click("RemoveAdsTab");
        Host.BuyPaid("RemoveAds");
        Assert.Equal("True", PlayerPrefs.GetString("InAppPurchaseStatus"));
        Assert.True(Host.Logged("Ads banner destroyed"));
    }

    [Fact]
    public void DailyBonusOpensByItselfOnceADay()
    {
        string save = Menu();
        Assert.True(Obj("DailyBonusWindow").activeSelf);
        // A restart on the same save on the same day leaves the bonus window closed.
        Menu(save);
        Assert.False(Obj("DailyBonusWindow").activeSelf);

        // A stamp two days old makes the window open again; Save writes it so the next start reads
        // it.
        PlayerPrefs.SetString("DailyOncePopUp", DateTime.Now.AddDays(-2).ToString());
        PlayerPrefs.Save();
        Menu(save);
        Assert.True(Obj("DailyBonusWindow").activeSelf);
    }

    [Fact]
    public void DailyBonusGivesEachDaysCoinsAndStartsAgainAfterAMissedDay()
    {
        Menu();
        int total = 0;
        // The five rewards add up to 50+75+100+125+200 = 550 gems.
        foreach (var (day, coins) in new[] { (1, 50), (2, 75), (3, 100), (4, 125), (5, 200) })
        {
            if (day > 1)
            {
                // To move to the next day, the saved window is set to yesterday through today, and
                // regaining focus makes the game check the dates again.
                PlayerPrefs.SetString("DateInitialized_Start", Day(-1));
                PlayerPrefs.SetString("DateInitialized_End", Day(0));
                Engine.Focus(true);
            }
            Assert.True(Obj("Day" + day).GetComponent<Button>().interactable);
            Click("Day" + day);
            total += coins;
            Assert.Equal(total, PlayerPrefs.GetInt("gems"));
            // After each claim the countdown shows and that day's button is disabled.
            Assert.True(Obj("CountDownTimer").activeSelf);
            Assert.False(Obj("Day" + day).GetComponent<Button>().interactable);
        }
        // After a second the label catches up to the 550 total, and the countdown shows as
        // hh:mm:ss.
        Engine.Run(1.1f);
        Assert.Equal("550", Coins);
        Assert.Matches(@"^\d\d:\d\d:\d\d$", Obj("Timer").GetComponent<Text>().text);
        Assert.True(Obj("Day4").transform.Find("BonusDispensed").gameObject.activeSelf);

        // A window that ended two days ago counts as a missed day: on the next focus check the
        // bonus goes back to Day1, clears the badge and sets DayCount to 1.
        PlayerPrefs.SetString("DateInitialized_Start", Day(-3));
        PlayerPrefs.SetString("DateInitialized_End", Day(-2));
        Engine.Focus(true);
        Assert.True(Obj("Day1").GetComponent<Button>().interactable);
        Assert.False(Obj("Day1").transform.Find("BonusDispensed").gameObject.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("DayCount"));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void FreeCoinsAfterAnAdOrNoVideosPopup()
    {
        Menu();
        Click("FreeCoins");
        Assert.Equal("No Videos", MNPopup.Shown.Title);
        Click("FreeCoins");
        Assert.True(Host.Logged("Ads interstitial shown"));
        Assert.Equal(20, PlayerPrefs.GetInt("gems"));
        Assert.Equal("Coins Added", MNPopup.Shown.Title);
    }

    [Fact]
    public void DailyTasksAreFiveOfThirteenKeptForTheDay()
    {
        string save = Menu();
        Click("DailyTasks");
        var rows = Obj("Tasks").transform;
        // Reads the label of each of the five task rows; they must all differ and all come from
        // Example.MainMenu.Tasks.
        var labels = Enumerable.Range(0, 5).Select(i => rows.GetChild(i).GetChild(1).GetComponent<Text>().text).ToList();
        Assert.Equal(5, labels.Distinct().Count());
        Assert.All(labels, l => Assert.Contains(l, Example.MainMenu.Tasks));
        Click("CloseDailyTasks");
        Assert.False(Obj("DailyTasksWindow").activeSelf);

        // LocalAchievement_Data1 holds the index of the first shown task, and its status key uses
        // that index plus one. For example, data 4 marks LocalAchievement5_status.
        int first = PlayerPrefs.GetInt("LocalAchievement_Data1");
        PlayerPrefs.SetInt("LocalAchievement" + (first + 1) + "_status", 1);
        PlayerPrefs.Save();
        // Reopening on the same day keeps the same five tasks in order; the first row shows its
        // done tick and is named by its index.
        Menu(save);
        rows = Obj("Tasks").transform;
        Assert.Equal(labels, Enumerable.Range(0, 5).Select(i => rows.GetChild(i).GetChild(1).GetComponent<Text>().text));
        Assert.True(rows.GetChild(0).GetChild(0).gameObject.activeSelf);
        Assert.Equal(first.ToString(), rows.GetChild(0).name);

        // A start stamp from yesterday makes the next start roll the tasks over: the stamp becomes
        // today and the marked status is cleared.
        PlayerPrefs.SetString("DateInitialized_Start_LocalAchievements", Day(-1));
        PlayerPrefs.Save();
        Menu(save);
        Assert.Equal(Day(0), PlayerPrefs.GetString("DateInitialized_Start_LocalAchievements"));
        Assert.Equal(0, PlayerPrefs.GetInt("LocalAchievement" + (first + 1) + "_status"));
    }

    [Fact]
    public void AllFiveTasksDoneGiveTheRewardOnce()
    {
        string save = Menu();
        for (int i = 1; i <= 5; i++)
            PlayerPrefs.SetInt("LocalAchievement" + (PlayerPrefs.GetInt("LocalAchievement_Data" + i) + 1) + "_status", 1);
        PlayerPrefs.Save();
        // At this start, with all five done, the game grants 500 gems, opens the tasks window and
        // shows a popup starting with "Congrats".
        Menu(save);
        Assert.True(Obj("DailyTasksWindow").activeSelf);
        Assert.Equal(500, PlayerPrefs.GetInt("gems"));
        Assert.StartsWith("Congrats", MNPopup.Shown.Title);

        // Another restart on the same save grants nothing more; gems stay at 500.
        Menu(save);
        Assert.Equal(500, PlayerPrefs.GetInt("gems"));
    }

    [Fact]
    public void SoundButtonFlipsTheSettingSpriteAndPause()
    {
        Menu();
        var image = Obj("Sound").GetComponent<Image>();
        Assert.Equal("soundOn", image.sprite.name);
        // Each click flips audioLis between 0 and 1, swaps the sprite and sets AudioListener.pause
        // to match.
        Click("Sound");
        Assert.Equal(0, PlayerPrefs.GetInt("audioLis"));
        Assert.Equal("soundOff", image.sprite.name);
        Assert.True(AudioListener.pause);
        Assert.True(Host.Logged("Analytics event SoundOnButtonClicked"));
        Click("Sound");
        Assert.Equal(1, PlayerPrefs.GetInt("audioLis"));
        Assert.Equal("soundOn", image.sprite.name);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void LeaderboardsAndAchievementsSignInWhenNeeded()
    {
        // With the flag cleared as in a new process, the menu start logs exactly one sign-in, and
        // Leaderboard posts hScore before showing the boards.
        Host.SetStatic<AuthenticationForLeaderboard>("authenticatePlayer", false);
        Menu();
        Assert.Single(Engine.Log, l => l.StartsWith("PlayGames sign-in"));
        PlayerPrefs.SetInt("hScore", 120);
        Click("Leaderboard");
        Assert.True(Host.Logged("PlayGames score 120 to YOUR_LEADERBOARD_ID"));
        Assert.True(Host.Logged("PlayGames leaderboards:"));

        // At this start no sign-in is logged; Achievements signs in when pressed and then shows
        // the list.
        Menu();
        Assert.DoesNotContain(Engine.Log, l => l.StartsWith("PlayGames sign-in"));
        Click("Achievements");
        Assert.True(Host.Logged("PlayGames sign-in succeeded"));
        Assert.True(Host.Logged("PlayGames achievements:"));

        Menu();
        // When offline, Leaderboard stops at a popup and opens no boards.
        Application.internetReachability = NetworkReachability.NotReachable;
        Click("Leaderboard");
        Assert.Equal("No Internet Connection", MNPopup.Shown.Title);
        Assert.False(Host.Logged("PlayGames leaderboards"));
    }

    [Fact]
    public void OneMusicPlayerPlaysTheMenuClipAcrossScenes()
    {
        Menu();
        // The music object outlives scene loads: after the credits and a return, the same single
        // instance keeps playing.
        var music = MySingleton.Instance;
        Assert.Equal("menuMusic", music.GetComponent<AudioSource>().clip.name);
        Application.LoadLevel("credits");
        Engine.Step();
        Gui(1);
        Host.RunUntil(() => Engine.ActiveSceneName == "mainMenu");
        Engine.Step();
        Assert.Same(music, MySingleton.Instance);
        Assert.Single(Engine.LiveObjects(), g => g.GetComponent<MySingleton>() != null);
        Assert.True(music.GetComponent<AudioSource>().isPlaying);

        // GameMode is set before the gameplay scene loads. In each scene the same player switches
        // to that scene's clip and keeps playing.
        PlayerPrefs.SetString("GameMode", "EndlessMode");
        foreach (var (scene, clip) in new[] { ("playerSelect", "bikeSelectMusic"), ("gamePlay", "raceMusic"), ("gameOver", "menuMusic") })
        {
            Application.LoadLevel(scene);
            Host.RunUntil(() => Engine.ActiveSceneName == scene);
            Engine.Step();
            Assert.Same(music, MySingleton.Instance);
            Assert.Single(Engine.LiveObjects(), g => g.GetComponent<MySingleton>() != null);
            Assert.Equal(clip, music.GetComponent<AudioSource>().clip.name);
            Assert.True(music.GetComponent<AudioSource>().isPlaying);
        }
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TrafficDrivesThroughAndIsRemovedPastDestroyPos()
    {
        Menu();
        // Waits for the first car to spawn, then records its last z position until it is
        // destroyed.
        Host.RunUntil(() => Obj("Traffic").transform.childCount > 0);
        var car = Obj("Traffic").transform.GetChild(0).gameObject;
        float z = 0f;
        Host.RunUntil(() => { if (car != null) z = car.transform.position.z; return car == null; });
        // The car is removed between -10 and -9.5 on z, and traffic keeps spawning after it.
        Assert.InRange(z, -10f, -9.5f);
        Assert.True(Obj("Traffic").transform.childCount > 0);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void CreditsBackAndSecretBoxCodes()
    {
        Menu();
        Application.LoadLevel("credits");
        Engine.Step();
        Gui(1);
        Host.RunUntil(() => Engine.ActiveSceneName == "mainMenu");

        // Six clicks on control 1 open the code box, then one frame lets it draw.
        void Open() { for (int i = 0; i < 6; i++) Gui(1); Engine.Step(); }
        Open();
        Assert.Contains("window \"Put Code Here\"", GUI.LastPass);
        // A wrong code leaves the box open and shows a message asking for a valid code.
        GUI.Type("wrong");
        Gui(2);
        Engine.Step();
        Assert.Contains("label \"Please Provide A Legel Code\"", GUI.LastPass);
        // One code sets coins to 50000; the other code below deletes the coins key.
        GUI.Type("OPEN_CODE_PLACEHOLDER");
        Gui(2);
        Assert.Equal(50000, PlayerPrefs.GetInt("coins"));

        Open();
        GUI.Type("RESET_CODE_PLACEHOLDER");
        Gui(2);
        Assert.False(PlayerPrefs.HasKey("coins"));

        Open();
        // Clicking control 1 while the box is open closes it.
        Gui(1);
        Engine.Step();
        Assert.DoesNotContain("window \"Put Code Here\"", GUI.LastPass);
    }
}
