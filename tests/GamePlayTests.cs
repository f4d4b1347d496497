/*
 * Plays endless runs of the gamePlay scene through the engine loop and checks riding, traffic,
 * coins, power-ups, nitro, the cop car, track chaining, pausing, crashing and reviving, daily
 * tasks and achievements. Run.Start saves the mode and sub-mode, lets a caller add more saved
 * values before the scene loads, and returns once gamePlay is active. Run.Go closes the daily
 * tasks popup and waits for GO. It then switches off the coin spawner and, unless asked otherwise,
 * the traffic spawner, so tests place their own cars and coins with Run.Place. State is read
 * through the game's static instances, and time is driven with Engine.Step, Engine.Run and
 * Host.RunUntil.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Starts endless runs in the gamePlay scene, as playerSelect leaves the saved choice.</summary>
static class Run
{
    /// <summary>
    /// The before callback runs after the mode is saved and before gamePlay loads, so extra saved
    /// values such as stored power-ups, gems or task data are in place when the scene starts.
    /// </summary>
    public static void Start(int subMode = 1, Action before = null)
    {
        Host.Start();
        Engine.Step();
        PlayerPrefs.SetString("GameMode", "EndlessMode");
        PlayerPrefs.SetInt("SelectedSubMode_EndlessMode", subMode);
        before?.Invoke();
        Application.LoadLevel("gamePlay");
        Host.RunUntil(() => Engine.ActiveSceneName == "gamePlay");
        Engine.Step();
    }

    /// <summary>Closes the day's tasks popup and waits for GO; traffic stays off unless asked for.</summary>
    public static void Go(bool traffic = false)
    {
        Assert.True(Engine.Click("CloseDailyTasks"));
        Host.RunUntil(() => oneTwoThree.isGo);
        GM.instance.trafficSpwaner.SetActive(traffic);
        // The coin spawner is always off, so only coins a test places count; this is what makes
        // exact gem totals such as 5 and 15 possible.
        GM.instance.coinSpwaner.SetActive(false);
        Engine.Run(1f);
    }

    /// <summary>
    /// Qualified with global:: because, inside Run, the name Player means this property.
    /// </summary>
    public static Transform Player => global::Player.instance.transform;

    /// <summary>Puts a spawned template dz ahead of the player at lane x.</summary>
    public static GameObject Place(GameObject template, float x, float dz, string name = "100")
    {
        // z is measured from the bike's current z, so dz 5 puts the object 5 units ahead of it.
        var o = UnityEngine.Object.Instantiate(template, new Vector3(x, 0, Player.position.z + dz), Quaternion.identity);
        // Set under the spawner's parentTransform, where the tests also find spawned cars and
        // expect no children after a revive.
        o.transform.parent = spawner.instance.parentTransform;
        o.name = name;
        return o;
    }
}

public class GamePlayTests
{
    [Fact]
    public void CountdownThenTheBikeRidesSteersAndIsFollowed()
    {
        Run.Start();
        Engine.Run(2f);
        Assert.False(oneTwoThree.isGo);
        // No countdown runs before the popup is closed, so after two seconds the bike still sits
        // at its start z of 1.29.
        Assert.Equal(1.29f, Run.Player.position.z);
        Assert.True(Engine.Click("CloseDailyTasks"));
        var shown = new List<string>();
        // Steps up to 300 frames and records the countdown text each frame, which is null once its
        // object is gone; the distinct non-null texts must come in the order 1, 2, 3, GO!.
        for (int i = 0; i < 300 && !oneTwoThree.isGo; i++) { Engine.Step(); shown.Add(GameObject.Find("oneTwoThree")?.GetComponent<GUIText>().text); }
        Assert.Equal(new[] { "1", "2", "3", "GO!" }, shown.Distinct().Where(s => s != null));
        GM.instance.trafficSpwaner.SetActive(false);
        Engine.Run(3f);
        Assert.True(GM.instance.score > 15);
        Assert.Equal(GM.instance.score.ToString("#,##0"), Host.Find<Text>("Distance").text);
        Assert.Equal("100", Host.Find<Text>("Speed").text);
        Assert.Equal(Run.Player.position.z - 3f, Camera.main.transform.position.z, 1);
        Input.SetAxis("Horizontal", 1);
        Engine.Run(0.5f);
        // With Horizontal held at 1, the bike moves 0.75 in half a second, a rate of 1.5 per
        // second. Two more seconds at that rate would reach 3.75, so 1.2 is where sideways travel
        // stops.
        Assert.Equal(0.75f, Run.Player.position.x, 2);
        Engine.Run(2f);
        Assert.Equal(1.2f, Run.Player.position.x, 2);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void TrafficComesOnTheLanesAndPassingCloseIsACloseCall()
    {
        Run.Start();
        Run.Go(traffic: true);
        GameLeaderboard.instance.LogIn();
        Run.Player.position += Vector3.right * 0.45f;
        Host.RunUntil(() => spawner.instance.parentTransform.childCount > 0);
        var car = spawner.instance.parentTransform.GetChild(0);
        // Spawned cars sit on one of three lane x values, and their lane field follows the sign of
        // x: -0.85 is Left, 0 is Center and 0.9 is Right.
        Assert.Contains(car.position.x, new[] { -0.85f, 0f, 0.9f });
        Assert.Equal(car.position.x < 0 ? Traffic.CarsLane.Left : car.position.x > 0 ? Traffic.CarsLane.Right : Traffic.CarsLane.Center, car.GetComponent<Traffic>().lane);
        GM.instance.trafficSpwaner.SetActive(false);
        // Destroying inside this loop works because Transform enumerates a copy of its children.
        foreach (Transform c in spawner.instance.parentTransform) UnityEngine.Object.Destroy(c.gameObject);

        var close = Run.Place(spawner.instance.objects[0], 0.9f, 8f);
        // The car 8 units ahead on the 0.9 lane passes the bike, which was shifted 0.45 right,
        // without a hit and counts as one close call. The nitro filler then reaches 0.1, with 1e-4
        // allowed for float rounding.
        Host.RunUntil(() => GM.instance.totalCloseCalls == 1);
        Assert.Contains(Engine.LiveObjects(), o => o.name.StartsWith("GS"));
        Assert.NotEqual(0f, Camera.main.transform.localPosition.x - Run.Player.position.x);
        Host.RunUntil(() => NitroHandler.instance.filler.fillAmount >= 0.1f - 1e-4f);
        Host.RunUntil(() => GM.instance.totalCarsCrossedInSingleRun == 1);

        var changing = Run.Place(spawner.instance.objects[0], -0.85f, 30f, "101");
        changing.GetComponent<Traffic>().lane = Traffic.CarsLane.Left;
        // Starts a lane change for the car on the left lane; its x rising past -0.8 shows it
        // moving toward the centre, and the bike survives.
        changing.GetComponent<Traffic>().InvokeLineChange(10);
        Host.RunUntil(() => changing.transform.position.x > -0.8f);
        Assert.False(GM.dead);
    }

    [Fact]
    public void CoinsAreCollectedAndCountDoubleUnder2X()
    {
        Run.Start();
        Run.Go();
        var coins = spawnerCoins.instance.objects[0];
        Run.Place(coins, 0f, 10f, "coinSet");
        // One placed coin set brings 5 gems; under 2X the same set brings 10, so the total reaches
        // 15.
        Host.RunUntil(() => GM.instance.gems == 5);
        PowerUpSpwaner.instance.PowerUpCollected("2X");
        Run.Place(coins, 0f, 10f, "coinSet");
        Host.RunUntil(() => GM.instance.gems == 15);
        Engine.Run(0.1f);
        Assert.Equal("15", GM.instance.gemsGUI.NewUIText.text);

        // With the display's animation off and a single texture left, one frame must still log no
        // error.
        GM.instance.gemsGUI.isAinmate = false;
        GM.instance.gemsGUI.textures = new[] { GM.instance.gemsGUI.textures[0] };
        Engine.Step();
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void PowerUpsOnTheRoadAreTimedOnTheHud()
    {
        Run.Start();
        Run.Go();
        var magnet = PowerUpSpwaner.instance.objects_EndlessMode.First(o => o.name == "Magnet Model");
        Run.Place(magnet, 0f, 6f, "Magnet Model(Clone)");
        // The magnet sets the coin pickup range to 3, which is why the coin set placed on the 0.9
        // lane is still collected.
        Host.RunUntil(() => PowerUpSpwaner.instance.coinCollectionDistanceRange == 3f);
        Assert.True(PowerUpSpwaner.instance.powerUp_UI.activeSelf);
        Run.Place(spawnerCoins.instance.objects[0], 0.9f, 10f, "coinSet");
        Host.RunUntil(() => GM.instance.gems == 5);

        var star = PowerUpSpwaner.instance.objects_EndlessMode.First(o => o.name == "Star Model");
        Run.Place(star, 0f, 6f, "Star Model(Clone)");
        Host.RunUntil(() => global::Player.instance.cheat);
        // The star turns on cheat and brings the pickup range back to 0.3.
        Assert.Equal(0.3f, PowerUpSpwaner.instance.coinCollectionDistanceRange);
        var model = global::Player.instance.body.transform.parent.gameObject;
        bool seenHidden = false;
        // Within 30 frames the bike's model is hidden at least once, and a car placed 6 units
        // ahead does not end the run while the star lasts.
        for (int i = 0; i < 30; i++) { Engine.Step(); seenHidden |= !model.activeSelf; }
        Assert.True(seenHidden);
        Run.Place(spawner.instance.objects[0], 0f, 6f);
        Engine.Run(2f);
        Assert.False(GM.dead);
        // Waits up to 12 seconds for the star to end, after which the model shows again and the
        // power-up HUD is off.
        Host.RunUntil(() => !global::Player.instance.cheat, 12f);
        Assert.True(model.activeSelf);
        Assert.False(PowerUpSpwaner.instance.powerUp_UI.activeSelf);
    }

    [Fact]
    public void StoredPowerUpsAreChosenUsedAndDropOutWhenEmpty()
    {
        Run.Start(before: () => { PlayerPrefs.SetInt("LocalStoreStarCount", 1); PlayerPrefs.SetInt("LocalStore2XCoinsCount", 2); });
        Run.Go();
        var stored = PowerUpSpwaner.instance.powerupParent.transform;
        // With one saved Star and two saved 2X, the buttons come in the order 2X then Star.
        // PowerUpRight moves the count text from 2 for 2X to 1 for Star.
        Assert.Equal(new[] { "2X", "Star" }, stored.Cast<Transform>().Select(t => t.name));
        Assert.Equal("2", PowerUpSpwaner.instance.countOfIndividualPowerups.text);
        Assert.True(Engine.Click("PowerUpRight"));
        Assert.Equal("1", PowerUpSpwaner.instance.countOfIndividualPowerups.text);
        // Using the Star spends it from 1 to 0, turns on cheat and removes its button; using 2X
        // then takes its count from 2 to 1.
        Assert.True(Engine.Click("Star"));
        Assert.Equal(0, PlayerPrefs.GetInt("LocalStoreStarCount"));
        Assert.True(global::Player.instance.cheat);
        Assert.Equal(new[] { "2X" }, stored.Cast<Transform>().Select(t => t.name));
        Assert.True(Engine.Click("2X"));
        Assert.Equal(1, PlayerPrefs.GetInt("LocalStore2XCoinsCount"));
        Assert.Equal("2X", PowerUpSpwaner.instance.PowerUpCollectedAtPresent);
    }

    [Fact]
    public void NitroFillsToTheBikesLimitAndBoostsUntilEmpty()
    {
        Run.Start(before: () => PlayerPrefs.SetInt("LocalStoreNitroCount", 1));
        Run.Go();
        Host.RunUntil(() => global::Player.instance.speed == 10f);
        // With an empty meter, the button fires no rockets. Using the stored nitro spends it from
        // 1 to 0 and hides the power-up container.
        Assert.True(Engine.Click("NitroButton"));
        Assert.False(global::Player.instance.rockets.activeSelf);
        Assert.True(Engine.Click("Nitro"));
        Assert.Equal(0, PlayerPrefs.GetInt("LocalStoreNitroCount"));
        Assert.False(PowerUpSpwaner.instance.powerupContainer.activeSelf);
        Engine.Run(1.5f);
        // The meter fills to 0.5 in 1.5 seconds, and a further IncreaseNitro leaves it at 0.5, the
        // bike's limit.
        Assert.Equal(0.5f, NitroHandler.instance.filler.fillAmount, 3);
        NitroHandler.instance.IncreaseNitro();
        Engine.Run(1.5f);
        Assert.Equal(0.5f, NitroHandler.instance.filler.fillAmount, 3);
        Assert.True(Engine.Click("NitroButton"));
        Assert.True(global::Player.instance.rockets.activeSelf);
        Engine.Run(1.5f);
        // While boosting, the speed is 13, which is 3 above the base of 10; the base speed returns
        // after the meter empties and two seconds pass.
        Assert.Equal(13f, global::Player.instance.speed);
        Host.RunUntil(() => !global::Player.instance.rockets.activeSelf);
        Assert.Equal(0f, NitroHandler.instance.filler.fillAmount);
        Engine.Run(2f);
        Assert.Equal(10f, global::Player.instance.speed);

        // A collected nitro can be fired at once, and the meter glow is off afterwards. Once the
        // meter is empty, a single IncreaseNitro fills it by exactly nitroIncreaseAmount.
        NitroHandler.instance.NitroCollected();
        Engine.Run(0.5f);
        Assert.True(Engine.Click("NitroButton"));
        Assert.False(NitroHandler.instance.nitroMeterGlow.enabled);
        Host.RunUntil(() => !global::Player.instance.rockets.activeSelf);
        NitroHandler.instance.IncreaseNitro();
        Engine.Run(1.5f);
        Assert.Equal(NitroHandler.instance.nitroIncreaseAmount, NitroHandler.instance.filler.fillAmount, 3);
    }

    [Fact]
    public void TheCopCarComesAtItsDistanceAndAHitEndsTheRun()
    {
        // Sub-mode 4 has the Interceptor cop car, whose collider stays off until the bike reaches
        // z 1312.
        Run.Start(subMode: 4);
        Run.Go();
        var cop = GameObject.Find("Interceptor");
        Assert.False(cop.GetComponent<BoxCollider>().enabled);
        Run.Player.position = new Vector3(0, 0, 1312f);
        Engine.Run(0.1f);
        Assert.True(cop.GetComponent<BoxCollider>().enabled);
        Run.Player.position += new Vector3(0, 0, 20f);
        Engine.Step();
        // 20 units further on, the bike's NavMeshObstacle is off and the run ends with the cop car
        // as the cause.
        Assert.False(global::Player.instance.GetComponent<UnityEngine.AI.NavMeshObstacle>().enabled);
        Host.RunUntil(() => GM.dead);
        Assert.True(GM.instance.isPlayerDeadByCopCar);
    }

    [Fact]
    public void TheCopCarLeavesAfterItsTimeAndEscapingIsADailyTask()
    {
        Run.Start(subMode: 4);
        Run.Go();
        // Activates the first daily task and sets cheat so nothing ends the run. After 21 seconds
        // from z 1312, the cop's time runs out, TimeIsUp is logged and the task's status key is
        // saved as 1.
        LocalAchievements.instance.activeLocalAchievements[0] = true;
        global::Player.instance.cheat = true;
        Run.Player.position = new Vector3(0, 0, 1312f);
        Engine.Run(21f);
        Assert.Equal(1, PlayerPrefs.GetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[0]));
        Assert.True(Host.Logged("TimeIsUp"));
        Assert.False(GM.dead);
    }

    [Fact]
    public void TracksFollowOneAnotherByTheirTriggers()
    {
        Run.Start();
        Run.Go();
        var generator = global::Player.instance.GetComponent<levelGenerator>();
        var first = generator.levels[0];
        var second = generator.levels[1];
        Assert.True(first.activeSelf);
        Assert.False(second.activeSelf);
        // Passing z 19 and then z 179 brings the second track in at z 361.875; riding 19 units
        // into it turns the first track off.
        Run.Player.position = new Vector3(0, 0, 19f);
        Engine.Run(0.5f);
        Run.Player.position = new Vector3(0, 0, 179f);
        Host.RunUntil(() => second.activeSelf);
        Assert.Equal(361.875f, second.transform.position.z);
        Run.Player.position = new Vector3(0, 0, 361.875f + 19f);
        Host.RunUntil(() => !first.activeSelf);
        Engine.Run(0.1f);
        // Snow shows exactly when track2 or track3 is active.
        Assert.Equal(generator.track2.activeSelf || generator.track3.activeSelf, generator.snow.activeSelf);
    }

    [Fact]
    public void PauseResumeRestartAndMainMenu()
    {
        Run.Start();
        Run.Go();
        Assert.True(Engine.Click("Pause"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(GM.instance.PauseUI.activeSelf);
        Assert.True(Engine.Click("Resume"));
        Assert.Equal(1f, Time.timeScale);
        // Escape toggles pause, and 0.05 seconds of frames is enough for the key to go down and
        // come back up.
        Input.Press(KeyCode.Escape);
        Engine.Run(0.05f);
        Assert.True(GM.pause);
        Input.Press(KeyCode.Escape);
        Engine.Run(0.05f);
        Assert.False(GM.pause);
        GM.instance.gems = 7;
        Assert.True(Engine.Click("Pause"));
        // Restart saves the run's 7 gems to PlayerPrefs and starts the run again with 0.
        Assert.True(Engine.Click("Restart"));
        Host.RunUntil(() => GM.instance.gems == 0 && GM.instance.pauseButton);
        Engine.Step();
        Assert.Equal(7, PlayerPrefs.GetInt("gems"));
        Assert.True(Host.Logged("Analytics event RestartInPauseClicked"));
        Assert.True(Engine.Click("Pause"));
        Assert.True(Engine.Click("MainMenu"));
        Host.RunUntil(() => Engine.ActiveSceneName == "mainMenu");
    }

    [Fact]
    public void BackKeyLeavesWhenAWindowIsOpen()
    {
        Run.Start();
        GM.instance.gems = 3;
        // Escape while the daily tasks popup is still open leaves for playerSelect and saves the
        // run's 3 gems.
        Input.Press(KeyCode.Escape);
        Host.RunUntil(() => Engine.ActiveSceneName == "playerSelect");
        Assert.Equal(3, PlayerPrefs.GetInt("gems"));
    }

    [Fact]
    public void CrashShowsTheContinueWindowOnceAndCoinsRevive()
    {
        Run.Start(before: () => PlayerPrefs.SetInt("gems", 250));
        Run.Go();
        Run.Place(spawner.instance.objects[0], 0f, 5f);
        Host.RunUntil(() => GM.dead);
        // The continue window stays hidden for 1.5 seconds after the crash and appears only later.
        // Paying for it takes the 250 saved gems down to 50.
        Engine.Run(1.5f);
        Assert.False(GM.instance.continueWindow.activeSelf);
        Host.RunUntil(() => GM.instance.continueWindow.activeSelf);
        Assert.True(Engine.Click("ContinueForCoins"));
        Assert.Equal(50, PlayerPrefs.GetInt("gems"));
        Assert.False(GM.instance.continueWindow.activeSelf);
        Assert.False(GM.dead);
        Engine.Step();
        // After the revive, no cars remain and a new countdown runs. A second crash then goes
        // straight to gameOver, and the score, which is above 0, becomes the high score.
        Assert.Equal(0, spawner.instance.parentTransform.childCount);
        Host.RunUntil(() => oneTwoThree.isGo);
        GM.instance.trafficSpwaner.SetActive(false);
        Engine.Run(1f);
        Run.Place(spawner.instance.objects[0], 0f, 5f);
        Host.RunUntil(() => Engine.ActiveSceneName == "gameOver");
        Assert.Equal(PlayerPrefs.GetInt("score"), PlayerPrefs.GetInt("hScore"));
        Assert.True(PlayerPrefs.GetInt("score") > 0);
        Assert.True(Host.Logged("Analytics event GameOver"));
    }

    [Fact]
    public void WithoutCoinsAWatchedVideoRevives()
    {
        Run.Start();
        Run.Go();
        Run.Place(spawner.instance.objects[0], 0f, 5f);
        Host.RunUntil(() => GM.instance.continueWindow.activeSelf);
        Assert.True(Engine.Click("ContinueForCoins"));
        // Without saved gems, a popup refuses the coin revive; after Ok, a watched video revives
        // the bike instead.
        Assert.Equal("Not Enough Coins", MNPopup.Shown.Title);
        Assert.True(MNPopup.Pick("Ok"));
        Assert.True(Engine.Click("ContinueForVideo"));
        Assert.True(Host.Logged("Analytics event VideoWatchedSuccessfully"));
        Assert.False(GM.dead);
        Assert.False(global::Player.instance.overlayForChartboostIniOS.activeSelf);
    }

    [Fact]
    public void DailyTasksPopupProgressBannerAndReward()
    {
        Run.Start(before: () =>
        {
            PlayerPrefs.SetString("DateInitialized_Start_LocalAchievements", DateTime.Today.ToString());
            for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("LocalAchievement_Data" + (i + 1), i + 1);
        });
        Assert.Equal("Make 5 close calls", GameObject.Find("Tasks").transform.GetChild(0).GetChild(1).GetComponent<Text>().text);
        Run.Go();
        for (int i = 0; i < 5; i++)
        {
            // Each car gets its own name, from 200 to 204. The wait reads i during the same
            // iteration, so it waits for 1 close call, then 2, and so on up to 5.
            Run.Place(spawner.instance.objects[0], 0.5f, 6f, (200 + i).ToString());
            Host.RunUntil(() => GM.instance.totalCloseCalls == i + 1);
        }
        // The banner first shows Reach 100 km/h and, within 4 seconds, Make 5 close calls.
        Assert.Equal("LocalAchievementUnlocked", LocalAchievements.instance.AchievementUnlocked.GetComponent<Animator>().State);
        Assert.Equal("Reach 100 km/h", LocalAchievements.instance.AchievementUnlocked.transform.GetChild(2).GetComponent<Text>().text);
        Host.RunUntil(() => LocalAchievements.instance.AchievementUnlocked.transform.GetChild(2).GetComponent<Text>().text == "Make 5 close calls", 4f);

        int gems = PlayerPrefs.GetInt("gems");
        // i from 2 to 5 writes the keys LocalAchievement3_status to LocalAchievement6_status.
        // CheckDates then pays 500 gems once, and a second call pays nothing more.
        for (int i = 2; i <= 5; i++) PlayerPrefs.SetInt("LocalAchievement" + (i + 1) + "_status", 1);
        LocalAchievements.instance.CheckDates();
        Assert.Equal(gems + 500, PlayerPrefs.GetInt("gems"));
        Assert.Equal("Congrats! On Completing the daily tasks", MNPopup.Shown.Title);
        LocalAchievements.instance.CheckDates();
        Assert.Equal(gems + 500, PlayerPrefs.GetInt("gems"));

        Assert.True(MNPopup.Pick("Ok"));
        Run.Place(spawner.instance.objects[0], 0f, 5f);
        // The continue window times out within 12 seconds (ContinueTimeUp) and gameOver follows.
        // RaceAgain then brings back a run that scores.
        Host.RunUntil(() => Engine.ActiveSceneName == "gameOver", 12f);
        Assert.True(Host.Logged("ContinueTimeUp"));
        Assert.True(Engine.Click("RaceAgain"));
        Host.RunUntil(() => Engine.ActiveSceneName == "gamePlay" && oneTwoThree.isGo);
        GM.instance.trafficSpwaner.SetActive(false);
        Engine.Run(2f);
        Assert.Equal("gamePlay", Engine.ActiveSceneName);
        Assert.True(GM.instance.score > 0);
    }

    [Fact]
    public void SpeedAndDistanceAchievementsWhenSignedIn()
    {
        Run.Start();
        Run.Go();
        GameLeaderboard.instance.LogIn();
        // A speedometer reading of 120 unlocks the gag_it achievement. z 5001.29, which is 5000
        // past the start z of 1.29, unlocks the 5 km one.
        GM.instance.refForSpeedo_Digital.speed = 120;
        Engine.Step();
        Assert.True(Host.Logged("PlayGames achievement " + LeaderboardResources.achievement_gag_it + " 100%"));
        Run.Player.position = new Vector3(0, 0, 5001.29f);
        Engine.Step();
        Assert.True(Host.Logged("PlayGames achievement " + AchievementsHolder._Ride5kmsInsingleRun_id + " 100%"));
        Assert.True(AchievementsHolder.instance._Ride5kmsInsingleRun);

        LocalAchievements.instance.activeLocalAchievements[3] = true;
        // With local task 3 active, z 2000.8 gives a score above 2000 and saves
        // ride5kms_localachievement as 1.
        Run.Player.position = new Vector3(0, 0, 2000.8f);
        Engine.Run(0.5f);
        Assert.True(GM.instance.score > 2000);
        Assert.Equal(1, PlayerPrefs.GetInt("ride5kms_localachievement"));
    }

    [Fact]
    public void HelpOnTheFirstRunOnlyAndLosingFocusSavesTheCoins()
    {
        Run.Start();
        Assert.True(GameObject.Find("Help") != null);
        Run.Go();
        GM.instance.gems = 4;
        // Losing focus moves the run's 4 gems into the saved total and zeroes the run count; Help
        // shows on this first run but not after gamePlay loads again.
        Engine.Focus(false);
        Assert.Equal(4, PlayerPrefs.GetInt("gems"));
        Assert.Equal(0, GM.instance.gems);
        Application.LoadLevel("gamePlay");
        Engine.Step();
        Assert.Null(GameObject.Find("Help"));
    }
}
