/*
 * Keeps one bool per achievement in line with the signed-in player's achievements, and reports
 * unlocks and step increments back. Full unlocks go through Social.ReportProgress and steps
 * through PlayGamesPlatform.Instance.IncrementAchievement. Every successful report calls
 * LoadAllAchievements, whose asynchronous callback passes each returned id to
 * AssignAchievementStatus, so most flags change only after the service replies. Each method does
 * nothing unless Social.localUser is authenticated, so sign-in must finish first. A static
 * instance set in Awake gives other scripts access, and two string fields hold the id of an unlock
 * still in flight so the same id is not reported twice at once.
 */
using GooglePlayGames;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class AchievementsHolder : MonoBehaviour {

    public bool isAchievementsAreActive;
    #region "AchievementsListID"
    /// <summary>
    /// Each id constant pairs with a bool field below of the same name minus the _id suffix, and
    /// with a case in AssignAchievementStatus. A new achievement needs all three, or its completion
    /// is never recorded locally. The strings go to the service unchanged and are matched against
    /// achievement.id, so they must equal the ids the service returns.
    /// </summary>
    [HideInInspector]
    public const string _Overtake13CarsInSingleRun_id = "ACHIEVEMENT_ID_OVERTAKE_13_CARS_IN_SINGLE_RUN";
    [HideInInspector]
    public const string _Overtake100CarsInSingleRun_id = "ACHIEVEMENT_ID_OVERTAKE_100_CARS_IN_SINGLE_RUN";
    [HideInInspector]
    public const string _Overtake250CarsInSingleRun_id = "ACHIEVEMENT_ID_OVERTAKE_250_CARS_IN_SINGLE_RUN";
    [HideInInspector]
    public const string _Reach120kmph_id = "ACHIEVEMENT_ID_REACH_120_KMPH";
    [HideInInspector]
    public const string _Reach135kmph_id = "ACHIEVEMENT_ID_REACH_135_KMPH";
    [HideInInspector]
    public const string _Reach140kmph_id = "ACHIEVEMENT_ID_REACH_140_KMPH";
    [HideInInspector]
    public const string _Reach150kmph_id = "ACHIEVEMENT_ID_REACH_150_KMPH";
    [HideInInspector]
    public const string _Ride5kmsInsingleRun_id = "ACHIEVEMENT_ID_RIDE_5_KMS_IN_SINGLE_RUN";
    [HideInInspector]
    public const string _Ride10kmsInsingleRun_id = "ACHIEVEMENT_ID_RIDE_10_KMS_IN_SINGLE_RUN";
    [HideInInspector]
    public const string _Ride20kmsInsingleRun_id = "ACHIEVEMENT_ID_RIDE_20_KMS_IN_SINGLE_RUN";
    [HideInInspector]
    public const string _Ride30kmsInsingleRun_id = "ACHIEVEMENT_ID_RIDE_30_KMS_IN_SINGLE_RUN";
    [HideInInspector]
    public const string _CrashOver130kmph_id = "ACHIEVEMENT_ID_CRASH_OVER_130_KMPH";
    [HideInInspector]
    public const string _CrashOver140kmph_id = "ACHIEVEMENT_ID_CRASH_OVER_140_KMPH";
    [HideInInspector]
    public const string _CrashOver145kmph_id = "ACHIEVEMENT_ID_CRASH_OVER_145_KMPH";
    [HideInInspector]
    public const string _Make50CloseCallsInSingleRun_id = "ACHIEVEMENT_ID_MAKE_50_CLOSE_CALLS_IN_SINGLE_RUN";
    [HideInInspector]
    public const string _Make100CloseCallsInSingleRun_id = "ACHIEVEMENT_ID_MAKE_100_CLOSE_CALLS_IN_SINGLE_RUN";
    [HideInInspector]
    public const string _Make200CloseCallsInSingleRun_id = "ACHIEVEMENT_ID_MAKE_200_CLOSE_CALLS_IN_SINGLE_RUN";
    [HideInInspector]
    public const string _Overtake50carsOver140kmphInsingleRun_id = "ACHIEVEMENT_ID_OVERTAKE_50_CARS_OVER_140_KMPH_IN_SINGLE_RUN";
    [HideInInspector]
    public const string _Overtake100carsOver140kmphInsingleRun_id = "ACHIEVEMENT_ID_OVERTAKE_100_CARS_OVER_140_KMPH_IN_SINGLE_RUN";
    [HideInInspector]
    public const string _Unlock3Bikes_id = "ACHIEVEMENT_ID_UNLOCK_3_BIKES";
    [HideInInspector]
    public const string _Upgrade3Bikes_id = "ACHIEVEMENT_ID_UPGRADE_3_BIKES";
    [HideInInspector]
    public const string _collect5000coins_id = "ACHIEVEMENT_ID_COLLECT_5000_COINS";
    [HideInInspector]
    public const string _PlayEndlessMode10Times_id = "ACHIEVEMENT_ID_PLAY_ENDLESS_MODE_10_TIMES";
    [HideInInspector]
    public const string _PlayTimerMode10Times_id = "ACHIEVEMENT_ID_PLAY_TIMER_MODE_10_TIMES";
    [HideInInspector]
    public const string _Continue3Times_id = "ACHIEVEMENT_ID_CONTINUE_3_TIMES";
    [HideInInspector]
    public const string _Continue40Times_id = "ACHIEVEMENT_ID_CONTINUE_40_TIMES";
    [HideInInspector]
    public const string _Continue750Times_id = "ACHIEVEMENT_ID_CONTINUE_750_TIMES";
    [HideInInspector]
    public const string _UseNitro10Times_id = "ACHIEVEMENT_ID_USE_NITRO_10_TIMES";
    [HideInInspector]
    public const string _UseNitro50Times_id = "ACHIEVEMENT_ID_USE_NITRO_50_TIMES";
    [HideInInspector]
    public const string _Use2X10Times_id = "ACHIEVEMENT_ID_USE_2X_10_TIMES";
    [HideInInspector]
    public const string _Use2X50Times_id = "ACHIEVEMENT_ID_USE_2X_50_TIMES";
    [HideInInspector]
    public const string _UseClock10Times_id = "ACHIEVEMENT_ID_USE_CLOCK_10_TIMES";
    [HideInInspector]
    public const string _UseClock50Times_id = "ACHIEVEMENT_ID_USE_CLOCK_50_TIMES";
    [HideInInspector]
    public const string _UseMagnet10Times_id = "ACHIEVEMENT_ID_USE_MAGNET_10_TIMES";
    [HideInInspector]
    public const string _UseMagnet50Times_id = "ACHIEVEMENT_ID_USE_MAGNET_50_TIMES";
    [HideInInspector]
    public const string _UseStar10Times_id = "ACHIEVEMENT_ID_USE_STAR_10_TIMES";
    [HideInInspector]
    public const string _UseStar50Times_id = "ACHIEVEMENT_ID_USE_STAR_50_TIMES";
    [HideInInspector]
    public const string _Use100Powerups_id = "ACHIEVEMENT_ID_USE_100_POWERUPS";
    #endregion
    #region "AchievementsListBool"
    /// <summary>
    /// Written only by AssignAchievementStatus. Every flag starts false and stays false until a
    /// successful report or reload, so reading these before the first load shows each achievement
    /// as not done.
    /// </summary>
    [HideInInspector]
    public bool _Overtake13CarsInSingleRun;
    [HideInInspector]
    public bool _Overtake100CarsInSingleRun;
    [HideInInspector]
    public bool _Overtake250CarsInSingleRun;
    [HideInInspector]
    public bool _Reach120kmph;
    [HideInInspector]
    public bool _Reach135kmph;
    [HideInInspector]
    public bool _Reach140kmph;
    [HideInInspector]
    public bool _Reach150kmph;
    [HideInInspector]
    public bool _Ride5kmsInsingleRun;
    [HideInInspector]
    public bool _Ride10kmsInsingleRun;
    [HideInInspector]
    public bool _Ride20kmsInsingleRun;
    [HideInInspector]
    public bool _Ride30kmsInsingleRun;
    [HideInInspector]
    public bool _CrashOver130kmph;
    [HideInInspector]
    public bool _CrashOver140kmph;
    [HideInInspector]
    public bool _CrashOver145kmph;
    [HideInInspector]
    public bool _Make50CloseCallsInSingleRun;
    [HideInInspector]
    public bool _Make100CloseCallsInSingleRun;
    [HideInInspector]
    public bool _Make200CloseCallsInSingleRun;
    [HideInInspector]
    public bool _Overtake50carsOver140kmphInsingleRun;
    [HideInInspector]
    public bool _Overtake100carsOver140kmphInsingleRun;
    [HideInInspector]
    public bool _Unlock3Bikes;
    [HideInInspector]
    public bool _Upgrade3Bikes;
    [HideInInspector]
    public bool _collect5000coins;
    [HideInInspector]
    public bool _PlayEndlessMode10Times;
    [HideInInspector]
    public bool _PlayTimerMode10Times;
    [HideInInspector]
    public bool _Continue3Times;
    [HideInInspector]
    public bool _Continue40Times;
    [HideInInspector]
    public bool _Continue750Times;
    [HideInInspector]
    public bool _UseNitro10Times;
    [HideInInspector]
    public bool _UseNitro50Times;
    [HideInInspector]
    public bool _Use2X10Times;
    [HideInInspector]
    public bool _Use2X50Times;
    [HideInInspector]
    public bool _UseClock10Times;
    [HideInInspector]
    public bool _UseClock50Times;
    [HideInInspector]
    public bool _UseMagnet10Times;
    [HideInInspector]
    public bool _UseMagnet50Times;
    [HideInInspector]
    public bool _UseStar10Times;
    [HideInInspector]
    public bool _UseStar50Times;
    [HideInInspector]
    public bool _Use100Powerups;
    #endregion
    /// <summary>
    /// Holds the last non-empty array returned by Social.LoadAchievements. It stays null until a
    /// load returns at least one entry, and an empty reply leaves the previous array in place.
    /// </summary>
    public IAchievement[] achievementData;
    /// <summary>
    /// Awake overwrites this, so if several copies exist, the last one to wake is the one other
    /// scripts reach.
    /// </summary>
    public static AchievementsHolder instance;
    /// <summary>
    /// Id of the full unlock UnlockNormalAchievement has in flight, or null. It blocks only an
    /// immediate repeat of that same id, because a call with another id overwrites it.
    /// </summary>
    string thePreviousAchievementCalled;
    /// <summary>
    /// Same guard for the coin-collection ReportProgress path. It is kept separate so that path and
    /// UnlockNormalAchievement do not block each other.
    /// </summary>
    string thePreviousAchievementCalled_CoinsCollected;
    static Dictionary<string, int> rk;
    private void Awake()
    {
        Debug.Log(4);
      // Set in Awake so the reference exists before any Start method in the loaded scene reads it.
      instance = this;
    }

    void Start()
    {

    }

    void Update()
    {

    }
    /// <summary>
    /// Returns at once, and the lambda runs when the service replies, so callers cannot read
    /// refreshed flags right after the call returns.
    /// </summary>
    public void LoadAllAchievements()
    {
        if (Social.localUser.authenticated)
            Social.LoadAchievements( achievements =>
            {
                // An empty reply changes neither the flags nor achievementData.
                if (achievements.Length > 0)
                {
                    Debug.Log("Got " + achievements.Length + " achievement instances");
                    foreach (IAchievement achievement in achievements)
                    {
                        Debug.Log(achievement.id + "  " + achievement.completed);
                        // completed is copied as given, so a reload can also turn a flag back to
                        // false if the service reports the achievement as incomplete.
                        AssignAchievementStatus(achievement.id, achievement.completed);
                    }
                    // Stored after the loop, so achievementData and the flags describe the same
                    // reply.
                    achievementData = achievements;
                }
                else
                    Debug.Log("No achievements returned");
            });
    }

    /// <summary>
    /// Reports 100 percent, which unlocks the achievement in one step. For example, two calls with
    /// the same id before the first callback runs send one report, and the second call is dropped.
    /// </summary>
    public void UnlockNormalAchievement(string achievementId)
    {
        Debug.Log("UnlockNormalAchievement");
        Debug.Log("achievementId " + achievementId);
        if (Social.localUser.authenticated&&achievementId!= thePreviousAchievementCalled)
        {
            thePreviousAchievementCalled = achievementId;
            // The callback runs later; the guard field set just above is what stops repeat sends
            // until then.
            Social.ReportProgress(achievementId, 100.0, success =>
           {
               // Cleared whether or not the report succeeded, so a failed unlock can be retried by
               // calling again.
               thePreviousAchievementCalled = null;
               if (success)
               {
                   Debug.Log("success "+ success);
                   // Sets the flag at once instead of waiting for the reload below, so checks made
                   // before that reply already see it as done.
                   AssignAchievementStatus(achievementId, true);
                   // When a close-call achievement unlocks, GM.instance.totalCloseCalls is zeroed.
                   // The two overtake groups below zero their own counters, and every other id
                   // leaves the counters unchanged.
                   if (achievementId == _Make50CloseCallsInSingleRun_id||
                   achievementId == _Make100CloseCallsInSingleRun_id ||
                   achievementId == _Make200CloseCallsInSingleRun_id)
                   {
                       GM.instance.totalCloseCalls = 0;
                   }
                  else if (achievementId == _Overtake50carsOver140kmphInsingleRun_id ||
                   achievementId == _Overtake100carsOver140kmphInsingleRun_id)
                   {
                       GM.instance.totalCarsCrossedOver140KmphInSingleRun = 0;
                   }
                  else if(achievementId == _Overtake13CarsInSingleRun_id ||
                   achievementId == _Overtake100CarsInSingleRun_id ||
                   achievementId == _Overtake250CarsInSingleRun_id)
                   {
                       GM.instance.totalCarsCrossedInSingleRun = 0;
                   }
                   // Reloads every flag and achievementData from the service after the change.
                   LoadAllAchievements();
               }
           });
        }
    }

    /// <summary>
    /// Adds count steps, and the service decides when the step total completes the achievement. No
    /// flag is set here; the reload on success updates it. A failed increment is not retried, and
    /// there is no in-flight guard, so each call sends its own increment.
    /// </summary>
    public void UnlockIncrementalAchievements(string achievementId, int count)
    {
        if (Social.localUser.authenticated)
        {
            // Both the request and the callback go through the Play Games platform object, not the
            // generic Social API used elsewhere in this class.
            PlayGamesPlatform.Instance.IncrementAchievement(achievementId, count, success =>
            {
                if (success)
                {
                    LoadAllAchievements();
                    Debug.Log("IncrementalAchievement");
                }
            });
        }
    }

    /// <summary>
    /// Behaves the same as the two-argument UnlockIncrementalAchievements apart from its log text.
    /// </summary>
    public void UnlockIncrementalAchievementsForCoinCollection(string achievementId, int count)
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.IncrementAchievement(achievementId, count, success =>
            {
                if (success)
                {
                    LoadAllAchievements();
                    Debug.Log("UnlockIncrementalAchievementsForCoinCollection");
                }
            });
        }
    }

    /// <summary>
    /// Unlocks a coin achievement outright with 100 percent progress instead of adding steps. It
    /// uses the same in-flight guard pattern as UnlockNormalAchievement but with its own field.
    /// Unlike that method, it sets no flag directly and resets no counters, relying only on the
    /// reload.
    /// </summary>
    public void UnlockIncrementalAchievementsForCoinCollection_WithReportProgress(string achievementId)
    {
        if (Social.localUser.authenticated&& thePreviousAchievementCalled_CoinsCollected != achievementId)
        {
            thePreviousAchievementCalled_CoinsCollected = achievementId;
            Social.ReportProgress(achievementId, 100.0, success =>
            {
                // Cleared on failure too, so the same coin achievement can be reported again
                // later.
                thePreviousAchievementCalled_CoinsCollected = null;
                if (success)
                {
                    LoadAllAchievements();
                    Debug.Log("UnlockIncrementalAchievementsForCoinCollection_WithReportProgress");
                }
            });
        }
    }


    /// <summary>
    /// Same increment as the two-argument overload, but on success it also marks a bike entry in
    /// BikeDetailsManager.instance.loadedData.
    /// </summary>
    public void UnlockIncrementalAchievements(string achievementId, int count, int valueOfIndex)
    {
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.IncrementAchievement(achievementId, count, success =>
            {
                if (success)
                {
                    LoadAllAchievements();
                    // valueOfIndex is one-based, so a value of 3 marks bikes[2]. It must lie
                    // between 1 and the number of bikes, or the indexing throws inside the
                    // callback. The mark is set only on success, so a failed increment leaves the
                    // bike unmarked.
                    BikeDetailsManager.instance.loadedData.bikes[valueOfIndex-1].isAchievementUpdatedForTheBike = true;
                    // Called after the mark is set, within the same success branch.
                    BikeUpgrade.instance.StoreUpgradedDataToJson();
                    Debug.Log("IncrementalAchievement_BikeUpgrade");
                }
            });
        }
    }
    //--------------------------------------------------------------------------------------------------------


    private void AssignAchievementStatus(string achievementId, bool completed)
    {
        // A switch on string constants compares exactly and is case-sensitive. Ids without a case
        // fall through to default and change nothing.
        switch (achievementId)
        {
            case _Overtake13CarsInSingleRun_id:
                _Overtake13CarsInSingleRun = completed;
                break;
            case _Overtake100CarsInSingleRun_id:
                _Overtake100CarsInSingleRun = completed;
                break;
            case _Overtake250CarsInSingleRun_id:
                _Overtake250CarsInSingleRun = completed;
                break;
            case _Reach120kmph_id:
                _Reach120kmph = completed;
                break;
            case _Reach135kmph_id:
                _Reach135kmph = completed;
                break;
            case _Reach140kmph_id:
                _Reach140kmph = completed;
                break;
            case _Reach150kmph_id:
                _Reach150kmph = completed;
                break;
            case _Ride5kmsInsingleRun_id:
                _Ride5kmsInsingleRun = completed;
                break;
            case _Ride10kmsInsingleRun_id:
                _Ride10kmsInsingleRun = completed;
                break;
            case _Ride20kmsInsingleRun_id:
                _Ride20kmsInsingleRun = completed;
                break;
            case _Ride30kmsInsingleRun_id:
                _Ride30kmsInsingleRun = completed;
                break;
            case _CrashOver130kmph_id:
                _CrashOver130kmph = completed;
                break;
            case _CrashOver140kmph_id:
                _CrashOver140kmph = completed;
                break;
            case _CrashOver145kmph_id:
                _CrashOver145kmph = completed;
                break;
            case _Make50CloseCallsInSingleRun_id:
                _Make50CloseCallsInSingleRun = completed;
                break;
            case _Make100CloseCallsInSingleRun_id:
                _Make100CloseCallsInSingleRun = completed;
                break;
            case _Make200CloseCallsInSingleRun_id:
                _Make200CloseCallsInSingleRun = completed;
                break;
            case _Overtake50carsOver140kmphInsingleRun_id:
                _Overtake50carsOver140kmphInsingleRun = completed;
                break;
            case _Overtake100carsOver140kmphInsingleRun_id:
                _Overtake100carsOver140kmphInsingleRun = completed;
                break;
            case _Unlock3Bikes_id:
                _Unlock3Bikes = completed;
                break;
            case _Upgrade3Bikes_id:
                _Upgrade3Bikes = completed;
                break;
            case _collect5000coins_id:
                _collect5000coins = completed;
                break;
            case _PlayEndlessMode10Times_id:
                _PlayEndlessMode10Times = completed;
                break;
            case _PlayTimerMode10Times_id:
                _PlayTimerMode10Times = completed;
                break;
            case _Continue3Times_id:
                _Continue3Times = completed;
                break;
            case _Continue40Times_id:
                _Continue40Times = completed;
                break;
            case _Continue750Times_id:
                _Continue750Times = completed;
                break;
            case _UseNitro10Times_id:
                _UseNitro10Times = completed;
                break;
            case _UseNitro50Times_id:
                _UseNitro50Times = completed;
                break;
            case _Use2X10Times_id:
                _Use2X10Times = completed;
                break;
            case _Use2X50Times_id:
                _Use2X50Times = completed;
                break;
            case _UseClock10Times_id:
                _UseClock10Times = completed;
                break;
            case _UseClock50Times_id:
                _UseClock50Times = completed;
                break;
            case _UseMagnet10Times_id:
                _UseMagnet10Times = completed;
                break;
            case _UseMagnet50Times_id:
                _UseMagnet50Times = completed;
                break;
            case _UseStar10Times_id:
                _UseStar10Times = completed;
                break;
            case _UseStar50Times_id:
                _UseStar50Times = completed;
                break;
            case _Use100Powerups_id:
                _Use100Powerups = completed;
                break;
            // Unmatched ids, including ones the service knows but this class does not, are ignored
            // here.
            default:
                break;
        }
    }
}
