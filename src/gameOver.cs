/*
 * Runs the game-over screen. Awake maps the stored "GameMode" string to an enum. Start depends on
 * that result: it reads the run's score, coins and the high score for that mode, fills the three
 * labels and, unless ad removal was bought, shows mobile ads. Each button handler logs a Firebase
 * event with the same user and session parameters, plays a click sound, then reloads gameplay
 * after a fade, changes scene, opens the store window or starts a purchase. Sharing logs the run's
 * stats and hands a screenshot path plus a localized message to the native share sheet.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Runtime.InteropServices; // DllImport
using System.IO;
using GoogleMobileAds.Api;
using System.Collections.Generic;
using ChartboostSDK;
using Firebase.Analytics;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;


public class gameOver : MonoBehaviour
{
    public Text CoinsText, ScoreText, HighScoreText;
    public AudioClip buttonClicked, closeButton;
    public GameObject storeWindow;
    public string MoreURL;
    /// <summary>
    /// Filled in Start from PlayerPrefs. hScore is reused later in the share message.
    /// </summary>
    private int gems, score, hScore;

    /// <summary>
    /// Values match the PlayerPrefs strings "EndlessMode" and "TimeMode" read in Awake.
    /// </summary>
    public enum GameMode
    {
        EndlessMode = 0,
        TimeMode = 1
    }
    /// <summary>
    /// If the stored string matches neither name, Awake leaves this at its serialized value.
    /// </summary>
    public GameMode gameMode;

    /// <summary>
    /// Appended to the end of the share message in ShareTheImage.
    /// </summary>
    private string androidLink = "https://play.google.com/store/apps/details?id=com.example.runner";
    private string iOSLink = "https://itunes.apple.com/app/id0000000000";

    /// <summary>
    /// Runs before Start, so gameMode is already settled when Start picks the high-score key.
    /// </summary>
    private void Awake()
    {
        #region Game Mode Detection
        if (PlayerPrefs.GetString("GameMode") == "EndlessMode")
        {
            gameMode = GameMode.EndlessMode;
        }
        else if (PlayerPrefs.GetString("GameMode") == "TimeMode")
        {
            gameMode = GameMode.TimeMode;
        }
        #endregion
    }

    /// <summary>
    /// Time-mode lap count from "SelectedSubMode". Values 1 to 4 each pick one of four top-score
    /// keys, and any other value leaves hScore at 0.
    /// </summary>
    int numberOfLaps;

    // Use this for initialization
    void Start()
    {
        numberOfLaps = PlayerPrefs.GetInt("SelectedSubMode");

        FirebaseAnalytics.SetCurrentScreen(FirebaseEventDecider.firebaseEventDeciderInstance.gameOverScreen, null);

        #region Initialisation

        // LoadNextLevel waits with WaitForSeconds, which runs on scaled time and would never
        // finish at a scale of 0, so the scale is reset to 1 here.
        Time.timeScale = 1f;
        // Only a stored 1 unmutes. A missing "audioLis" key reads as 0 and mutes.
        if (PlayerPrefs.GetInt("audioLis") == 1)
        {
            gameObject.GetComponent<AudioSource>().mute = false;
        }
        else
        {
            gameObject.GetComponent<AudioSource>().mute = true;
        }
        MySingleton.Instance.PlayBGMBasedOnScenes();
        Time.timeScale = 1f;
        score = PlayerPrefs.GetInt("score");
        #region Game Mode
        // Endless mode has a single high-score key, while time mode keeps a separate top score for
        // each lap count.
        if (gameMode == GameMode.EndlessMode)
        {
            hScore = PlayerPrefs.GetInt("hScore");
        }
        else if (gameMode == GameMode.TimeMode)
        {
            #region For record Score in Time Mode
            if (numberOfLaps == 1) { hScore = PlayerPrefs.GetInt("BeginnerModeTopScore"); }
            else if (numberOfLaps == 2) { hScore = PlayerPrefs.GetInt("NoviceModeTopScore"); }
            else if (numberOfLaps == 3) { hScore = PlayerPrefs.GetInt("IntermediateModeTopScore"); }
            else if (numberOfLaps == 4) { hScore = PlayerPrefs.GetInt("ExpertModeTopScore"); }
            #endregion
        }
        #endregion
        gems = PlayerPrefs.GetInt("gems");

        // The "#,##0" format groups thousands and keeps at least one digit, so 12345 shows as
        // 12,345 and 0 as 0; the separator follows the current culture.
        CoinsText.text = LocalizationManager.instance.GetLocalizedValue("cointitle") + " - " + gems.ToString("#,##0");
        ScoreText.text = LocalizationManager.instance.GetLocalizedValue("scoretitle") + " - " + score.ToString("#,##0");
        HighScoreText.text = LocalizationManager.instance.GetLocalizedValue("highscoretitle") + " - " + hScore.ToString("#,##0");

        #endregion
        //If the Purchase was not done, load ads
        if (PlayerPrefs.GetString(InAppStatus.playerPrefInstance.inAppPurchaseStatus) != "True")
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                ShowAdInGameover();
                NewAdmob.Admob.ShowBanner();
                // Caches a Chartboost interstitial so MoreGamesButton can fall back to it when the
                // AdMob one is not loaded.
                if (!Chartboost.hasInterstitial(CBLocation.HomeScreen))
                {
                    Chartboost.cacheInterstitial(CBLocation.HomeScreen);
                }
            }
        }
    }

    /// <summary>
    /// Shows the interstitial only if it is already loaded; nothing here waits for or requests a
    /// load.
    /// </summary>
    private void ShowAdInGameover()
    {
        if (NewAdmob.Admob.Interstitial.IsLoaded())
        {
            NewAdmob.Admob.ShowInterstitial();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Escape, which the Android back button maps to, closes the store window while it is open
        // and does nothing otherwise.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (storeWindow.activeSelf)
            {
                storeWindow.GetComponent<InAppPurchaseWindowManager>().CloseWindow();
            }
        }
    }

    public void RaceAgainButton()
    {
        #region Firebase
        // Every button logs the same three user and session parameters, each under its own event
        // name.
        Parameter[] parameterForPlayerCount = {
                    new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
                        new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
                        new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue)
                };
        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.playAgainButton, parameterForPlayerCount);
        #endregion

        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClicked);
        // The coroutine is started by name, so this string must stay equal to the method name
        // LoadNextLevel.
        StartCoroutine("LoadNextLevel");

    }

    IEnumerator LoadNextLevel()
    {
        // BeginFade(1) returns the fade duration, and the scene loads only after waiting that many
        // seconds.
        float fadeTime = LocalizationManager.instance.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        // Loads by scene name, so "gamePlay" must be included in the build settings.
        Application.LoadLevel("gamePlay");
    }



    public void MainMenuButton()
    {
        #region Firebase
        Parameter[] parameterForPlayerCount = {
                    new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
                        new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
                        new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue)
                };
        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.mainMenuButton, parameterForPlayerCount);
        #endregion

        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClicked);
        // Loads build index 0, while PlayerSelectionScene loads index 1. The click sound starts on
        // the same frame the scene load is requested.
        Application.LoadLevel(0);
    }
    public void PlayerSelectionScene()
    {
        #region Firebase
        Parameter[] parameterForPlayerCount = {
                    new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
                        new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
                        new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue)
                };
        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.chooseRiderButton, parameterForPlayerCount);
        #endregion

        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClicked);
        Application.LoadLevel(1);
    }

    public void MoreGamesButton()
    {
        #region Firebase
        Parameter[] parameterForPlayerCount = {
                    new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
                        new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
                        new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue)
                };
        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.moreGamesButton, parameterForPlayerCount);
        #endregion

        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClicked);
        // MoreURL is cleared before the check, so the block below runs on every click and the
        // developer page address is assigned again.
        MoreURL = null;
        if (string.IsNullOrEmpty(MoreURL))
         {
            Debug.Log("Inside MoregamesButton");
            #region Remove Ads
            if (PlayerPrefs.GetString(InAppStatus.playerPrefInstance.inAppPurchaseStatus) != "True")
            {
                Debug.Log("Remove Ads Not Purchased");
                // Without the purchase, the AdMob interstitial is tried first and a cached
                // Chartboost one second. The Chartboost ad is re-cached right after showing so a
                // later click has one ready.
                if (NewAdmob.Admob.Interstitial.IsLoaded())
                {
                    NewAdmob.Admob.ShowInterstitial();
                }
                else if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
                {
                    Chartboost.showInterstitial(CBLocation.HomeScreen);
                    Chartboost.cacheInterstitial(CBLocation.HomeScreen);
                }
            }
            #endregion
            else { Debug.Log("Remove Ads Purchased"); MoreURL = "https://play.google.com/store/apps/developer?id=Sample+Studio"; Application.OpenURL(MoreURL); }
        }
    }

    #region store
    public void EnableStoreWindow()
    {
        #region Firebase
        Parameter[] parameterForPlayerCount = {
                    new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
                        new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
                        new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue)
                };
        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.storeButtonClicked, parameterForPlayerCount);
        #endregion

        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClicked);
        // Opening only activates the object; closing goes through CloseWindow on its
        // InAppPurchaseWindowManager, as in Update.
        storeWindow.SetActive(true);
    }

    public void BuyCoins(int value)
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClicked);
        // The value is passed straight through to BuyConsumable.
        InAppPurchaser.purchaserInstance.BuyConsumable(value);
    }

    public void RemoveAds()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClicked);
        InAppPurchaser.purchaserInstance.RemoveAdvertisement();
    }
    public void RestoreAds()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(buttonClicked);
        InAppPurchaser.purchaserInstance.RestorePurchases();
    }
    public void AddCoins(int value)
    {
        // Rereads the stored "gems" total instead of adding anything, so the label shows the saved
        // balance after a purchase changes it.
        CoinsText.text = LocalizationManager.instance.GetLocalizedValue("cointitle") + " - " + PlayerPrefs.GetInt("gems").ToString("#,##0");
    }
    #endregion

    #region sharing
    /// <summary>
    /// Brings Sharing Mechanism after the user clicks share
    /// </summary>

    public void SaveScreenshot()
    {
        // Endless mode rereads the stored "hScore" value, while time mode reuses the lap-specific
        // high score Start loaded.
        int hScoreTemp = 0;
        #region For record Score in Time Mode
        if (gameMode == GameMode.EndlessMode) { hScoreTemp = PlayerPrefs.GetInt("hScore"); }
        else if (gameMode == GameMode.TimeMode) { hScoreTemp = hScore; }
        #endregion

        // The run's coins come from "CurrentGems", while "gems" is the saved total.
        int currentGame_Gems = PlayerPrefs.GetInt("CurrentGems");
        int gameScore = PlayerPrefs.GetInt("score");
        int total_gems = PlayerPrefs.GetInt("gems");

        #region Firebase
        Parameter[] parameterForTapToShareButton = {
                    new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
                        new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
                        new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
                        new Parameter ("Game_Score", gameScore),
                        new Parameter ("Current_Game_Coins", currentGame_Gems),
                        new Parameter ("Total_Coins", total_gems),
                        new Parameter ("High_Score", hScoreTemp),
                        new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.noOfTimesPlayedInSession, FirebaseEventDecider.noOfTimesPlayedInSessionValue),
                        new Parameter ("GamePlayDurationInMinutes", PlayerPrefs.GetFloat("TimeSpent"))
                };
        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.tapToShareButton, parameterForTapToShareButton);
        #endregion

        // The event is logged before the share sheet is requested.
        ShareTheImage();
    }

    void ShareTheImage()
    {
        // The image is read from a fixed file name in the persistent data folder, so it has to be
        // written there before sharing.
        string filePath = Path.Combine(Application.persistentDataPath, "Screenshot.png");
        Debug.Log("filepath " + filePath);
        // The message joins the two localized parts around hScore and ends with androidLink.
        if (filePath != null)
        {
            //show the Androind Native sharing popup:
            NativeShare.Share(filePath,
                String.Format("Share With"),
                LocalizationManager.instance.GetLocalizedValue("taptosharetitle"),
                LocalizationManager.instance.GetLocalizedValue("taptosharemessagepart1") + hScore + LocalizationManager.instance.GetLocalizedValue("taptosharemessagepart2") + androidLink, true, "nativeshare.test");
        }
        else
        {
            Invoke("ShareTheImage", 0.1f);
        }
    }
    #endregion
}
