/*
 * Runs a five-day login bonus streak whose state lives entirely in PlayerPrefs: the unlocked
 * button number, the next day to claim, whether a bonus is available, and the start and end of the
 * current wait window. Each time the panel is enabled or the app regains focus, the stored flags
 * and dates are loaded first, then the buttons are laid out, then elapsed days either unlock the
 * next button or reset the streak to day one. Claiming a day pays coins through refForMainmenu,
 * opens a new wait window and logs an analytics event. Update counts that window down and unlocks
 * the next button when it ends.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Firebase.Analytics;

public class DailyBonusScript : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key for the day index sent with claim analytics. Day1 resets it to 1 and Day5
    /// raises it by one, so repeated day-five claims report rising day numbers.
    /// </summary>
    private string daiyBonusDayCount = "DailyBonusCount";
    /// <summary>
    /// Unlocked button number, stored as a string and read with int.Parse everywhere, so it must
    /// hold digits. It starts at "1", rises by one when a wait window ends, and ManagingButtons
    /// caps it at "5" while a bonus is available.
    /// </summary>
    public string EnabledButton
    {
        get
        {
            return PlayerPrefs.GetString("EnabledButton");
        }
        set
        {
            PlayerPrefs.SetString("EnabledButton", value);
        }
    }
    /// <summary>
    /// Holds "True" or "False". HashKeyCheck treats a missing key as "True".
    /// </summary>
    public string BonusAvailable
    {
        get
        {
            return PlayerPrefs.GetString("BonusAvailable");
        }
        set
        {
            PlayerPrefs.SetString("BonusAvailable", value);
        }
    }
    /// <summary>
    /// Next day to claim. Claiming button n sets it to n + 1, so 6 means all five days were claimed
    /// and button five is offered again.
    /// </summary>
    public int DayCount
    {
        get
        {
            return PlayerPrefs.GetInt("DayCount");
        }
        set
        {
            PlayerPrefs.SetInt("DayCount", value);
        }
    }


    /// <summary>
    /// Start and end of the wait window after a claim, loaded from the DateInitialized_ keys. When
    /// those keys are absent they keep DateTime's default value, which makes GetDaysPassed reset
    /// the streak.
    /// </summary>
    private DateTime startDate;
    private DateTime endDate;
    private DateTime today;
    /// <summary>
    /// True while a claimed bonus is waiting for endDate. Update and the first half of
    /// GetDaysPassed only advance the streak when it is set.
    /// </summary>
    private bool isDailyBonusDispensed;
    public AudioClip buttonSound;
    public GameObject alertIcon;
    public Text timer;
    public GameObject[] buttons;
    /// <summary>
    /// Reward animations indexed by button. Index 4 also carries a Text component that shows the
    /// paid amount.
    /// </summary>
    public GameObject[] coinsDispensedAnimation;
    public GameObject BonusAvailableText, CountDownTimer;
    public Text totalCoinText;
    public mainMenu refForMainmenu;
    public Text todayText, tommorowText;

    /// <summary>
    /// Refreshes the coin total, then runs the full state reload each time the panel becomes
    /// active.
    /// </summary>
    void OnEnable()
    {
        // "#,##0" adds group separators and no decimals, e.g. 12345 shows as 12,345 under a
        // culture that groups with commas.
        totalCoinText.text = PlayerPrefs.GetInt("gems").ToString("#,##0");

        CallFunctionsWhenActive();
        Debug.Log("EnableOfDailyBonus +++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
    }

    public void UpdateCoins()
    {
        totalCoinText.text = PlayerPrefs.GetInt("gems").ToString("#,##0");
    }
    /// <summary>
    /// Each frame while a claimed bonus is waiting, this counts down to endDate. When the countdown
    /// goes negative it performs the same unlock as GetDaysPassed, without its date check.
    /// </summary>
    void Update()
    {
        //If the Dialy Bonus is dispensed,after the reset time has met the current date
        //The Daily Bonus is Again available for Use next day.
        if (isDailyBonusDispensed)
        {
            TimeSpan countDownTimer = endDate.Subtract(System.DateTime.Now);
            int total_Seconds = (int)countDownTimer.TotalSeconds;
            // Hours are not wrapped at 24, so 5400 seconds shows as 01:30:00 and 90000 seconds as
            // 25:00:00.
            string timerUI = string.Format("{0:00}:{1:00}:{2:00}", total_Seconds / 3600, (total_Seconds / 60) % 60, (total_Seconds) % 60);
            timer.text = timerUI;
            // The flag is cleared inside this block, so the unlock runs only once per window.
            if (countDownTimer.TotalSeconds < 0)
            {

                isDailyBonusDispensed = false;
                PlayerPrefs.SetString("isDailyBonusDispensed", "False");
                BonusAvailable = "True";

                alertIcon.SetActive(true);
                // BonusAvailable was just set to "True", so ManagingButtons caps a value above 5
                // at "5", and TextChange re-reads the capped value.
                EnabledButton = (int.Parse(EnabledButton) + 1).ToString();
                ManagingButtons(int.Parse(EnabledButton));
                TextChange(int.Parse(EnabledButton));
                // DayCount 6 means all five days were claimed. Buttons one to four stay marked as
                // dispensed and button five is offered again.
                if (DayCount == 6)
                {
                    DispensedDays(DayCount - 1);
                    ManagingButtons(5);
                    if (BonusAvailable == "False")
                    {
                        tommorowText.gameObject.SetActive(true);
                        todayText.gameObject.SetActive(false);
                    }
                    else
                    {
                        tommorowText.gameObject.SetActive(false);
                        todayText.gameObject.SetActive(true);
                    }
                }
                // Swaps the countdown for the available text.
                DailyBonusStatus("Available");


            }
        }
    }
    /// <summary>
    /// Unity passes true when the app gains focus. The reload then runs only if this panel's own
    /// object is active, which picks up days that passed while the app was in the background.
    /// </summary>
    void OnApplicationFocus(bool pauseStatus)
    {
        if (pauseStatus && this.gameObject.activeSelf)
        {
            CallFunctionsWhenActive();
            Debug.Log("OnApplicationFocus +++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
        }
    }
    /// <summary>
    /// Order matters. HashKeyCheck loads the dates and the dispensed flag that GetDaysPassed
    /// compares against. GetDaysPassed runs last, so an advance or reset overrides the layout
    /// EnabledButtonFunction just drew.
    /// </summary>
    void CallFunctionsWhenActive()
    {
        HashKeyCheck();
        EnabledButtonFunction();
        GetDaysPassed();
    }
    /// <summary>
    /// Restores the availability flag, alert icon and status text, then loads the wait-window dates
    /// and the dispensed flag from PlayerPrefs. A first run has no BonusAvailable key and is
    /// treated as available.
    /// </summary>
    void HashKeyCheck()
    {
        Debug.Log("44444444444444 DAYCOUNT " + DayCount);
        Debug.Log("44444444444444 EnabledButtonCount " + EnabledButton);

        if (!PlayerPrefs.HasKey("BonusAvailable"))
        {
            BonusAvailable = "True";
            DailyBonusStatus("Available");
            ShowAlertIcon();
        }
        else
        {
            if (BonusAvailable == "True")
            {
                ShowAlertIcon();
                DailyBonusStatus("Available");
            }
            else
            {
                UnShowAlertIcon();
                DailyBonusStatus("Dispensed");
            }
        }


        if (PlayerPrefs.HasKey("DateInitialized_End"))
        {
            // These strings were written with DateTime.ToString in SetStartDate and are parsed
            // back with the current culture. Only the End key is checked here, because
            // SetStartDate writes both keys together.
            endDate = Convert.ToDateTime(PlayerPrefs.GetString("DateInitialized_End"));
            startDate = Convert.ToDateTime(PlayerPrefs.GetString("DateInitialized_Start"));
            Debug.Log("*****************StartDate " + startDate);
            Debug.Log("*****************endDate " + endDate);
        }
        if (PlayerPrefs.HasKey("isDailyBonusDispensed"))
        {
            string str = PlayerPrefs.GetString("isDailyBonusDispensed");
            // Any stored text other than "True" clears the flag. A missing key leaves the field
            // unchanged.
            if (str == "True")
            {
                isDailyBonusDispensed = true;
            }
            else
            {
                isDailyBonusDispensed = false;
            }
        }

    }
    /// <summary>
    /// Lays out the buttons from the stored EnabledButton and DayCount. With no stored button, the
    /// streak starts at button one and day one.
    /// </summary>
    void EnabledButtonFunction()
    {
        if (!PlayerPrefs.HasKey("EnabledButton"))
        {
            EnabledButton = "1";
            TextChange(int.Parse(EnabledButton));
            DayCount = 1;
            PlayingBoxAnimations(DayCount);
            ManagingButtons(int.Parse(EnabledButton));

        }
        else
        {
            TextChange(int.Parse(EnabledButton));
            PlayingBoxAnimations(DayCount);
            // Equal values mean the unlocked button has not been claimed yet, since a claim sets
            // DayCount one past the button. For example, EnabledButton "3" with DayCount 3 enables
            // button three and marks buttons one and two as dispensed.
            if (EnabledButton == DayCount.ToString())
            {

                ManagingButtons(int.Parse(EnabledButton));
                DispensedDays(DayCount);

            }
            else if (DayCount != 6)
            {
                // A claim was made and is waiting. Buttons before DayCount are marked as dispensed
                // and none is enabled, e.g. DayCount 4 marks buttons one to three.
                DispensedDays(DayCount);
            }
            else if (BonusAvailable == "True")
            {
                // All five days were claimed and a new day is available. Buttons one to four stay
                // dispensed and button five becomes claimable again.
                DispensedDays(DayCount - 1);
                buttons[4].GetComponent<Button>().interactable = true;
                buttons[4].transform.FindChild("BonusAvailable").gameObject.SetActive(true);
            }
            else
            {
                // All five days were claimed and the window is still running, so all five buttons
                // show as dispensed.
                DispensedDays(DayCount);
                PlayingBoxAnimations(DayCount);
            }
        }

    }
    /// <summary>
    /// Compares today with the stored window to either unlock the next button or reset the streak.
    /// With a claim made on day D, reopening on day D + 1 after endDate unlocks the next button.
    /// Reopening on day D + 2 or later resets to button one. The second check runs even when no
    /// claim is waiting, so a bonus left unclaimed past the following day also resets the streak.
    /// </summary>
    void GetDaysPassed()
    {
        if (isDailyBonusDispensed)
        {
            TimeSpan countDownTimer = endDate.Subtract(System.DateTime.Now);
            if (countDownTimer.TotalSeconds < 0)
            {
                // Only a visit on the day right after the claim advances the streak. Later visits
                // fall through to the reset below.
                if (System.DateTime.Today.Date == startDate.AddDays(1).Date)
                {
                    isDailyBonusDispensed = false;
                    PlayerPrefs.SetString("isDailyBonusDispensed", "False");
                    DailyBonusStatus("Available");
                    ShowAlertIcon();


                    BonusAvailable = "True";

                    EnabledButton = (int.Parse(EnabledButton) + 1).ToString();
                    ManagingButtons(int.Parse(EnabledButton));
                    TextChange(int.Parse(EnabledButton));
                    if (DayCount == 6)
                    {
                        DispensedDays(DayCount - 1);
                        ManagingButtons(5);
                        PlayingBoxAnimations(DayCount);
                    }
                    Debug.Log("Day Completed");
                }
            }
        }
        // Also covers a first run: startDate still holds DateTime's default, so today is far past
        // it and the streak is initialised here.
        if (System.DateTime.Today.Date > startDate.AddDays(1).Date)
        {
            isDailyBonusDispensed = false;
            PlayerPrefs.SetString("isDailyBonusDispensed", "False");
            DailyBonusStatus("Available");
            BonusAvailable = "True";
            ShowAlertIcon();

            EnabledButton = "1";
            DayCount = 1;
            // Clears all five buttons before ManagingButtons enables button one.
            DispensedDays(0);
            ManagingButtons(int.Parse(EnabledButton));
            TextChange(int.Parse(EnabledButton));
            todayText.gameObject.SetActive(true);
            PlayingBoxAnimations(DayCount);

        }
    }

    /// <summary>
    /// Loads the stored window if both keys exist. Otherwise it starts a new window from today's
    /// midnight to the next midnight and stores it. Either way it marks a bonus as claimed and
    /// waiting.
    /// </summary>
    void SetStartDate()
    {
        if (PlayerPrefs.HasKey("DateInitialized_End") && PlayerPrefs.HasKey("DateInitialized_Start"))
        {
            endDate = Convert.ToDateTime(PlayerPrefs.GetString("DateInitialized_End"));
            startDate = Convert.ToDateTime(PlayerPrefs.GetString("DateInitialized_Start"));
        }
        else
        {



            // ManagingTasksAfterBonusDispended deletes both keys before calling here, so every
            // claim reaches this branch. The countdown therefore ends at the next midnight, not 24
            // hours after the claim.
            System.DateTime today = DateTime.Today;

            endDate = today.AddDays(1);
            startDate = today;
            PlayerPrefs.SetString("DateInitialized_Start", startDate.ToString());
            PlayerPrefs.SetString("DateInitialized_End", endDate.ToString());
        }


        isDailyBonusDispensed = true;
        PlayerPrefs.SetString("isDailyBonusDispensed", "True");

    }
    /// <summary>
    /// Claim handler for a day button, chosen by the GameObject's name "Day1" to "Day5". Any other
    /// name only plays the sound and hides the alert icon. Each case pays its coin amount, starts a
    /// new wait window, activates that day's reward animation, sets DayCount one past the button,
    /// redraws the buttons and logs an analytics event.
    /// </summary>
    public void DailyBonusDispensed(GameObject buttonPressed)
    {
        refForMainmenu.PlayBonusClaimedSound();
        switch (buttonPressed.name)
        {
            case "Day1":
                // Day1 restarts the analytics day index at 1.
                PlayerPrefs.SetInt(daiyBonusDayCount, 1);
                refForMainmenu.AddDailyBonusToFinalCoins(50);
                ManagingTasksAfterBonusDispended();

                coinsDispensedAnimation[0].SetActive(true);
                DayCount = 2;

                PlayingBoxAnimations(DayCount);

                DispensedDays(DayCount);

                Parameter[] usePara = {
                        new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId,FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
                        new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
                        new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
                        new Parameter("BonusDay","1"),
                        new Parameter("ClaimedAmount","50")
                    };

                FirebaseAnalytics.LogEvent("Day1Claimed", usePara);
                break;
            case "Day2":
                PlayerPrefs.SetInt(daiyBonusDayCount, 4);
                refForMainmenu.AddDailyBonusToFinalCoins(75);
                ManagingTasksAfterBonusDispended();
                coinsDispensedAnimation[1].SetActive(true);
                DayCount = 3;

                PlayingBoxAnimations(DayCount);

                DispensedDays(DayCount);

                Parameter[] usePara2 = {
                        new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId,FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
                        new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
                        new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
                         new Parameter("BonusDay","2"),
                        new Parameter("ClaimedAmount","75")
                    };

                FirebaseAnalytics.LogEvent("Day2Claimed", usePara2);
                break;
            case "Day3":
                PlayerPrefs.SetInt(daiyBonusDayCount, 4);
                refForMainmenu.AddDailyBonusToFinalCoins(100);
                ManagingTasksAfterBonusDispended();
                coinsDispensedAnimation[2].SetActive(true);
                DayCount = 4;


                PlayingBoxAnimations(DayCount);

                DispensedDays(DayCount);


                Parameter[] usePara3 = {
                        new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId,FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
                        new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
                        new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
                         new Parameter("BonusDay","3"),
                        new Parameter("ClaimedAmount","100")
                    };

                FirebaseAnalytics.LogEvent("Day3Claimed", usePara3);
                break;
            case "Day4":
                PlayerPrefs.SetInt(daiyBonusDayCount, 4);
                refForMainmenu.AddDailyBonusToFinalCoins(125);

                ManagingTasksAfterBonusDispended();
                coinsDispensedAnimation[3].SetActive(true);
                DayCount = 5;


                PlayingBoxAnimations(DayCount);

                DispensedDays(DayCount);


                Parameter[] usePara4 = {
                        new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId,FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
                        new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
                        new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
                         new Parameter("BonusDay","4"),
                        new Parameter("ClaimedAmount","125")
                    };

                FirebaseAnalytics.LogEvent("Day4Claimed", usePara4);
                break;
            case "Day5":

                // Each day-five claim raises the stored index by one. For example, a stored 5
                // becomes 6, and the event below is logged as Day6Claimed with BonusDay 6.
                int tempIndexForDayCountAtInfrastructure = PlayerPrefs.GetInt(daiyBonusDayCount) + 1;
                PlayerPrefs.SetInt(daiyBonusDayCount, tempIndexForDayCountAtInfrastructure);


                int tempCoinCount = 200;
                refForMainmenu.AddDailyBonusToFinalCoins(tempCoinCount);

                ManagingTasksAfterBonusDispended();
                coinsDispensedAnimation[4].GetComponent<Text>().text = "+" + tempCoinCount.ToString();
                // Deactivating before activating makes the object go through enabling again, even
                // if it is still active from an earlier claim.
                coinsDispensedAnimation[4].SetActive(false);
                coinsDispensedAnimation[4].SetActive(true);
                // DayCount 6 marks all five buttons as dispensed below and triggers the
                // repeat-day-five handling elsewhere.
                DayCount = 6;

                DispensedDays(DayCount);

                Parameter[] usePara5 = {
                        new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId,FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
                        new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
                        new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
                        new Parameter("BonusDay",tempIndexForDayCountAtInfrastructure.ToString()),//this is needed to track if the user watches more than 5 Days
                        new Parameter("ClaimedAmount","200")
                    };

                FirebaseAnalytics.LogEvent("Day" + tempIndexForDayCountAtInfrastructure.ToString() + "Claimed", usePara5);
                break;
            default:
                break;

        }
        // Hidden after every claim, because no bonus is pending until the next window ends.
        UnShowAlertIcon();
    }

    /// <summary>
    /// With a value of 6, hides button five's dispensed marker and moves tommorowText onto that
    /// button. It then shows tommorowText while waiting, or todayText when a bonus is available.
    /// </summary>
    void PlayingBoxAnimations(int number)
    {
        if (number <= 5)
        {
            if (number == 5 && EnabledButton == "4")
            {
                return;
            }
            for (int i = 0; i < 4; i++)
            {
                if (i == number - 1)
                {
                    continue;
                }
            }
        }
        else if (number == 6)
        {
            buttons[4].transform.FindChild("BonusDispensed").gameObject.SetActive(false);
            tommorowText.transform.SetParent(buttons[4].transform, false);
            if (BonusAvailable == "False")
            {
                tommorowText.gameObject.SetActive(true);
                todayText.gameObject.SetActive(false);
            }
            else
            {
                tommorowText.gameObject.SetActive(false);
                todayText.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Runs on every claim. Deleting the stored window first forces SetStartDate to create a fresh
    /// one. The status text then switches to the countdown and the bonus is marked unavailable.
    /// </summary>
    void ManagingTasksAfterBonusDispended()
    {
        PlayerPrefs.DeleteKey("DateInitialized_End");
        PlayerPrefs.DeleteKey("DateInitialized_Start");
        SetStartDate();
        DailyBonusStatus("Dispensed");
        BonusAvailable = "False";
    }

    /// <summary>
    /// Switches between the countdown and the available text. Any other string changes nothing.
    /// </summary>
    void DailyBonusStatus(string status)
    {
        switch (status)
        {
            case "Dispensed":
                CountDownTimer.SetActive(true);
                BonusAvailableText.SetActive(false);
                break;
            case "Available":
                BonusAvailableText.SetActive(true);
                CountDownTimer.SetActive(false);
                break;
        }
    }
    //This Function is Used to execute after every daily bonus dispense..
    void ManagingButtons(int count)
    {
        // Enables only the button numbered count and shows its available marker. Other buttons are
        // left as they are, so DispensedDays handles the earlier ones. A count above 5 while a
        // bonus is available is capped: 6 becomes 5, and EnabledButton is stored as "5".
        if (count > 5 && BonusAvailable == "True")
        {
            EnabledButton = "5";
            count = int.Parse(EnabledButton);
        }
        for (int i = 1; i <= 5; i++)
        {
            if (i == count)
            {
                buttons[i - 1].GetComponent<Button>().interactable = true;
                if (count != 5)
                {
                    buttons[i - 1].transform.FindChild("BonusAvailable").gameObject.SetActive(true);
                }
                else
                {
                    // Button five can still show the dispensed marker set by DispensedDays(6), so
                    // that marker is hidden before the available marker appears.
                    buttons[i - 1].transform.FindChild("BonusDispensed").gameObject.SetActive(false);
                    buttons[4].transform.FindChild("BonusAvailable").gameObject.SetActive(true);
                }
            }
        }
    }
    //This Function is Used to execute after the daily bonus is dispensed...
    void DispensedDays(int count)
    {
        // Zero disables all five buttons and clears every marker, as used for a streak reset.
        // Otherwise buttons 1 to count - 1 become non-interactable with the dispensed marker, e.g.
        // count 3 marks buttons one and two, and 6 marks all five. Buttons from count upward are
        // left unchanged.
        if (count == 0)
        {
            for (int i = 1; i <= 5; i++)
            {
                buttons[i - 1].GetComponent<Button>().interactable = false;
                buttons[i - 1].transform.FindChild("BonusAvailable").gameObject.SetActive(false);
                buttons[i - 1].transform.FindChild("BonusDispensed").gameObject.SetActive(false);
            }
        }
        else
        {
            for (int i = 1; i <= 5; i++)
            {
                if (i <= count - 1)
                {
                    buttons[i - 1].GetComponent<Button>().interactable = false;
                    buttons[i - 1].transform.FindChild("BonusAvailable").gameObject.SetActive(false);
                    buttons[i - 1].transform.FindChild("BonusDispensed").gameObject.SetActive(true);
                }
            }

            if (count - 1 == 5)
            {

                return;


            }
        }
    }
    //This function is used to generate Random Number Based On Probability
    int RandomNumberBasedOnProbability()
    {
        // Returns the value of the last UnityEngine.Random.Range(1, 100) call, which SurpriseChest
        // maps onto reward bands.
        int RandomNumber = 0;
        for (int i = 0; i < 1000000; i++)
        {
            RandomNumber = UnityEngine.Random.Range(1, 100);
        }
        return RandomNumber;
    }
    //This function attributes value to the sixth day based on probability using RandomNumberBasedOnProbability function...
    public int SurpriseChest()
    {
        // Picks a reward band using cumulative thresholds on the drawn number: up to 50, up to 70,
        // up to 80, up to 90, up to 95, then everything above. For example, 85 is past 80 but
        // within 90, so it returns 2300.
        int RandomNumber = RandomNumberBasedOnProbability();
        Debug.Log("RandomNumber Generated = " + RandomNumber);
        if (RandomNumber <= 50)
        {
            Debug.Log("1500 to 1900");
            int value = UnityEngine.Random.Range(15, 19);
            Debug.Log("So " + value * 100);
            return value * 100;
        }
        else if (RandomNumber <= 70)
        {
            Debug.Log("2000 to 2100 ");
            int value = UnityEngine.Random.Range(20, 21);
            Debug.Log("So " + value * 100);
            return value * 100;

        }
        else if (RandomNumber <= 80)
        {
            Debug.Log("2200");

            return 2200;
        }
        else if (RandomNumber <= 90)
        {
            Debug.Log("2300");

            return 2300;
        }
        else if (RandomNumber <= 95)
        {
            Debug.Log("2400");
            return 2400;
        }
        else
        {
            Debug.Log("2500");
            return 2500;

        }
    }
    /// <summary>
    /// Moves todayText under button number and tommorowText under the following button. For 5 there
    /// is no following button, so tommorowText is hidden, and larger numbers change nothing. number
    /// must be at least 1 because it indexes buttons[number - 1]; for example, 2 puts todayText on
    /// button two and tommorowText on button three.
    /// </summary>
    public void TextChange(int number)
    {
        if (number < 5)
        {
            todayText.transform.SetParent(buttons[number - 1].transform, false);
            tommorowText.transform.SetParent(buttons[number].transform, false);
            tommorowText.gameObject.SetActive(true);
        }
        else if (number == 5)
        {
            todayText.transform.SetParent(buttons[number - 1].transform, false);
            tommorowText.gameObject.SetActive(false);

        }
    }

    public void DisablingAllCoinDispensingAnimations()
    {
        foreach (GameObject item in coinsDispensedAnimation)
        {
            item.SetActive(false);
        }
    }

    /// <summary>
    /// Logs the close event with the same user and session parameters as the claim events, then
    /// hides only the first child. This component's own object stays active, so Update keeps
    /// running the countdown.
    /// </summary>
    public void CloseDailyBonusWindow()
    {
        Parameter[] usePara = {
                new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId,FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
                new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
                new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
            };
        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.dailyBonusCloseClicked, usePara);
        transform.GetChild(0).gameObject.SetActive(false);
    }

    void ShowAlertIcon()
    {
        alertIcon.SetActive(true);
    }

    void UnShowAlertIcon()
    {
        alertIcon.SetActive(false);
    }
}
