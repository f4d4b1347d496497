/*
 * Drives the title screen. Start resets time scale, writes first-run defaults to PlayerPrefs,
 * handles interstitials, saves the title image once and checks the daily bonus. The button
 * handlers log a Firebase event with user and session parameters, play a click sound, then change
 * scene, open a link, open a window or hand off to the purchase code. Update closes windows on
 * Escape or runs the exit flow, which differs when the in-app purchase status is "True". The
 * "gems" key holds the coin balance shown and rewarded here.
 */
using UnityEngine;
using System;
using System.IO;
using UnityEngine.UI;
using static NewAdmob;
using Firebase.Analytics;

public class mainMenu : MonoBehaviour {

    [Header("Unity Ads Info Here")]
    [SerializeField]
    private string androidGameId = "YOUR_UNITY_ADS_GAME_ID";

    [SerializeField]
    private bool testMode = false;
    public AudioClip buttonSound;
    public AudioClip bonusClaimed;
    public AudioClip closeWindow;

    public GameObject storeWindow;
    public GameObject dailyBonusWindow;
    public GameObject dailyAchievementsWindow;

    public Text totalCoinText;
    public Texture2D titleSceneTexture;

    public bool isFullBannerShowedForCoins = false;

    public string moreGamesURL = string.Empty;
    private string androidLink = "https://play.google.com/store/apps/details?id=com.example.runner";
    bool exitAd;

    void Start()
    {
		MySingleton.Instance.PlayBGMBasedOnScenes ();

        FirebaseAnalytics.SetCurrentScreen(FirebaseEventDecider.firebaseEventDeciderInstance.titleScreen, null);

        // Time.timeScale persists across scene loads, so this restores normal speed if an earlier
        // scene changed it.
        Time.timeScale = 1.0f;

        // A missing "gems" key marks a first run. Every listed counter and lock then starts fresh,
        // and later runs keep their stored values.
        if (!PlayerPrefs.HasKey("gems"))
        {
            PlayerPrefs.SetInt("playerNum", 1);
            PlayerPrefs.SetInt("coins", 0);
            PlayerPrefs.SetInt("score", 0);
            PlayerPrefs.SetInt("hScore", 0);
            PlayerPrefs.SetInt("hScore_Timemode", 0);
            PlayerPrefs.SetInt("AdsShowingCountInGameOverForIos", 0);
            PlayerPrefs.SetInt("gems", 0);
            PlayerPrefs.SetString("bike2", "lock");
            PlayerPrefs.SetString("bike3", "lock");

            PlayerPrefs.SetInt("LocalStoreNitroCount", 0);
            PlayerPrefs.SetInt("LocalStore2XCoinsCount", 0);
            PlayerPrefs.SetInt("LocalStoreMagnetCount", 0);
            PlayerPrefs.SetInt("LocalStoreStarCount", 0);
            PlayerPrefs.SetInt("LocalStoreClockCount", 0);

            PlayerPrefs.SetInt("Unlock3Bikes", 0);
            PlayerPrefs.SetInt("Upgrade3Bikes", 0);

            PlayerPrefs.SetInt("collect1000coins", 0);
            PlayerPrefs.SetInt("collect5000coins", 0);

            PlayerPrefs.SetInt("PlayEndlessMode10Times", 0);
            PlayerPrefs.SetInt("PlayTimerMode10Times_id", 0);
            PlayerPrefs.SetInt("Continue3Times", 0);
            PlayerPrefs.SetInt("Continue40Times", 0);
            PlayerPrefs.SetInt("Continue750Times", 0);
            PlayerPrefs.SetInt("UseNitro10Times", 0);
            PlayerPrefs.SetInt("UseNitro50Times", 0);
            PlayerPrefs.SetInt("Use2X10Times", 0);
            PlayerPrefs.SetInt("Use2X50Times", 0);
            PlayerPrefs.SetInt("UseClock50Times", 0);
            PlayerPrefs.SetInt("UseClock10Times", 0);
            PlayerPrefs.SetInt("UseMagnet10Times", 0);
            PlayerPrefs.SetInt("UseMagnet50Times", 0);
            PlayerPrefs.SetInt("UseStar10Times", 0);
            PlayerPrefs.SetInt("UseStar50Times", 0);
            PlayerPrefs.SetInt("Use100Powerups", 0);
        }

        // In the first 10 seconds after launch the interstitial is only loaded. Later visits to
        // this scene show it if it is ready.
        if (Time.realtimeSinceStartup < 10f)
        {
            NewAdmob.Admob.InterstitialStart("ca-app-pub-0000000000000000/0000000000");
            NewAdmob.Admob.HideBanner();
        }
        else
        {
            NewAdmob.Admob.HideBanner();
            if (NewAdmob.Admob.Interstitial.IsLoaded())
            {
                NewAdmob.Admob.ShowInterstitial();
            }
        }


        SaveTitleImageInPersistantPath();
        DailyBonusPopUp();
    }

    void SaveTitleImageInPersistantPath()
    {
        // The PNG is written to the persistent data path once; the flag key prevents rewriting it
        // on later visits.
        if (!PlayerPrefs.HasKey("SaveTitleImage"))
        {
            string filepath = Path.Combine(Application.persistentDataPath, "Screenshot.png");

            Debug.Log("filepath " + filepath);

            byte[] imageBytes = titleSceneTexture.EncodeToPNG();

            File.WriteAllBytes(filepath, imageBytes);

            PlayerPrefs.SetString("SaveTitleImage", "True");
        }
    }



    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            #region IAR_WINDOW
            // Escape closes the first open window in the order daily bonus, store, achievements.
            // With nothing open and the status not "True", the first press shows an interstitial
            // and arms exitAd, and a later press quits. With the status "True", it quits at once.
            if (PlayerPrefs.GetString(InAppStatus.playerPrefInstance.inAppPurchaseStatus) != "True")
            {
                if (dailyBonusWindow.activeSelf)
                {
                    dailyBonusWindow.transform.parent.GetComponent<DailyBonusScript>().CloseDailyBonusWindow();
                }
                else if (storeWindow.activeSelf)
                {
                    storeWindow.GetComponent<InAppPurchaseWindowManager>().CloseWindow();
                }
                else if(dailyAchievementsWindow.activeSelf)
                {
                    CloseDailyAchievementsWindow();
                }
                else
                {
                    // Nothing in this class clears exitAd, so after the first exit press every
                    // later unhandled Escape quits.
                    if (!exitAd)
                    {
                        exitAd = true;
                        if (NewAdmob.Admob.Interstitial.IsLoaded())
                        {
                            NewAdmob.Admob.ShowInterstitial();
                        }
                    }
                    else
                    {
                        Application.Quit();
                    }
                }

            }
            else
            {
                if (dailyBonusWindow.activeSelf)
                {
                    dailyBonusWindow.transform.parent.GetComponent<DailyBonusScript>().CloseDailyBonusWindow();
                }
                else if (storeWindow.activeSelf)
                {
                    storeWindow.GetComponent<InAppPurchaseWindowManager>().CloseWindow();
                }
                else if (dailyAchievementsWindow.activeSelf)
                {
                    CloseDailyAchievementsWindow();
                }
                else
                {
                    Application.Quit();
                }
            }
            #endregion
        }
    }

    void PlaySoundClip()
    {
        AudioSource.PlayClipAtPoint(buttonSound, transform.position);
    }

    public void PlayerButton()
    {
        Parameter[] customParams = {
            new Parameter(
                FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
            new Parameter(
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
            new Parameter(
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue)
        };

        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.playButtonClicked, customParams);
        PlaySoundClip();
        Application.LoadLevel("playerSelect");
    }

    public void MoreGamesButton()
    {
        Parameter[] customParams = {
            new Parameter(
                FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
            new Parameter(
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
            new Parameter(
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue)
        };
        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.moreGamesButton, customParams);
        PlaySoundClip();
        // Only when the status is not "True": an empty moreGamesURL falls back to an interstitial,
        // otherwise the URL opens.
        if (PlayerPrefs.GetString(InAppStatus.playerPrefInstance.inAppPurchaseStatus) != "True")
        {
            if (string.IsNullOrEmpty(moreGamesURL))
            {
                if (NewAdmob.Admob.Interstitial.IsLoaded())
                {
                    NewAdmob.Admob.ShowInterstitial();
                }
            }
            else
            {
                Application.OpenURL(moreGamesURL);
            }
        }
    }

    public void RateUS()
    {
        Parameter[] customParams = {
            new Parameter(
                FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
            new Parameter(
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
            new Parameter(
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue)
        };
        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.rateButtonClicked, customParams);
        PlaySoundClip();
        Application.OpenURL(androidLink);
    }

    public void ExitButton()
    {
        Parameter[] customParams = {
            new Parameter(
                FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
            new Parameter(
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
            new Parameter(
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue)
        };
        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.quitButtonClicked, customParams);
        PlaySoundClip();
        Application.Quit();
    }

    public void EnableStoreWindow()
    {
        Parameter[] customParams = {
            new Parameter(
                FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
            new Parameter(
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
            new Parameter(
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue)
        };
        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.storeButtonClicked, customParams);
        PlaySoundClip();
        storeWindow.SetActive(true);
    }

    public void BuyCoins(int value)
    {
        PlaySoundClip();
        // value is passed through unchanged to the purchaser singleton.
        InAppPurchaser.purchaserInstance.BuyConsumable(value);
    }

    public void RemoveAds()
    {
        PlaySoundClip();
        InAppPurchaser.purchaserInstance.RemoveAdvertisement();
    }

    public void RestoreAds()
    {
        PlaySoundClip();
        InAppPurchaser.purchaserInstance.RestorePurchases();
    }

    public void DailyBonusPopUp()
    {
        DateTime timeToSpawn;
        // The stored string round-trips through DateTime.ToString and Convert.ToDateTime. On first
        // run it is set to now with DailyOnce = 1, so the popup shows immediately.
        if (PlayerPrefs.HasKey("DailyOncePopUp"))
        {
            timeToSpawn = Convert.ToDateTime(PlayerPrefs.GetString("DailyOncePopUp"));
        }
        else
        {
            timeToSpawn = DateTime.Now;
            PlayerPrefs.SetInt("DailyOnce", 1);
            PlayerPrefs.SetString("DailyOncePopUp", timeToSpawn.ToString());
        }

        // Shows at most once per stored time, because DailyOnce is cleared as soon as the window
        // opens.
        if (DateTime.Now >= timeToSpawn && PlayerPrefs.GetInt("DailyOnce") == 1)
        {
            PlayerPrefs.SetInt("DailyOnce", 0);
            EnableDailyBonusWindow();
        }
        // After more than a day, the flag and key are reset and the method calls itself. The
        // recursive call stores the current time and shows the popup. It does not recurse again,
        // because the new time is not yet a day old. Example: stored at 10:00, reopened at 11:00
        // the next day.
        if (DateTime.Now > timeToSpawn.AddDays(1))
        {
            PlayerPrefs.SetInt("DailyOnce", 1);
            PlayerPrefs.DeleteKey("DailyOncePopUp");
            DailyBonusPopUp();
        }
    }



    public void EnableDailyBonusWindow()
    {
        Parameter[] customParams = {
            new Parameter(
                FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
            new Parameter(
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
            new Parameter(
                FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue)
        };
        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.dailyBonusClicked, customParams);
        PlaySoundClip();
        dailyBonusWindow.transform.parent.GetComponent<DailyBonusScript>().UpdateCoins();
        dailyBonusWindow.SetActive(true);
    }

    public void AddDailyBonusToFinalCoins(int sum)
    {
        // The new balance is saved at once; the tween below only animates the displayed number.
        int tempFrom = PlayerPrefs.GetInt("gems");
        int tempTo = tempFrom + sum;

        PlayerPrefs.SetInt("gems", tempTo);

        // Counts the label linearly from old to new over one second. UpdateScore receives each
        // step, and OnCompleteAnimation runs at the end.
        iTween.ValueTo(gameObject, iTween.Hash("from", tempFrom, "to", tempTo, "time", 1f, "oncomplete", "OnCompleteAnimation", "onupdatetarget", gameObject, "OnCompleteTarget", gameObject, "onupdate", "UpdateScore", "easetype", iTween.EaseType.linear));
    }

    void UpdateScore(int value)
    {
        // "#,##0" adds group separators and drops decimals, so 12345 shows as "12,345" with a
        // comma separator.
        totalCoinText.text = value.ToString("#,##0");
    }

    void OnCompleteAnimation()
    {
        Debug.Log("CoinAddingAnimationCompleted");
    }

    public void PlayBonusClaimedSound()
    {
        AudioSource.PlayClipAtPoint(bonusClaimed, transform.position);
    }

    public void PlayCloseClaimedSound()
    {
        AudioSource.PlayClipAtPoint(closeWindow, transform.position);
    }

    public void GetFreeCoins()
    {
        // The flag is set only when an interstitial is ready. Otherwise the player is told no
        // reward videos are available.
        if (NewAdmob.Admob.Interstitial.IsLoaded())
        {
            isFullBannerShowedForCoins = true;
            NewAdmob.Admob.ShowInterstitial();
        }
        else
        {
            MNUseExample.instance.NoRewardVideosAvailable();
        }
    }

    public void AddFreeCoins()
    {
        // Adds a fixed 20 to the stored balance.
        PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") + 20);
        MNUseExample.instance.FreeCoinsAddedSuccessfully();
    }

    public void EnableDailyAchievementsWindow()
    {
        dailyAchievementsWindow.SetActive(true);
    }

    public void CloseDailyAchievementsWindow()
    {
        dailyAchievementsWindow.SetActive(false);
    }
}
