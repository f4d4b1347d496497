/*
 * Runs the bike-selection menu scene. Start restores the saved bike, game mode and sub-mode
 * choices from PlayerPrefs, and movePlayer slides a row of bike models left or right with iTween.
 * UnlockBikesPressed spends the "gems" balance on locked bikes 3 to 5. After a bike is confirmed,
 * animator states carry the view from bikes to a game-mode window and then to a sub-mode window.
 * Invoke callbacks fire 0.83 s later and set the flags that Update reads for the Escape key. The
 * fields current, isGameModeDisplayed, isTimerSubModeDisplayed and isTransistionInProcess are the
 * shared state, and several handlers log Firebase Analytics events with the same user, session and
 * session-count parameters.
 */
using System.Collections;
using Firebase.Analytics;
using static NewAdmob;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu controller for the scene; other scripts can reach the first loaded copy through the static
/// instance.
/// </summary>
public class playerSelect : MonoBehaviour
{
    /// <summary>
    /// The chosen value is kept both in gameMode and as the matching string under the "GameMode"
    /// PlayerPrefs key, both written by GameModeImagesClicked.
    /// </summary>
    public enum GameMode
    {
        EndlessMode,
        TimeMode
    }

    /// <summary>
    /// Assigned in Awake only while still null, so a second copy never replaces the first.
    /// </summary>
    public static playerSelect instance;
    public GameObject dailyBonusWindow;
    public GameObject storeWindow;
    public Text totalCoinText;
    public AudioClip bonusClaimed;
    public AudioClip closeButton;
    public AudioClip buttonClicked;
    public GameObject unlockBG;
    public Button raceButton;
    /// <summary>
    /// Drives every window change by playing named states: forward and backward interface changes,
    /// sub-mode changes, and the idle sub-mode state used at Start.
    /// </summary>
    public Animator transistionOfWindows;
    /// <summary>
    /// Start copies this into players, which is the transform that movePlayer tweens and Start
    /// snaps to a saved position.
    /// </summary>
    public GameObject playersParent;
    public GameObject UpgradeBars;
    public GameObject UpgradeButtons;
    public GameObject platform;
    public Button prevOfBikeSelection;
    public Button nextOfBikeSelection;
    /// <summary>
    /// BikeUpgradeValues receives the 1-based bike number (current), so it must accept 1 to 5.
    /// </summary>
    public BikeUpgrade refForBikeUpgradeScript;
    public Transform subMenuParent;
    /// <summary>
    /// Timer sub-mode sprite arrays are indexed by sub-mode number minus one; ChangeSubModeSprites
    /// walks defaultImagesOfSubModes.Length, so subModes and clickedImagesOfSubModes need at least
    /// that many entries.
    /// </summary>
    public Sprite[] defaultImagesOfSubModes;
    public Sprite[] clickedImagesOfSubModes;
    /// <summary>
    /// Same layout for the Endless sub-modes, driven by ChangeSubModeSpritesforEndlessMode and
    /// persisted under "SelectedSubMode_EndlessMode".
    /// </summary>
    public Sprite[] defaultImagesOfSubModes_EndlessMode;
    public Sprite[] clickedImagesOfSubModes_EndlessMode;
    /// <summary>
    /// Each entry's first child is hidden once the preceding timer sub-mode is recorded as
    /// finished; SubMenuOfTimeModeClicked reads indices 1 to 3.
    /// </summary>
    public Image[] subModes;
    public Image[] subModes_EndlessMode;
    public GameObject playButtonGameMode;
    public GameObject nextButtonGameMode;
    public GameObject EndlessMode_SubModeScreen;
    public GameObject TimerMode_SubModeScreen;
    public GameMode gameMode;
    public Image endLessModeImage;
    public Image timeModeImage;

    /// <summary>
    /// X positions of the bike row, one per bike; bike n uses pos[n - 1], so bike 3 sits at -60 and
    /// bike 4 at -86.21. The array length is also the upper bound for current.
    /// </summary>
    private readonly float[] pos = {0f, -30f, -60f, -86.21f, -116.7f};
    private readonly float pos2 = -30f;
    private readonly float pos3 = -60f;

    private readonly float pos4 = -90f;
    private readonly float pos5 = -120f;
    private float pos1;
    private GameObject players;
    private string player1;
    private string player2;
    private Vector3 playersPos;
    /// <summary>
    /// 1-based bike index, kept within 1 to pos.Length by movePlayer.
    /// </summary>
    private int current = 1;
    private string heading = string.Empty;
    /// <summary>
    /// Prices in the "gems" currency, checked with &gt;= in UnlockBikesPressed and shown on the
    /// unlock panel by movePlayer.
    /// </summary>
    private int bike3Cost = 4000;
    private int bike4Cost = 8000;
    private int bike5Cost = 15000;
    /// <summary>
    /// These three flags decide what Escape does in Update; they are set only by the Invoke
    /// callbacks and the back-button handlers.
    /// </summary>
    private bool isGameModeDisplayed;
    private bool isTimerSubModeDisplayed;
    private bool isTransistionInProcess;

    /// <summary>
    /// Runs before Start, so instance is ready before any other script's Start looks it up.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
            instance = this;
    }

    // Use this for initialization
    private void Start()
    {
        // Re-highlights the saved Endless sub-mode, or sub-mode 1 on first launch; the call also
        // saves the value back.
        if (PlayerPrefs.HasKey("SelectedSubMode_EndlessMode"))
        {
            ChangeSubModeSpritesforEndlessMode(PlayerPrefs.GetInt("SelectedSubMode_EndlessMode"));
        }
        else
        {
            ChangeSubModeSpritesforEndlessMode(1);
        }


        // After a finished timer game the scene opens straight on the sub-mode window: bike models
        // hidden, idle sub-mode animator state, and Time mode selected.
        if (PlayerPrefs.GetString("isTimerModeGameFinished") == "True" &&
            PlayerPrefs.HasKey("isTimerModeGameFinished"))
        {
            DisablePlayerAttributes();
            transistionOfWindows.Play("ForwardSubmode_Ideal");
            GameModeImagesClicked(1);
            // With every timer sub-mode finished, each first child is hidden and sub-mode 1 is
            // highlighted.
            if (PlayerPrefs.GetInt("isExperteModeFinished") == 1)
            {
                Debug.Log("ChangeSubModeSprites to back 1");
                for (var i = 0; i < subModes.Length; i++)
                    subModes[i].transform.GetChild(0).gameObject.SetActive(false);
                ChangeSubModeSprites(1);
            }
            else
            {
                // This runs while "isTimerModeGameFinished" is still "True", so
                // SubMenuOfTimeModeClicked moves the selection to the highest unlocked sub-mode.
                // The flag must stay set until after this call, which is why the reset comes next.
                SubMenuOfTimeModeClicked(1);
            }
            // Cleared so the next normal entry into the scene takes the other branch.
            PlayerPrefs.SetString("isTimerModeGameFinished", "False");
        }
        else
        {
            // A normal entry defaults to Endless mode.
            GameModeImagesClicked(0);
            // First run seeds both sub-mode keys with 1, so the GetInt at the next step reads 1
            // instead of the missing-key default 0.
            if (!PlayerPrefs.HasKey("SelectedSubMode"))
            {
                PlayerPrefs.SetInt("SelectedSubMode", 1);
                PlayerPrefs.SetInt("PreviouslyUnlockedSelectedSubMode", 1);
            }
            if (PlayerPrefs.GetInt("isExperteModeFinished") == 1)
            {
                Debug.Log("ChangeSubModeSprites to back 2");
                for (var i = 0; i < subModes.Length; i++)
                    subModes[i].transform.GetChild(0).gameObject.SetActive(false);
                ChangeSubModeSprites(1);
            }
            else
            {
                // Restores the last unlocked timer sub-mode and refreshes the first-child
                // visibility and highlight to match.
                SubMenuOfTimeModeClicked(PlayerPrefs.GetInt("PreviouslyUnlockedSelectedSubMode"));
            }
        }

        // First run creates the four completion flags as 0; the checks above already read 0 from
        // missing keys, so they behave the same either way.
        if (!PlayerPrefs.HasKey("isBeginnerModeFinished"))
        {
            PlayerPrefs.SetInt("isBeginnerModeFinished", 0);
            PlayerPrefs.SetInt("isNoviceModeFinished", 0);
            PlayerPrefs.SetInt("isIntermediateModeFinished", 0);
            PlayerPrefs.SetInt("isExperteModeFinished", 0);
        }

        // Names this screen in Firebase Analytics; the screen name comes from
        // FirebaseEventDecider.
        FirebaseAnalytics.SetCurrentScreen(FirebaseEventDecider.firebaseEventDeciderInstance.playerSelectionScreen,
            null);

        // Seeds the purchase flags as the string "False". movePlayer and NextButtonClicked treat
        // only that exact string as locked, and UnlockBikesPressed also needs the key to exist.
        if (!PlayerPrefs.HasKey("Bike3Bought"))
        {
            PlayerPrefs.SetString("Bike3Bought", "False");
            PlayerPrefs.SetString("Bike4Bought", "False");
            PlayerPrefs.SetString("Bike5Bought", "False");
        }
        // Resets the time scale to 1 so the Invoke delays and tweens in this scene run at normal
        // speed.
        Time.timeScale = 1;
        // Only the value 1 unmutes; a missing key reads as 0 and mutes this object's AudioSource.
        if (PlayerPrefs.GetInt("audioLis") == 1)
        {
            gameObject.GetComponent<AudioSource>().mute = false;
        }
        else
        {
            gameObject.GetComponent<AudioSource>().mute = true;
        }
        MySingleton.Instance.PlayBGMBasedOnScenes();
        // Group-separated format, so 12345 is shown as "12,345" under the current culture.
        totalCoinText.text = PlayerPrefs.GetInt("gems").ToString("#,##0");
        players = playersParent;

        // The banner is requested unless the purchase-status key, whose name comes from
        // InAppStatus, holds "True".
        if (PlayerPrefs.GetString(InAppStatus.playerPrefInstance.inAppPurchaseStatus) != "True")
            Admob.ShowBanner();

        // playerNum is written only by NextButtonClicked from current, so it stays within 1 to 5.
        // The row is snapped without a tween; for example, 4 places it at x = -86.21.
        if (PlayerPrefs.HasKey("playerNum"))
        {
            current = PlayerPrefs.GetInt("playerNum");
            playersPos = players.transform.position;
            playersPos.x = pos[current - 1];
            players.transform.position = playersPos;
            refForBikeUpgradeScript.BikeUpgradeValues(current);
        }
        else
        {
            refForBikeUpgradeScript.BikeUpgradeValues(1);
        }
    }

    // Update is called once per frame
    private void Update()
    {
        // Escape is ignored during a window transition; otherwise the innermost open layer closes
        // first: sub-mode window, then game-mode window, then store, and with none open the first
        // scene in the build loads.
        if (Input.GetKeyUp(KeyCode.Escape) && !isTransistionInProcess)
            if (storeWindow.activeSelf == false && isGameModeDisplayed == false && isTimerSubModeDisplayed == false)
            {
                Application.LoadLevel(0);
            }
            else if(isTimerSubModeDisplayed == true)
            {
                BackButtonInSubModeClicked();
            }
            else if(isGameModeDisplayed == true)
            {
                BackButtonClickedInGameModeWindow();
            }
            else if (storeWindow.activeSelf == true)
            {
                storeWindow.GetComponent<InAppPurchaseWindowManager>().CloseWindow();
            }
                
    }

    /// <summary>
    /// Each arrow button calls movePlayer with its direction string.
    /// </summary>
    public void NextButton()
    {
        movePlayer("Forward");
    }

    public void PreviousButton()
    {
        movePlayer("Backward");
    }

    /// <summary>
    /// Starts the fade-and-load coroutine by name.
    /// </summary>
    public void RaceButton()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClicked);
        StartCoroutine("LoadNextLevel");
    }

    private IEnumerator LoadNextLevel()
    {
        // BeginFade(1) returns the fade length, and the scene waits that long before loading
        // "gamePlay".
        float fadeTime = LocalizationManager.instance.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        Application.LoadLevel("gamePlay");
    }

    /// <summary>
    /// Logs the back-button event, then loads the first scene in the build.
    /// </summary>
    public void BackButton()
    {
        // analytics 
        Firebase.Analytics.Parameter[] BackButtonParam =
        {
            new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId,
                FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
            new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId,
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
            new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount,
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue)
        };
        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.backButtonClicked,
            BackButtonParam);
        //analyics end

        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClicked);
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Steps current once in the given direction, clamped to 1 to pos.Length, and tweens the row
    /// over 1 second. It then shows either the unlock panel or the upgrade buttons for the
    /// resulting bike. Example: current 2 with "Forward" gives current 3 and x = -60; if
    /// Bike3Bought is "False", the panel appears showing "4000". At either end the move is skipped
    /// but the panel and upgrade values are still refreshed.
    /// </summary>
    private void movePlayer(string status)
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClicked);
        if (status == "Forward")
        {
            if (current < pos.Length)
            {
                current++;
                playersPos = players.transform.position;
                playersPos.x = pos[current - 1];
                iTween.MoveTo(players, playersPos, 1);
            }
        }
        else if (status == "Backward")
        {
            if (current > 1)
            {
                current--;
                playersPos = players.transform.position;
                playersPos.x = pos[current - 1];
                iTween.MoveTo(players, playersPos, 1);
            }
        }

        // Only bikes 3 to 5 can be locked; bikes 1 and 2 always fall to the final else branch.
        if (current == 3)
        {
            if (PlayerPrefs.GetString("Bike3Bought") == "False")
            {
                unlockBG.SetActive(true);
                UpgradeButtons.SetActive(false);
                // The price text lives at the unlock panel's child 1, then that child's child 0.
                unlockBG.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = bike3Cost.ToString();
            }
            else
            {
                UpgradeButtons.SetActive(true);
                unlockBG.SetActive(false);
            }
        }
        else if (current == 4)
        {
            if (PlayerPrefs.GetString("Bike4Bought") == "False")
            {
                unlockBG.SetActive(true);
                UpgradeButtons.SetActive(false);
                unlockBG.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = bike4Cost.ToString();
            }
            else
            {
                UpgradeButtons.SetActive(true);
                unlockBG.SetActive(false);
            }
        }
        else if (current == 5)
        {
            if (PlayerPrefs.GetString("Bike5Bought") == "False")
            {
                unlockBG.SetActive(true);
                UpgradeButtons.SetActive(false);
                unlockBG.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = bike5Cost.ToString();
            }
            else
            {
                UpgradeButtons.SetActive(true);
                unlockBG.SetActive(false);
            }
        }
        else
        {
            UpgradeButtons.SetActive(true);
            unlockBG.SetActive(false);
        }
       
        // Refreshes the upgrade bars for the bike now in view.
        refForBikeUpgradeScript.BikeUpgradeValues(current);
    }

    /// <summary>
    /// Saves the new total at once, then counts the label from the old value up to the new one over
    /// 1 second. Example: 1000 gems plus a sum of 250 saves 1250 while the text animates from 1,000
    /// to 1,250.
    /// </summary>
    public void AddDailyBonusToFinalCoins(int sum)
    {
        var init = PlayerPrefs.GetInt("gems");
        var final = init + sum;
        PlayerPrefs.SetInt("gems", final);
        iTween.ValueTo(gameObject, iTween.Hash("from", init, "to", final, "time", 1f, "oncomplete",
            "OnCompleteAnimation", "onupdatetarget", gameObject, "OnCompleteTarget", gameObject, "onupdate",
            "UpdateScore", "easetype", iTween.EaseType.linear));
    }

    /// <summary>
    /// iTween reaches this by name through the "onupdate" entry each tween step.
    /// </summary>
    private void UpdateScore(int value)
    {
        totalCoinText.text = value.ToString("#,##0");
    }

    private void OnCompleteAnimation()
    {
        Debug.Log("CoinAddingAnimationCompleted");
    }

    /// <summary>
    /// The value argument is unused; the label is simply reread from the saved "gems" balance.
    /// </summary>
    public void AddDailyBonusToFinalCoinsFromInApp(int value)
    {
        totalCoinText.text = PlayerPrefs.GetInt("gems").ToString("#,##0");
    }

    /// <summary>
    /// Plays the click sound and forwards the product value to InAppPurchaser.
    /// </summary>
    public void BuyCoins(int value)
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClicked);
        InAppPurchaser.purchaserInstance.BuyConsumable(value);
    }

    /// <summary>
    /// Delegates the ad-removal purchase to InAppPurchaser.
    /// </summary>
    public void RemoveAds()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClicked);
        InAppPurchaser.purchaserInstance.RemoveAdvertisement();
    }

    /// <summary>
    /// Delegates restoring earlier purchases to InAppPurchaser.
    /// </summary>
    public void RestoreAds()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClicked);
        InAppPurchaser.purchaserInstance.RestorePurchases();
    }


    /// <summary>
    /// Logs the attempt with the balance before any purchase, then tries to buy the bike in view. A
    /// bike outside 3 to 5, or one already bought, produces only that log. Example: 5000 gems on
    /// bike 4 (cost 8000) only triggers NotEnoughCoins; on bike 3 the balance becomes 1000.
    /// </summary>
    public void UnlockBikesPressed()
    {
        var selectedBike = current;
        var gemsCount = PlayerPrefs.GetInt("gems");

        //analytics 
        Firebase.Analytics.Parameter[] UnlockBikesParam =
        {
            new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId,
                FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
            new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId,
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
            new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount,
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
            new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.unlockBike,
                "Bike" + selectedBike),
            new Firebase.Analytics.Parameter("Current_Coins", gemsCount)
        };
        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.unlockBike, UnlockBikesParam);
        //analytics end

        if (selectedBike == 3)
        {
            // The key must exist and read exactly "False"; Start seeds it on first run.
            if (PlayerPrefs.HasKey("Bike3Bought") && PlayerPrefs.GetString("Bike3Bought") == "False")
            {
                // The comparison is >=, so a balance exactly equal to the cost is accepted and
                // leaves 0.
                if (PlayerPrefs.GetInt("gems") >= bike3Cost)
                {
                    // The flag is saved before the gems are deducted, and both are written to
                    // PlayerPrefs in the same call.
                    PlayerPrefs.SetString("Bike3Bought", "True");
                    var totalAmount = PlayerPrefs.GetInt("gems");
                    totalAmount = totalAmount - bike3Cost;
                    PlayerPrefs.SetInt("gems", totalAmount);
                    unlockBG.SetActive(false);
                    var gemsCount2 = PlayerPrefs.GetInt("gems");

                    //analytics 
                    Firebase.Analytics.Parameter[] succesfullyUnlockedBikeParam =
                    {
                        new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId,
                            FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
                        new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId,
                            FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
                        new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount,
                            FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
                        new Firebase.Analytics.Parameter(
                            FirebaseEventDecider.firebaseEventDeciderInstance.bikeSelected, "Bike3"),
                        new Firebase.Analytics.Parameter("Current_Coins", gemsCount2)
                    };
                    FirebaseAnalytics.LogEvent(
                        FirebaseEventDecider.firebaseEventDeciderInstance.succesfullyUnlockedBike,
                        succesfullyUnlockedBikeParam);
                    //analytics end

                    MNUseExample.instance.BikeBought();

                    // The purchase hides the unlock panel, so the upgrade buttons are shown and
                    // the bars refreshed for this bike.
                    UpgradeButtons.SetActive(true);
                    refForBikeUpgradeScript.BikeUpgradeValues(current);

                    // Adds one step to the incremental achievement only when achievements are
                    // active, the local user is authenticated and _Unlock3Bikes is false.
                    if (AchievementsHolder.instance.isAchievementsAreActive && Social.localUser.authenticated &&
                        !AchievementsHolder.instance._Unlock3Bikes)
                        AchievementsHolder.instance.UnlockIncrementalAchievements(
                            "YOUR_ACHIEVEMENT_ID", 1);
                }
                else
                {
                    MNUseExample.instance.NotEnoughCoins();
                }
            }
        }
        else if (selectedBike == 4)
        {
            // Same purchase steps as bike 3, using Bike4Bought and bike4Cost.
            if (PlayerPrefs.HasKey("Bike4Bought") && PlayerPrefs.GetString("Bike4Bought") == "False")
            {
                if (PlayerPrefs.GetInt("gems") >= bike4Cost)
                {
                    PlayerPrefs.SetString("Bike4Bought", "True");
                    var totalAmount = PlayerPrefs.GetInt("gems");
                    totalAmount = totalAmount - bike4Cost;
                    PlayerPrefs.SetInt("gems", totalAmount);
                    unlockBG.SetActive(false);

                    var gemsCount2 = PlayerPrefs.GetInt("gems");
                    //analytics 
                    Firebase.Analytics.Parameter[] succesfullyUnlockedBikeParam =
                    {
                        new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId,
                            FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
                        new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId,
                            FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
                        new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount,
                            FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
                        new Firebase.Analytics.Parameter(
                            FirebaseEventDecider.firebaseEventDeciderInstance.bikeSelected, "Bike4"),
                        new Firebase.Analytics.Parameter("Current_Coins", gemsCount2)
                    };
                    FirebaseAnalytics.LogEvent(
                        FirebaseEventDecider.firebaseEventDeciderInstance.succesfullyUnlockedBike,
                        succesfullyUnlockedBikeParam);
                    //analytics end

                    MNUseExample.instance.BikeBought();

                    UpgradeButtons.SetActive(true);
                    refForBikeUpgradeScript.BikeUpgradeValues(current);

                    if (AchievementsHolder.instance.isAchievementsAreActive && Social.localUser.authenticated &&
                        !AchievementsHolder.instance._Unlock3Bikes)
                        AchievementsHolder.instance.UnlockIncrementalAchievements(
                            "YOUR_ACHIEVEMENT_ID", 1);
                }
                else
                {
                    MNUseExample.instance.NotEnoughCoins();
                }
            }
        }
        else if (selectedBike == 5)
        {
            // Same purchase steps again, using Bike5Bought and bike5Cost.
            if (PlayerPrefs.HasKey("Bike5Bought") && PlayerPrefs.GetString("Bike5Bought") == "False")
            {
                if (PlayerPrefs.GetInt("gems") >= bike5Cost)
                {
                    PlayerPrefs.SetString("Bike5Bought", "True");
                    var totalAmount = PlayerPrefs.GetInt("gems");
                    totalAmount = totalAmount - bike5Cost;
                    PlayerPrefs.SetInt("gems", totalAmount);
                    unlockBG.SetActive(false);

                    var gemsCount2 = PlayerPrefs.GetInt("gems");
                    //analytics 
                    Firebase.Analytics.Parameter[] succesfullyUnlockedBikeParam =
                    {
                        new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId,
                            FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
                        new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId,
                            FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
                        new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount,
                            FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
                        new Firebase.Analytics.Parameter(
                            FirebaseEventDecider.firebaseEventDeciderInstance.bikeSelected, "Bike5"),
                        new Firebase.Analytics.Parameter("Current_Coins", gemsCount2)
                    };
                    FirebaseAnalytics.LogEvent(
                        FirebaseEventDecider.firebaseEventDeciderInstance.succesfullyUnlockedBike,
                        succesfullyUnlockedBikeParam);
                    //analytics end

                    MNUseExample.instance.BikeBought();

                    UpgradeButtons.SetActive(true);
                    refForBikeUpgradeScript.BikeUpgradeValues(current);

                    if (AchievementsHolder.instance.isAchievementsAreActive && Social.localUser.authenticated &&
                        !AchievementsHolder.instance._Unlock3Bikes)
                        AchievementsHolder.instance.UnlockIncrementalAchievements(
                            "YOUR_ACHIEVEMENT_ID", 1);
                }
                else
                {
                    MNUseExample.instance.NotEnoughCoins();
                }
            }
        }
    }


    //store window
    public void EnableStoreWindow()
    {
        //analytics 
        Firebase.Analytics.Parameter[] EnableStoreWindowParam =
        {
            new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId,
                FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
            new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId,
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
            new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount,
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue)
        };
        // Logs the store-opening event; the window is later closed through
        // InAppPurchaseWindowManager.CloseWindow when Escape is pressed.
        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.storeButtonClicked,
            EnableStoreWindowParam);
        //analytics end
        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClicked);
        storeWindow.SetActive(true);
    }

    /// <summary>
    /// Confirms the bike in view and starts the move to the game-mode window. A locked bike 3 to 5
    /// shows the unlock prompt and returns before anything is saved or logged.
    /// </summary>
    public void NextButtonClicked()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClicked);

        if (current == 3)
        {
            if (PlayerPrefs.GetString("Bike3Bought") == "False")
            {
                MNUseExample.instance.UnlockTheBike();
                return;
            }
        }
        else if (current == 4)
        {
            if (PlayerPrefs.GetString("Bike4Bought") == "False")
            {
                MNUseExample.instance.UnlockTheBike();
                return;
            }
        }
        else if (current == 5)
        {
            if (PlayerPrefs.GetString("Bike5Bought") == "False")
            {
                MNUseExample.instance.UnlockTheBike();
                return;
            }
        }

        // Saved only for an owned bike; Start restores the row from this key.
        PlayerPrefs.SetInt("playerNum", current);

        // The static session counter is incremented before the event is built, so the event
        // carries the new count.
        FirebaseEventDecider.noOfTimesPlayedInSessionValue++;
        //analytics 
        var gemsCount = PlayerPrefs.GetInt("gems");
        Firebase.Analytics.Parameter[] raceButtonParam =
        {
            new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId,
                FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
            new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId,
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
            new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount,
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
            new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.bikeSelected,
                "Bike" + current),
            new Firebase.Analytics.Parameter("Current_Coins", gemsCount),
            new Firebase.Analytics.Parameter(
                FirebaseEventDecider.firebaseEventDeciderInstance.noOfTimesPlayedInSession,
                FirebaseEventDecider.noOfTimesPlayedInSessionValue)
        };
        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.raceButtonClicked, raceButtonParam);
        //analytics end

        Debug.Log("Selected Bike Number " + current);

        // Each Invoke here uses the same 0.83 s delay. Setting isTransistionInProcess makes Update
        // ignore Escape until GameModeDisplayed clears it.
        transistionOfWindows.Play("InterfaceChange_Forward");
        Invoke("GameModeDisplayed", 0.83f);
        DisablePlayerAttributes();
        isTransistionInProcess = true;
    }

    /// <summary>
    /// Shared callback for entering the game-mode window, reached both forward from the bike view
    /// and back from the sub-mode window.
    /// </summary>
    private void GameModeDisplayed()
    {
        isGameModeDisplayed = true;
        isTransistionInProcess = false;
    }

    /// <summary>
    /// Enables the Image on the parent of the chosen mode's picture and disables the other; any
    /// other enum value changes nothing.
    /// </summary>
    private void GlowGameModeImages()
    {
        if (gameMode == GameMode.EndlessMode)
        {
            endLessModeImage.transform.parent.GetComponent<Image>().enabled = true;
            timeModeImage.transform.parent.GetComponent<Image>().enabled = false;
        }
        else if (gameMode == GameMode.TimeMode)
        {
            endLessModeImage.transform.parent.GetComponent<Image>().enabled = false;
            timeModeImage.transform.parent.GetComponent<Image>().enabled = true;
        }
    }

    /// <summary>
    /// 0 selects Endless and 1 selects Time, saving the choice and swapping which sub-mode screen
    /// is active; any other number only plays the click.
    /// </summary>
    public void GameModeImagesClicked(int num)
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClicked);
        if (num == 0)
        {
            PlayerPrefs.SetString("GameMode", "EndlessMode");
            gameMode = GameMode.EndlessMode;
            playButtonGameMode.SetActive(false);
            nextButtonGameMode.SetActive(true);
            EndlessMode_SubModeScreen.SetActive(true);
            TimerMode_SubModeScreen.SetActive(false);

            GlowGameModeImages();
        }

        else if (num == 1)
        {
            PlayerPrefs.SetString("GameMode", "TimeMode");
            gameMode = GameMode.TimeMode;
            playButtonGameMode.SetActive(false);
            nextButtonGameMode.SetActive(true);
            EndlessMode_SubModeScreen.SetActive(false);
            TimerMode_SubModeScreen.SetActive(true);

            GlowGameModeImages();
        }
    }


    /// <summary>
    /// Clears isGameModeDisplayed at once, but the bike view is re-enabled only when EnablePlayer
    /// runs 0.83 s later.
    /// </summary>
    public void BackButtonClickedInGameModeWindow()
    {
        isGameModeDisplayed = false;
        transistionOfWindows.Play("InterfaceChange_Backward");
        isTransistionInProcess = true;
        Invoke("EnablePlayer", 0.83f);
    }

    /// <summary>
    /// Reverses DisablePlayerAttributes and ends the transition lock.
    /// </summary>
    private void EnablePlayer()
    {
        playersParent.SetActive(true);
        UpgradeButtons.SetActive(true);
        UpgradeBars.SetActive(true);
        platform.SetActive(true);
        prevOfBikeSelection.enabled = true;
        nextOfBikeSelection.enabled = true;
        isTransistionInProcess = false;
    }

    /// <summary>
    /// Locks Escape until SubMenuModeDisplayed runs.
    /// </summary>
    public void NextButtonInGameModeClicked()
    {
        isTransistionInProcess = true;
        transistionOfWindows.Play("InterfaceChangeSubModes_Forward");
        Invoke("SubMenuModeDisplayed", 0.83f);
    }

    /// <summary>
    /// From here Escape calls BackButtonInSubModeClicked.
    /// </summary>
    private void SubMenuModeDisplayed()
    {
        isTransistionInProcess = false;
        isTimerSubModeDisplayed = true;
    }

    /// <summary>
    /// Clears the sub-mode flag immediately; GameModeDisplayed then sets isGameModeDisplayed and
    /// releases the lock after the delay.
    /// </summary>
    public void BackButtonInSubModeClicked()
    {
        isTransistionInProcess = true;
        isTimerSubModeDisplayed = false;
        transistionOfWindows.Play("InterfaceChangeSubModes_Backward");
        Invoke("GameModeDisplayed", 0.83f);
    }

    /// <summary>
    /// Sub-modes 2, 3 and 4 each require the previous one to be finished, otherwise the unlock
    /// prompt is shown and nothing changes. Sub-mode 1 and any other value pass straight through.
    /// Example: value 3 with isNoviceModeFinished 0 calls UnlockTheSubmode(3) and returns.
    /// </summary>
    public void SubMenuOfTimeModeClicked(int value)
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClicked);
        if (value == 2)
        {
            if (PlayerPrefs.GetInt("isBeginnerModeFinished") != 1)
            {
                MNUseExample.instance.UnlockTheSubmode(value);
                return;
            }
        }
        else if (value == 3)
        {
            if (PlayerPrefs.GetInt("isNoviceModeFinished") != 1)
            {
                MNUseExample.instance.UnlockTheSubmode(value);
                return;
            }
        }
        else if (value == 4)
        {
            if (PlayerPrefs.GetInt("isIntermediateModeFinished") != 1)
            {
                MNUseExample.instance.UnlockTheSubmode(value);
                return;
            }
        }


        // Each finished stage hides the next sub-mode's first child. Right after a timer game
        // ends, value is also overwritten, and because the checks run in order the highest
        // finished stage wins. Example: beginner and novice finished gives value 3.
        if (PlayerPrefs.GetInt("isBeginnerModeFinished") == 1)
        {
            subModes[1].transform.GetChild(0).gameObject.SetActive(false);
            if (PlayerPrefs.GetString("isTimerModeGameFinished") == "True")
            {
                PlayerPrefs.SetInt("SelectedSubMode", 2);
                PlayerPrefs.SetInt("PreviouslyUnlockedSelectedSubMode", 2);
                value = 2;
            }
           
        }

        if (PlayerPrefs.GetInt("isNoviceModeFinished") == 1)
        {
            subModes[2].transform.GetChild(0).gameObject.SetActive(false);
            if (PlayerPrefs.GetString("isTimerModeGameFinished") == "True")
            {
                PlayerPrefs.SetInt("SelectedSubMode", 3);
                PlayerPrefs.SetInt("PreviouslyUnlockedSelectedSubMode", 3);
                value = 3;
            }
        }

        if (PlayerPrefs.GetInt("isIntermediateModeFinished") == 1)
        {
            subModes[3].transform.GetChild(0).gameObject.SetActive(false);
            if (PlayerPrefs.GetString("isTimerModeGameFinished") == "True")
            {
                PlayerPrefs.SetInt("SelectedSubMode", 4);
                PlayerPrefs.SetInt("PreviouslyUnlockedSelectedSubMode", 4);
                value = 4;
            }
        }

        Debug.Log("value " + value);
        // The final value is highlighted and, when it is in range, saved as "SelectedSubMode".
        ChangeSubModeSprites(value);
    }

    /// <summary>
    /// Gives the sub-mode numbered value its clicked sprite and every other one its default sprite.
    /// A value of 0 or above the array length highlights nothing and leaves "SelectedSubMode"
    /// unchanged.
    /// </summary>
    private void ChangeSubModeSprites(int value)
    {
        for (var i = 0; i < defaultImagesOfSubModes.Length; i++)
        {
            if (i == value - 1)
            {
                subModes[i].sprite = clickedImagesOfSubModes[i];
                PlayerPrefs.SetInt("SelectedSubMode", value);
            }
            else
            {
                subModes[i].sprite = defaultImagesOfSubModes[i];
            }
        }
    }

    /// <summary>
    /// Endless counterpart of ChangeSubModeSprites with the same range rule, saving under
    /// "SelectedSubMode_EndlessMode".
    /// </summary>
    public void ChangeSubModeSpritesforEndlessMode(int value)
    {
        for (var i = 0; i < defaultImagesOfSubModes_EndlessMode.Length; i++)
        {
            if (i == value - 1)
            {
                subModes_EndlessMode[i].sprite = clickedImagesOfSubModes_EndlessMode[i];
                PlayerPrefs.SetInt("SelectedSubMode_EndlessMode", value);
            }
            else
            {
                subModes_EndlessMode[i].sprite = defaultImagesOfSubModes_EndlessMode[i];
            }
        }
    }

    /// <summary>
    /// Read-only view of current, giving the 1-based number of the bike in view.
    /// </summary>
    public int SelectedBike => current;

    /// <summary>
    /// Hides the bike row, upgrade UI and platform, and disables the arrow buttons so current
    /// cannot change while another window is shown.
    /// </summary>
    private void DisablePlayerAttributes()
    {
        playersParent.SetActive(false);
        UpgradeButtons.SetActive(false);
        UpgradeBars.SetActive(false);
        platform.SetActive(false);
        prevOfBikeSelection.enabled = false;
        nextOfBikeSelection.enabled = false;
    }
}
