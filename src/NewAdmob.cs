/*
 * Keeps one persistent ad manager across scenes that drives a single banner and a single
 * interstitial through Google Mobile Ads. Callers must start each ad with a unit id before using
 * it: the resize, move and id-change methods tear the banner down and rebuild it through
 * BannerStart with the stored size and position. Interstitials are one-shot, so after each close
 * the handler grants a reward if the scene's flags ask for one, logs it, and then either quits the
 * app or loads a fresh ad. On platforms other than Android and iOS every public method only prints
 * a message.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class NewAdmob : MonoBehaviour
{
    /// <summary>
    /// Public handle other scripts call through, set in Awake alongside the private singleton.
    /// </summary>
    public static NewAdmob Admob = null;

    //Setting Starting Values

    bool AdmobCached = false;
    BannerView BannerAd;
    private AdSize BannerSize = AdSize.IABBanner;
    /// <summary>
    /// Stays at the enum's default until ChangeBannerPosition or RepositionBanner sets it, and is
    /// only read when a new BannerView is built.
    /// </summary>
    private AdPosition BannerPosition;
    private string BannerUnitId = string.Empty;
    private bool BannerCalled = false;
    private bool BannerCached = false;

    public InterstitialAd Interstitial;
    private string InterstitialUnitId = string.Empty;
    private bool InterstitialCalled = false;
    private bool InterstitialCached = false;
    /// <summary>
    /// Set by ShowExitInterstitial and cleared by ShowInterstitial; HandleInterstitialClosed reads
    /// it to choose between quitting and reloading.
    /// </summary>
    private bool InterstitialExitAd;
    /// <summary>
    /// Set when a show was asked for before the ad had loaded, so HandleInterstitialLoaded shows it
    /// as soon as loading finishes.
    /// </summary>
    private bool InterstitialAuto;

    private static NewAdmob singleton;
    private static NewAdmob Singleton { get { return singleton; } }

    void Awake()
    {
        // A second copy, for example from reloading a scene that holds this object, destroys
        // itself so the first instance and its loaded ads survive.
        if (Singleton != null && Singleton != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            singleton = this;
        }

        DontDestroyOnLoad(this.gameObject);
        Admob = this;
        AdmobCached = true;
    }

    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder().Build();
    }


    //Banner Starter Start

    public void BannerStart(string AdUnitId)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            BannerUnitId = AdUnitId;
            BannerCalled = true;
            // Each call builds a new BannerView from the current BannerSize and BannerPosition, so
            // those fields must be set before this line to take effect.
            BannerAd = new BannerView(AdUnitId, BannerSize, BannerPosition);
            BannerAd.OnAdLoaded += HandleAdLoaded;
            BannerAd.OnAdFailedToLoad += HandleAdFailedToLoad;
            BannerAd.OnAdClosed += HandleAdClosed;
            BannerAd.LoadAd(createAdRequest());
        }
        else
        {
            print("Banner Start Called");
        }
    }

    //Banner Events Start

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        BannerCached = true;
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        BannerCached = false;
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {

    }

    //Banner Events End

    public void RepositionBanner(AdPosition Position)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            // The banner built before, loaded or still loading, is destroyed before the replacement
            // is built.
            if(BannerAd != null)
                BannerAd.Destroy();
            BannerPosition = Position;
            Admob.BannerStart(BannerUnitId);
        }
        else
        {
            print("RepositionBanner Called");
        }
    }

    public void ChangeBannerPosition(AdPosition Position)
    {
        // Only stores the position. The banner on screen keeps its place until the next
        // BannerStart, such as one called from ResizeBanner.
        BannerPosition = Position;
    }

    public void ResizeBanner(AdSize Size)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if(BannerAd != null)
                BannerAd.Destroy();
            BannerSize = Size;
            Admob.BannerStart(BannerUnitId);
        }
        else
        {
            print("ResizeBanner Called");
        }
    }

    public void HideBanner()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            // The null check lets Hide and Show run safely before BannerStart has ever created a
            // banner.
            if (BannerAd != null)
            {
                BannerAd.Hide();
            }
        }
        else
        {
            print("HideBanner Called");
        }
    }

    public void ShowBanner()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if (BannerAd != null)
            {
                BannerAd.Show();
            }
        }
        else
        {
            print("ShowBanner Called");
        }
    }

    public void ChangeBannerId(string NewUnitId)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            if(BannerAd != null)
                BannerAd.Destroy();
            // BannerStart saves NewUnitId as BannerUnitId, so later resizes and moves reuse the
            // new id.
            Admob.BannerStart(NewUnitId);
        }
        else
        {
            print("ChangeBannerId Called");
        }
    }

    //Banner Starter End



    //InterStitial Starter Start

    public void InterstitialStart(string AdUnitId)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {

            InterstitialUnitId = AdUnitId;
            // The ad this replaces, shown, loaded or still loading, is destroyed first.
            if (Interstitial != null)
                Interstitial.Destroy();
            Interstitial = new InterstitialAd(AdUnitId);
            Interstitial.OnAdLoaded += HandleInterstitialLoaded;
            Interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
            Interstitial.OnAdOpening += HandleInterstitialOpened;
            Interstitial.OnAdClosed += HandleInterstitialClosed;
            Interstitial.LoadAd(createAdRequest());
        }
        else
        {
            print("Interstitial Start Called");
        }
    }

    //Interstitial Events Start

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        InterstitialCached = true;

        if (InterstitialAuto)
        {
            // An automatic show only happens in these two scenes. A pending request from gamePlay
            // loads the ad but does not display it.
            if (SceneManager.GetActiveScene().name == "mainMenu" || SceneManager.GetActiveScene().name == "gameOver")
            {
                Interstitial.Show();
            }
        }

    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        InterstitialCached = false;
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        // An interstitial can be shown only once, so it stops counting as ready once it opens.
        InterstitialCached = false;
        InterstitialAuto = false;
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {

        // This is build index 2 with the player's overlay active, which counts as a watched video.
        // The event is logged with user, session and session-count parameters before the player is
        // rewarded.
        if (Application.loadedLevel == 2 && Player.instance.overlayForChartboostIniOS.activeSelf)
        {
            Firebase.Analytics.Parameter[] _Parameters = {

          new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
          new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
          new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),

      };
            Firebase.Analytics.FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.videoWatchedSuccessfully, _Parameters);

            Player.instance.VideoWatchedSuccessfullyOrCoinsDispensed();
        }
        else if (Application.loadedLevel == 0 && GameObject.Find("SCRIPT").GetComponent<mainMenu>().isFullBannerShowedForCoins)
        {

            // The flag is cleared before coins are added, so one ad close grants coins only once.
            GameObject.Find("SCRIPT").GetComponent<mainMenu>().isFullBannerShowedForCoins = false;
            GameObject.Find("SCRIPT").GetComponent<mainMenu>().AddFreeCoins();
        }
        if (InterstitialExitAd)
        {
            Application.Quit();
        }
        else
        {
            // A new InterstitialAd with the same unit id replaces the one just shown, so the next
            // ShowInterstitial finds an ad ready.
            Admob.InterstitialStart(InterstitialUnitId);
        }
    }


    //Interstitial Events End

    public void ChangeInterstitialId(string NewUnitId)
    {

        // InterstitialStart destroys the current ad, loaded or still loading, and replaces the
        // reference.
        Admob.InterstitialStart(NewUnitId);
    }

    public void ShowInterstitial()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            InterstitialExitAd = false;
            // Interstitial is only created by InterstitialStart, so that must have run before this
            // method is called.
            if (Interstitial.IsLoaded())
            {
                // When the stored purchase status is "True", the ad is shown only in reward
                // contexts: mainMenu with the coin flag set, or gamePlay with the overlay active.
                // Otherwise it shows in mainMenu, gameOver or gamePlay. For example, after a
                // purchase, a call in gameOver shows nothing.
                if (PlayerPrefs.GetString(InAppStatus.playerPrefInstance.inAppPurchaseStatus) == "True")
                {
                    if (SceneManager.GetActiveScene().name == "mainMenu" && GameObject.Find("SCRIPT").GetComponent<mainMenu>().isFullBannerShowedForCoins)
                    {
                        Interstitial.Show();
                        InterstitialAuto = false;
                    }
                    else if (SceneManager.GetActiveScene().name == "gamePlay" && Player.instance.overlayForChartboostIniOS.activeSelf)
                    {
                        Interstitial.Show();
                        InterstitialAuto = false;
                    }


                }
                else
                {
                    if (SceneManager.GetActiveScene().name == "mainMenu" || SceneManager.GetActiveScene().name == "gameOver" || SceneManager.GetActiveScene().name == "gamePlay")
                    {
                        Interstitial.Show();
                        InterstitialAuto = false;
                    }
                }

            }
            else
            {
                // Not loaded yet, so a load starts now. HandleInterstitialLoaded then shows the ad
                // if the active scene is mainMenu or gameOver.
                InterstitialAuto = true;
                Admob.InterstitialStart(InterstitialUnitId);
            }
        }
        else
        {
            print("Show Interstitial Called");
        }
    }

    public void ShowExitInterstitial()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            // Set before showing or loading, so whenever this ad closes, the close handler calls
            // Application.Quit instead of reloading.
            InterstitialExitAd = true;
            if (Interstitial.IsLoaded())
            {
                // The exit ad skips the purchase-status and scene checks that ShowInterstitial
                // applies.
                Interstitial.Show();
                InterstitialAuto = false;
            }
            else
            {
                InterstitialAuto = true;
                Admob.InterstitialStart(InterstitialUnitId);
            }
        }
        else
        {
            print("Exit Ads Called");
        }
    }

    //InterStitial Starter End

    public void DestroyAd()
    {
        Debug.Log("#####Destroy Ad ");

        // Only the banner is destroyed here, loaded or still loading. BannerCached is left
        // unchanged, and the interstitial is not touched.
        if (BannerAd != null)
        {
            Debug.Log("####Destroy Ad calling");
            BannerAd.Destroy();
        }
    }
}
