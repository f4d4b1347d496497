/*
 * Counts down on the continue window ("Continue_Bg") while it shows; the count runs on unscaled
 * time, so a paused game does not stop it. At zero the window closes and the run ends as GM ends
 * it: the daily tasks popup when a task was unlocked, else the fade to the game over scene. The
 * window's buttons continue the run for coins or for a watched video. MNUseExample sets the timer
 * going again after the not-enough-coins popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;

public class ContinueTimer : MonoBehaviour
{
    public bool isContinueTimerStarted;
    public float timeToContinue = 5f;
    public Text timerText;
    public Animator timerAnimator;

    float timeLeft;

    void OnEnable()
    {
        timeLeft = timeToContinue;
        timerText.text = Mathf.CeilToInt(timeLeft).ToString();
        isContinueTimerStarted = true;
    }

    void Update()
    {
        if (!isContinueTimerStarted)
        {
            return;
        }
        timeLeft -= Time.unscaledDeltaTime;
        timerText.text = Mathf.CeilToInt(Mathf.Max(timeLeft, 0)).ToString();
        if (timeLeft <= 0)
        {
            isContinueTimerStarted = false;
            ContinueTimeUp();
        }
    }

    void ContinueTimeUp()
    {
        Debug.Log("ContinueTimeUp");
        GM.instance.continueWindow.SetActive(false);
        GM.instance.isContinueTimeUp = true;
        if (GM.instance.gameMode == GM.GameMode.EndlessMode)
        {
            GM.instance.CheckTheTotalCoinsCollectedForGame(GM.instance.countForCoinCollectionAchievement);
        }
        if (GM.instance.IsAnyOneOfTheAchivementsUnlocked)
        {
            Time.timeScale = 0;
            LocalAchievements.instance.CheckDates();
        }
        else
        {
            GM.instance.StartCoroutine("Fading");
        }
    }

    Parameter[] SessionParameters()
    {
        return new Parameter[] {
            new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
            new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
            new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue)
        };
    }

    public void ContinueForCoins()
    {
        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance._200CoinsButtonClicked, SessionParameters());
        isContinueTimerStarted = false;
        timerAnimator.updateMode = AnimatorUpdateMode.Normal;
        if (PlayerPrefs.GetInt("gems") >= GM.instance.coinsForContinue)
        {
            PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - GM.instance.coinsForContinue);
            FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance._200CoinsSuccessfullyContinued, SessionParameters());
            Player.instance.VideoWatchedSuccessfullyOrCoinsDispensed();
        }
        else
        {
            FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance._200CoinsNotEnoughCoins, SessionParameters());
            MNUseExample.instance.NotEnoughCoins();
        }
    }

    public void ContinueForVideo()
    {
        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.watchVideoButtonClicked, SessionParameters());
        if (NewAdmob.Admob.Interstitial.IsLoaded())
        {
            isContinueTimerStarted = false;
            Player.instance.overlayForChartboostIniOS.SetActive(true);
            NewAdmob.Admob.ShowInterstitial();
        }
        else
        {
            FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.videoNotAvailble, SessionParameters());
            MNUseExample.instance.NoRewardVideosAvailable();
        }
    }
}
