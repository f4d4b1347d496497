/*
 * Tests for the bike selection scene, each run from a fresh launch through Open, which starts the
 * host, applies the saved values a test needs and runs the scene's Start before anything is
 * checked. The tests then drive the scene through Engine clicks, Escape presses and popup picks,
 * and read back what it shows and what it saves: bike position, upgrade levels and prices, coins,
 * banner logging, sub-mode sprites and the scene that follows. One test launches twice on the same
 * save folder to check that upgrades written to BikeDetails.json and PlayerPrefs survive a
 * restart.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PlayerSelectTests
{
    /// <summary>Starts the game, sets the saved values, then opens playerSelect and runs its Start.</summary>
    static playerSelect Open(Action prefs = null, string save = null)
    {
        // A first launch: the store starts again and requests the banner.
        Host.SetStatic<InAppPurchaser>("m_StoreController", null);
        // Start runs before the prefs callback, so values set there replace whatever startup
        // wrote, and they are in place before playerSelect loads and reads them.
        Host.Start(save);
        Engine.Step();
        prefs?.Invoke();
        Application.LoadLevel("playerSelect");
        // Loading is not immediate; the extra step after the scene switch lets the scene's Start
        // run, so playerSelect.instance is set and populated when it is returned.
        Host.RunUntil(() => Engine.ActiveSceneName == "playerSelect");
        Engine.Step();
        return playerSelect.instance;
    }

    /// <summary>
    /// Bikes are numbered from 1 in prefs keys and popups but stored from index 0, so bike 3 is
    /// bikes[2].
    /// </summary>
    static Bike Record(int bike) => BikeDetailsManager.instance.loadedData.bikes[bike - 1];

    [Fact]
    public void OpeningShowsTheSavedBikeCoinsBannerAndSubModes()
    {
        // Bike 2 is chosen, 1234 coins are saved and the endless sub-mode 4 is remembered; each
        // assertion below checks how one of these shows on opening.
        var select = Open(() =>
        {
            PlayerPrefs.SetInt("playerNum", 2);
            PlayerPrefs.SetInt("gems", 1234);
            PlayerPrefs.SetInt("SelectedSubMode_EndlessMode", 4);
        });
        // With bike 2 chosen the row of bikes is expected at x = -30 as soon as Start has run,
        // without any slide.
        Assert.Equal(-30f, select.playersParent.transform.position.x);
        Assert.Equal("750", Host.Text("PowerCoins"));
        Assert.Equal("0/3", Host.Text("NitroLevel"));
        // The two power bar images are expected at fill 1 and 0.5 for bike 2 at upgrade level 0.
        Assert.Equal(1f, select.refForBikeUpgradeScript.powerFiller.transform.GetChild(0).GetComponent<Image>().fillAmount);
        Assert.Equal(0.5f, select.refForBikeUpgradeScript.powerFiller.transform.GetChild(1).GetComponent<Image>().fillAmount);
        // Coins are shown with a thousands separator, so 1234 becomes "1,234".
        Assert.Equal("1,234", Host.Text("TotalCoins"));
        Assert.True(Host.Logged("Ads banner shown"));
        // The saved endless sub-mode 4 sits at index 3 of the sub-mode images, while time mode,
        // with nothing saved, falls back to its first sub-mode.
        Assert.Equal("endlessSubMode4Clicked", select.subModes_EndlessMode[3].sprite.name);
        Assert.Equal("timeSubMode1Clicked", select.subModes[0].sprite.name);
        // Bike 3 has not been bought, and its stand is expected in the RoyalBikeStand animator
        // state.
        Assert.Equal("RoyalBikeStand", GameObject.Find("Player3").transform.GetChild(0).GetComponent<Animator>().State);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void NoBannerOnceAdsAreRemoved()
    {
        // With the purchase status key set to "True", opening the scene must not log a shown
        // banner.
        Open(() => PlayerPrefs.SetString(InAppStatus.playerPrefInstance.inAppPurchaseStatus, "True"));
        Assert.False(Host.Logged("Ads banner shown"));
    }

    [Fact]
    public void BrowseIsClampedAndLockedBikesShowTheirPrice()
    {
        var select = Open();
        // Previous on bike 1 does nothing, so the selection stays at 1 and cannot go below the
        // first bike.
        Engine.Click("Previous");
        Assert.Equal(1, select.SelectedBike);
        Engine.Click("Next");
        Engine.Click("Next");
        // Bike 3 is locked, so its price of 4000 shows and the upgrade buttons are hidden.
        Assert.Equal("4000", Host.Text("Price"));
        Assert.False(select.UpgradeButtons.activeSelf);
        // From bike 3, three Next clicks would reach 6, but the selection stops at 5, the last
        // bike.
        for (int i = 0; i < 3; i++) Engine.Click("Next");
        Assert.Equal(5, select.SelectedBike);
        Assert.Equal("15000", Host.Text("Price"));
        // After 1.1 s the slide has had time to finish, leaving the row at about -116.7 for bike
        // 5.
        Engine.Run(1.1f);
        Assert.Equal(-116.7f, select.playersParent.transform.position.x, 2);
        Engine.Click("Back");
        Engine.Step();
        Assert.Equal("mainMenu", Engine.ActiveSceneName);
    }

    [Fact]
    public void UnlockNeedsAsManyCoinsAsThePrice()
    {
        // 3999 coins is one short of bike 3's price of 4000; this is the edge case for the coin
        // check.
        var select = Open(() => PlayerPrefs.SetInt("gems", 3999));
        Engine.Click("Next");
        Engine.Click("Next");
        Engine.Click("Unlock");
        Assert.Equal("Not Enough Coins", MNPopup.Shown.Title);
        MNPopup.Pick("Ok");
        // Coins are changed directly in PlayerPrefs while the scene is open, so the unlock check
        // must read the saved value at click time rather than a value cached in Start.
        PlayerPrefs.SetInt("gems", 4000);
        Engine.Click("Unlock");
        Assert.Equal("Bike Unlocked", MNPopup.Shown.Title);
        // Exactly 4000 coins buys the bike and leaves 0, so the check is coins >= price.
        Assert.Equal(0, PlayerPrefs.GetInt("gems"));
        Assert.Equal("True", PlayerPrefs.GetString("Bike3Bought"));
        Assert.True(select.UpgradeButtons.activeSelf);
        Assert.False(select.unlockBG.activeSelf);
    }

    [Fact]
    public void UpgradesAreSavedMaxAtThreeAndComeBackAfterARestart()
    {
        // 10000 coins covers one upgrade of each kind for bike 1; the three together cost 1500,
        // leaving 8500.
        Open(() => PlayerPrefs.SetInt("gems", 10000));
        // The save folder is kept so the second launch below reopens the same BikeDetails.json and
        // PlayerPrefs.
        string save = Application.persistentDataPath;
        Engine.Click("UpgradeHandling");
        Engine.Click("UpgradeNitro");
        Engine.Click("UpgradePower");
        Assert.Equal(8500, PlayerPrefs.GetInt("gems"));
        Assert.Equal(135, Record(1).topSpeed);
        // After one power upgrade the next one costs 1000, up from 750 at level 0, and top speed
        // reads 135.
        Assert.Equal("1000", Host.Text("PowerCoins"));
        Assert.Equal("1/3", Host.Text("PowerLevel"));
        Assert.Equal(1, Record(1).handlingUpgradedCount);
        Assert.Equal(0.55f, Record(1).nitro, 3);
        Engine.Click("UpgradePower");
        Engine.Click("UpgradePower");
        // At power level 3 the button is no longer interactable and the PowerMaxed marker appears,
        // so levels stop at 3.
        Assert.False(Host.Find<Button>("UpgradePower").interactable);
        Assert.True(GameObject.Find("PowerMaxed") != null);
        // The count is written both to the JSON record and to the per-bike PlayerPrefs key, and
        // the test checks both copies.
        Assert.Contains("\"powerUpgradedCount\":3", File.ReadAllText(Path.Combine(save, "BikeDetails.json")));
        Assert.Equal(3, PlayerPrefs.GetInt("Bike1PowerUpgradedCount"));
        // One more step before relaunching lets any pending writes from the last click finish.
        Engine.Step();

        // Relaunching with the same save folder rebuilds the scene from disk, so the levels and
        // the 145 top speed must come back from the saved record.
        Open(null, save);
        Assert.Equal("3/3", Host.Text("PowerLevel"));
        Assert.Equal("1/3", Host.Text("HandlingLevel"));
        Assert.Equal(145, Record(1).topSpeed);
    }

    [Fact]
    public void UpgradeWithTooFewCoinsOffersTheStore()
    {
        // 500 coins is below the 750 power price, so the upgrade is refused and the record stays
        // at level 0.
        Open(() => PlayerPrefs.SetInt("gems", 500));
        Engine.Click("UpgradePower");
        Assert.Equal(0, Record(1).powerUpgradedCount);
        // The refusal popup's "Go to Store" choice opens the in-app purchase window in place.
        MNPopup.Pick("Go to Store");
        Assert.True(GameObject.Find("InAppPurchaseWindow") != null);
    }

    [Fact]
    public void ChooseStepsThroughModesAndBackToTheMenu()
    {
        // Bike 3 is locked at the start, so Select is expected to refuse it with the Bike Locked
        // popup.
        var select = Open(() => PlayerPrefs.SetInt("playerNum", 3));
        Engine.Click("Select");
        Assert.Equal("Bike Locked", MNPopup.Shown.Title);
        MNPopup.Pick("Ok");
        Engine.Click("Previous");
        Engine.Click("Select");
        // Selecting an owned bike saves its number and hides the bike row before the mode screen
        // appears.
        Assert.Equal(2, PlayerPrefs.GetInt("playerNum"));
        Assert.False(select.playersParent.activeSelf);
        // Each one-second run lets a window transition finish before the next click.
        Engine.Run(1);
        Engine.Click("TimeMode");
        Assert.True(select.TimerMode_SubModeScreen.activeSelf);
        Engine.Click("NextGameMode");
        Engine.Run(1);
        Engine.Click("Novice");
        // Novice is expected to stay locked behind the beginner mode and to show that requirement
        // in a popup.
        Assert.Equal("Complete the beginner mode", MNPopup.Shown.Title);
        Input.Press(KeyCode.Escape);
        Engine.Run(1);
        // Escape walks back one screen per press: first out of the sub-modes with the backward
        // animation, then to the bike row, then to the main menu.
        Assert.Equal("InterfaceChangeSubModes_Backward", select.transistionOfWindows.State);
        Input.Press(KeyCode.Escape);
        Engine.Run(1);
        Assert.True(select.playersParent.activeSelf);
        Input.Press(KeyCode.Escape);
        Engine.Run(0.1f);
        Assert.Equal("mainMenu", Engine.ActiveSceneName);
    }

    [Fact]
    public void RaceFadesThenOpensGamePlayWithTheChoiceSaved()
    {
        Open();
        Engine.Click("Select");
        Engine.Run(1);
        Engine.Click("EndlessMode");
        Engine.Click("NextGameMode");
        Engine.Run(1);
        // EndlessCopCar is the endless sub-mode the test expects to be saved as 4.
        Engine.Click("EndlessCopCar");
        Engine.Click("Race");
        Engine.Run(0.5f);
        // Half a second after Race the scene has not changed yet, because a fade runs before
        // gamePlay is loaded.
        Assert.Equal("playerSelect", Engine.ActiveSceneName);
        Host.RunUntil(() => Engine.ActiveSceneName == "gamePlay");
        Assert.Equal(1, PlayerPrefs.GetInt("playerNum"));
        Assert.Equal("EndlessMode", PlayerPrefs.GetString("GameMode"));
        // The bike, game mode and sub-mode picked on the way are all saved before gamePlay opens.
        Assert.Equal(4, PlayerPrefs.GetInt("SelectedSubMode_EndlessMode"));
    }

    [Fact]
    public void StoreKeepsItsCoinTextCurrentAndEscapeClosesIt()
    {
        Open(() => PlayerPrefs.SetInt("gems", 100));
        Engine.Click("Store");
        Assert.Equal("100", Host.Text("StoreCoins"));
        // A paid purchase adds 2000 coins; the store text is expected to show 2,100 only after 1.1
        // s, so it updates on a repeating timer and not at the moment of purchase.
        Host.BuyPaid("Buy2000Coins");
        Engine.Run(1.1f);
        Assert.Equal("2,100", Host.Text("StoreCoins"));
        // Escape closes only the store window; the scene stays playerSelect, and the two steps let
        // the window be destroyed.
        Input.Press(KeyCode.Escape);
        Engine.Step();
        Engine.Step();
        Assert.Null(GameObject.Find("InAppPurchaseWindow"));
        Assert.Equal("playerSelect", Engine.ActiveSceneName);
    }

    [Fact]
    public void AfterAFinishedTimeRaceTheNextSubModeIsChosen()
    {
        // A finished time race together with a finished beginner mode sets up the case where
        // opening the scene should move the player on to the next sub-mode.
        var select = Open(() =>
        {
            PlayerPrefs.SetString("isTimerModeGameFinished", "True");
            PlayerPrefs.SetInt("isBeginnerModeFinished", 1);
        });
        // The saved sub-mode is expected to advance from 1 to 2, and sub-mode 2's image switches
        // to its clicked sprite with its first child hidden.
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedSubMode"));
        Assert.Equal("timeSubMode2Clicked", select.subModes[1].sprite.name);
        Assert.False(select.subModes[1].transform.GetChild(0).gameObject.activeSelf);
        // Instead of the bike row, the scene opens on the time sub-mode screen in the
        // ForwardSubmode_Ideal state.
        Assert.True(select.TimerMode_SubModeScreen.activeSelf);
        Assert.Equal("ForwardSubmode_Ideal", select.transistionOfWindows.State);
        // The finished flag is reset to "False", so the next opening returns to the normal bike
        // row.
        Assert.Equal("False", PlayerPrefs.GetString("isTimerModeGameFinished"));
    }
}
