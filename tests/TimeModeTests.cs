/*
 * Tests for time mode in the gamePlay scene; Race starts each one at the moment the countdown
 * ends, with the traffic spawner switched off so only cars placed by Run.Place appear. Through
 * moves the bike just before a track position and lets it ride past, which is how laps and
 * checkpoints are crossed. The tests then change the clock's defaultTime directly to reach
 * low-time cases quickly and check the timer, the laps, the combos, the payout, the continue
 * window and the crash recovery.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TimeModeTests
{
    /// <summary>
    /// The time mode clock is a component on the same object as GM.
    /// </summary>
    static TimeModeManager Clock => GM.instance.GetComponent<TimeModeManager>();

    /// <summary>A time-mode race of the sub-mode, past the daily tasks popup and the point-system window.</summary>
    static void Race(int subMode, System.Action before = null)
    {
        Host.Start();
        Engine.Step();
        before?.Invoke();
        PlayerPrefs.SetString("GameMode", "TimeMode");
        PlayerPrefs.SetInt("SelectedSubMode", subMode);
        Application.LoadLevel("gamePlay");
        Host.RunUntil(() => Engine.ActiveSceneName == "gamePlay");
        Engine.Step();
        // The daily tasks popup is closed first; the point-system window then holds traffic off
        // until its Ok button is pressed.
        Assert.True(Engine.Click("CloseDailyTasks"));
        Engine.Step();
        Assert.True(GM.instance.timerModePointSystemWindow.activeSelf);
        Assert.False(GM.instance.trafficSpwaner.activeSelf);
        Assert.True(Engine.Click("PointSystemOk"));
        Assert.True(GM.instance.trafficSpwaner.activeSelf);
        Host.RunUntil(() => oneTwoThree.isGo);
        // Traffic is turned off after the countdown so the tests place every car themselves.
        GM.instance.trafficSpwaner.SetActive(false);
    }

    /// <summary>Rides through the point at z, as the bike would reach it.</summary>
    static void Through(float z)
    {
        // Starting 1.5 units before z and stopping 0.5 units past it, or on a crash, crosses the
        // point in a real ride so trigger handling runs.
        Run.Player.position = new Vector3(0, 0, z - 1.5f);
        Host.RunUntil(() => Run.Player.position.z > z + 0.5f || GM.dead);
    }

    [Fact]
    public void StartShowsTheLapsOnTheMinimapAndTheTimerBlinksAndTicksAtTheEnd()
    {
        Race(3);
        // Minimap children with one-character names are the lap flags; sub-mode 3 is expected to
        // show three, in the order 3, 2, 1, and three lap time rows.
        var flags = Clock.miniMap.transform.Cast<Transform>().Where(t => t.name.Length == 1).Select(t => t.name);
        Assert.Equal(new[] { "3", "2", "1" }, flags);
        Assert.Equal(3, Clock.lapsTimeText.Count(t => t.transform.parent.parent.gameObject.activeSelf));
        Engine.Run(2f);
        // Two seconds after the countdown the seconds text reads "77".
        Assert.Equal("77", Clock.seconds.text);
        // Setting the clock to 11 s and running 1.5 s brings it under 10 s, where the text turns
        // red and blinks; after 5 more s the tick sound has played.
        Clock.defaultTime = 11f;
        Engine.Run(1.5f);
        Assert.Equal(Color.red, Clock.seconds.color);
        Assert.Equal("Blink", Clock.seconds.GetComponent<Animator>().State);
        Engine.Run(5f);
        Assert.Contains("tick", GM.instance.GetComponent<AudioSource>().Played);
    }

    [Fact]
    public void CloseCallsAddTimeAndARowOfThemIsACombo()
    {
        Race(1);
        float before = Clock.defaultTime, start = Time.time;
        for (int car = 10; car <= 12; car++)
        {
            // Each car passes 0.5 units to the side, close enough to count; the loop waits until
            // the close call count in a row reaches car - 9, that is 1, 2 and 3.
            Run.Place(spawner.instance.objects[0], 0.5f, 6f, car.ToString());
            Host.RunUntil(() => spawner.instance.countOfCloseCallsInRow == car - 9);
        }
        // Three close calls add 1 s each, so the clock equals its start value + 3 - the elapsed
        // time, to one decimal place.
        Assert.Equal(before + 3f - (Time.time - start), Clock.defaultTime, 1);
        // A fourth car at -0.85 is expected to show the combo window as 3X with +0.3 s.
        Run.Place(spawner.instance.objects[0], -0.85f, 6f, "13");
        Host.RunUntil(() => Clock.comboGameObject_Value.activeSelf);
        Assert.Equal("3X", Clock.comboGameObject_Value.transform.GetChild(1).GetComponent<Text>().text);
        Assert.Equal("+0.3 s", Clock.comboGameObject_Animation.GetComponent<Text>().text);
    }

    [Fact]
    public void ALapKeepsItsTimeAddsTimeMarksItsFlagAndBringsLaneChangesSooner()
    {
        Race(2);
        int laneChange = spawner.instance.lineChangeBaseValue;
        Engine.Run(3f);
        // Crossing z = 725 after about 3 s finishes lap 1 with a recorded time between 3 and 4.5
        // s.
        Through(725f);
        Assert.Equal(1, Run.Player.GetComponent<levelGeneratorTimerMode>().numberOfLapsFinished);
        Assert.InRange(Run.Player.GetComponent<levelGeneratorTimerMode>().FinishTimes[0], 3f, 4.5f);
        // The bounds expect an 80 s start with 30 s added for the lap, minus the lap time.
        Assert.InRange(Clock.defaultTime, 80f + 30f - 4.5f, 80f + 30f - 3f);
        // The flag for lap 1 is cleared and the one for lap 2 stays marked.
        Assert.False(Clock.miniMap.transform.Find("1").GetChild(0).GetComponent<Image>().enabled);
        Assert.True(Clock.miniMap.transform.Find("2").GetChild(0).GetComponent<Image>().enabled);
        // After a lap, lane changes come sooner: the lane change base value drops by 1.
        Assert.Equal(laneChange - 1, spawner.instance.lineChangeBaseValue);
    }

    [Fact]
    public void FinishingPaysTheCoinsSavesTheScoresAndUnlocksTheNextSubMode()
    {
        // Setting LocalAchievement_Data1 beforehand and switching off the cop car lets the five
        // checkpoints below finish the race without other interruptions.
        Race(1, () => PlayerPrefs.SetInt("LocalAchievement_Data1", 10));
        Run.Player.GetComponent<levelGeneratorTimerMode>().copCarStatus = false;
        int gems = PlayerPrefs.GetInt("gems");
        foreach (float z in new[] { 20f, 180f, 381.875f, 541.875f, 724.75f }) Through(z);
        Assert.True(GM.isLapFinished);
        Assert.True(GM.instance.finishWindow.activeSelf);
        Assert.NotEqual("", Clock.lapsTimeText[0].text);
        Assert.Equal(1, PlayerPrefs.GetInt("isBeginnerModeFinished"));
        Assert.Equal(GM.instance.score, PlayerPrefs.GetInt("BeginnerModeTopScore"));
        int added = PlayerPrefs.GetInt("gems") - gems;
        // The payout is expected between 900 and 1000 coins: a fixed 200 plus a race score between
        // 700 and 800 that is also saved under Beginnner_Score.
        Assert.InRange(added, 200 + 700, 200 + 800);
        Assert.Equal(added - 200, PlayerPrefs.GetInt("Beginnner_Score"));
        Engine.Run(5.5f);
        // After 5.5 s the total coin text shows the saved coins in #,##0 format.
        Assert.Equal(PlayerPrefs.GetInt("gems").ToString("#,##0"), Clock.totalCoins.text);
        Assert.True(Engine.Click("ContinueAfterRace"));
        Assert.True(Engine.Click("CloseDailyTasks"));
        Host.RunUntil(() => Engine.ActiveSceneName == "playerSelect");
    }

    [Fact]
    public void TimeUpShowsTheContinueWindowAndContinuingAddsTime()
    {
        Race(1);
        PlayerPrefs.SetInt("gems", 300);
        // With 300 coins saved and 1 s left, time runs out and the continue window appears.
        Clock.defaultTime = 1f;
        Host.RunUntil(() => GM.instance.continueWindow.activeSelf);
        Assert.True(Clock.IsTimeUp);
        Example.Program.Show();
        Assert.True(Engine.Click("ContinueForCoins"));
        Assert.False(GM.dead);
        // Continuing for coins sets the clock to 10 s and replays the countdown; one second after
        // it ends the clock reads between 8 and 9.5.
        Assert.Equal("10", Clock.seconds.text);
        Host.RunUntil(() => oneTwoThree.isGo);
        Engine.Run(1f);
        Assert.InRange(Clock.defaultTime, 8f, 9.5f);

        // A second time-up is expected to end in the gameOver scene within 15 s.
        Clock.defaultTime = 1f;
        Host.RunUntil(() => Engine.ActiveSceneName == "gameOver", 15f);
    }

    [Fact]
    public void ACrashPutsTheBikeBackAndTimeRunningOutMeanwhileShowsTheWindowAfter()
    {
        Race(1);
        // Moving the bike 0.9 right and placing a car in that lane 5 units ahead causes a crash.
        Run.Player.position += Vector3.right * 0.9f;
        Run.Place(spawner.instance.objects[0], 0.9f, 5f);
        Host.RunUntil(() => GM.dead);
        float clock = Clock.defaultTime;
        Host.RunUntil(() => !GM.dead);
        // After the crash the bike is put back at x = 0, and the clock keeps running, so more than
        // 1 s is lost.
        Assert.Equal(0f, Run.Player.position.x);
        Assert.True(Clock.defaultTime < clock - 1f);
        Assert.False(GM.instance.continueWindow.activeSelf);

        Run.Player.position += Vector3.right * 0.9f;
        Host.RunUntil(() => oneTwoThree.isGo);
        Run.Place(spawner.instance.objects[0], 0.9f, 5f, "101");
        Host.RunUntil(() => GM.dead);
        // Time running out while the bike is down does not open the continue window at once; it
        // waits until the bike has been put back at x = 0 and then stays open.
        Clock.defaultTime = 0.3f;
        Engine.Run(0.5f);
        Assert.True(Clock.IsTimeUp);
        Assert.False(GM.instance.continueWindow.activeSelf);
        Host.RunUntil(() => GM.instance.continueWindow.activeSelf);
        Assert.Equal(0f, Run.Player.position.x);
        Engine.Run(4.5f);
        Assert.True(GM.instance.continueWindow.activeSelf);
    }

    [Fact]
    public void TheClockPowerUpFreezesTheTimerAndTheCopComesForTheLaps()
    {
        Race(1);
        // Collecting the clock power-up keeps the clock unchanged for at least 3 s, and 8 s later
        // it is running again.
        PowerUpSpwaner.instance.PowerUpCollected("Clock");
        float frozen = Clock.defaultTime;
        Engine.Run(3f);
        Assert.Equal(frozen, Clock.defaultTime);
        Engine.Run(8f);
        Assert.True(Clock.defaultTime < frozen);

        // The Interceptor cop car's collider stays off until the bike passes z = 425.
        var cop = GameObject.Find("Interceptor");
        Assert.False(cop.GetComponent<BoxCollider>().enabled);
        Through(425f);
        Assert.True(cop.GetComponent<BoxCollider>().enabled);
    }
}
