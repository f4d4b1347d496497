/*
 * Keeps a local copy of which platform achievements are completed, and sends unlock and progress
 * reports through Unity's Social API and the Google Play Games plugin. LoadAllAchievements fetches
 * every achievement for the signed-in user and passes each id through AssignAchievementStatus into
 * one bool field per id. The unlock methods report progress and, on success, call
 * LoadAllAchievements again so the bool fields and achievementData catch up.
 * UnlockNormalAchievement also sets its flag directly and zeroes the matching single-run counters
 * on GM.instance. Every public method does nothing unless the local user is authenticated, and
 * nothing is queued to be sent later.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class AchievementsHolder_iOS : MonoBehaviour
{
    /// <summary>
    /// These are achievement id strings sent to the platform and matched in
    /// AssignAchievementStatus. Each has a bool field of the same name without the _id suffix, so
    /// adding an achievement needs a constant, a bool and a switch case.
    /// </summary>
    [HideInInspector]
    public const string _PlayEndlessMode10Times_id = "PlayEndlessMode10Times";
    [HideInInspector]
    public const string _PlayTimerMode10Times_id = "PlayTimerMode10Times";

    [HideInInspector]
    public const string _Continue3Times_id = "Continue3Times";
    [HideInInspector]
    public const string _Continue40Times_id = "Continue40Times";
    [HideInInspector]
    public const string _Continue750Times_id = "Continue750Times";

    [HideInInspector]
    public const string _UseNitro10Times_id = "UseNitro10Times";
    [HideInInspector]
    public const string _UseNitro50Times_id = "UseNitro50Times";
    [HideInInspector]
    public const string _Use2X10Times_id = "Use2X10Times";
    [HideInInspector]
    public const string _Use2X50Times_id = "Use2X50Times";
    [HideInInspector]
    public const string _UseClock10Times_id = "UseClock10Times";
    [HideInInspector]
    public const string _UseClock50Times_id = "UseClock50Times";
    [HideInInspector]
    public const string _UseMagnet10Times_id = "UseMagnet10Times";
    [HideInInspector]
    public const string _UseMagnet50Times_id = "UseMagnet50Times";
    [HideInInspector]
    public const string _UseStar10Times_id = "UseStar10Times";
    [HideInInspector]
    public const string _UseStar50Times_id = "UseStar50Times";
    [HideInInspector]
    public const string _Use100Powerups_id = "Use100Powerups";

    [HideInInspector]
    public const string _Overtake13CarsInSingleRun_id = "Overtake13CarsInSingleRun";
    [HideInInspector]
    public const string _Overtake100CarsInSingleRun_id = "Overtake100CarsInSingleRun";
    [HideInInspector]
    public const string _Overtake250CarsInSingleRun_id = "Overtake250CarsInSingleRun";

    [HideInInspector]
    public const string _Reach120kmph_id = "Reach120kmph";
    [HideInInspector]
    public const string _Reach135kmph_id = "Reach135kmph";
    [HideInInspector]
    public const string _Reach140kmph_id = "Reach140kmph";
    [HideInInspector]
    public const string _Reach150kmph_id = "Reach150kmph";

    [HideInInspector]
    public const string _Ride5kmsInsingleRun_id = "Ride5kmsInsingleRun";
    [HideInInspector]
    public const string _Ride10kmsInsingleRun_id = "Ride10kmsInsingleRun";
    [HideInInspector]
    public const string _Ride20kmsInsingleRun_id = "Ride20kmsInsingleRun";
    [HideInInspector]
    public const string _Ride30kmsInsingleRun_id = "Ride30kmsInsingleRun";

    [HideInInspector]
    public const string _CrashOver130kmph_id = "CrashOver130kmph";
    [HideInInspector]
    public const string _CrashOver140kmph_id = "CrashOver140kmph";
    [HideInInspector]
    public const string _CrashOver145kmph_id = "CrashOver145kmph";

    [HideInInspector]
    public const string _Make50CloseCallsInSingleRun_id = "Make50CloseCallsInSingleRun";
    [HideInInspector]
    public const string _Make100CloseCallsInSingleRun_id = "Make100CloseCallsInSingleRun";
    [HideInInspector]
    public const string _Make200CloseCallsInSingleRun_id = "Make200CloseCallsInSingleRun";

    [HideInInspector]
    public const string _Overtake50carsOver140kmphInsingleRun_id = "Overtake50carsOver140kmphInsingleRun";
    [HideInInspector]
    public const string _Overtake100carsOver140kmphInsingleRun_id = "Overtake100carsOver140kmphInsingleRun";

    [HideInInspector]
    public const string _Unlock3Bikes_id = "Unlock3Bikes";
    [HideInInspector]
    public const string _Upgrade3Bikes_id = "Upgrade3Bikes";
    [HideInInspector]
    public const string _collect5000coins_id = "collect5000coins";

    /// <summary>
    /// Completion flags stay false until LoadAllAchievements returns data or
    /// UnlockNormalAchievement succeeds, so they are only as current as the last successful report
    /// or load.
    /// </summary>
    [HideInInspector]
    public bool _Overtake13CarsInSingleRun, _Overtake100CarsInSingleRun, _Overtake250CarsInSingleRun;

    [HideInInspector]
    public bool _Reach120kmph, _Reach135kmph, _Reach140kmph, _Reach150kmph;

    [HideInInspector]
    public bool _Ride5kmsInsingleRun, _Ride10kmsInsingleRun, _Ride20kmsInsingleRun, _Ride30kmsInsingleRun;

    [HideInInspector]
    public bool _CrashOver130kmph, _CrashOver140kmph, _CrashOver145kmph;

    [HideInInspector]
    public bool _Make50CloseCallsInSingleRun, _Make100CloseCallsInSingleRun, _Make200CloseCallsInSingleRun;

    [HideInInspector]
    public bool _Overtake50carsOver140kmphInsingleRun, _Overtake100carsOver140kmphInsingleRun;

    [HideInInspector]
    public bool _Unlock3Bikes,  _Upgrade3Bikes,  _collect5000coins;

    [HideInInspector]
    public bool _PlayEndlessMode10Times, _PlayTimerMode10Times;

    [HideInInspector]
    public bool _Continue3Times, _Continue40Times, _Continue750Times;

    [HideInInspector]
    public bool _UseNitro10Times, _UseNitro50Times;
    [HideInInspector]
    public bool _Use2X10Times, _Use2X50Times;
    [HideInInspector]
    public bool _UseClock10Times, _UseClock50Times;
    [HideInInspector]
    public bool _UseMagnet10Times, _UseMagnet50Times;
    [HideInInspector]
    public bool _UseStar10Times,_UseStar50Times;
    [HideInInspector]
    public bool _Use100Powerups;

     /// <summary>
     /// Holds the last non-empty array returned by Social.LoadAchievements. It stays null until a
     /// load returns at least one achievement, and a later empty load does not clear it.
     /// </summary>
     public IAchievement[] achievementData;

    /// <summary>
    /// Awake sets this with no null check, so if more than one holder exists the last one to wake
    /// wins.
    /// </summary>
    public static AchievementsHolder_iOS instance;
    /// <summary>
    /// Id of the normal unlock whose callback has not yet arrived, used to drop repeated calls for
    /// the same id. The callback clears it whether the report succeeded or not.
    /// </summary>
    private string thePreviousAchievementCalled;
     /// <summary>
     /// Same pending-id guard as above, kept apart so coin reports and normal unlocks don't block
     /// each other.
     /// </summary>
     private string thePreviousAchievementCalled_CoinsCollected;
     private static Dictionary<string, int> rp;

    private void Awake() {
        Debug.Log("5");
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Runs asynchronously: the callback fills the bool fields first and then replaces
    /// achievementData. Ids that AssignAchievementStatus does not know are logged and otherwise
    /// ignored.
    /// </summary>
    public void LoadAllAchievements()
    {
        if (Social.localUser.authenticated) {
            Social.LoadAchievements (achievements => {
                // An empty result leaves both the flags and achievementData unchanged.
                if (achievements.Length > 0)
                {
                    Debug.Log ("Got " + achievements.Length + " achievement instances");
                    foreach (IAchievement achievement in achievements) {
                        Debug.Log(achievement.id + "  " + achievement.completed);
                        AssignAchievementStatus(achievement.id, achievement.completed);
                    }
                    achievementData = achievements;
                }
                else
                    Debug.Log ("No achievements returned");
             });
        }
    }

    /// <summary>
    /// Reports an achievement as fully complete (100 percent) through Social.ReportProgress.
    /// </summary>
    public void UnlockNormalAchievement(string achievementId)
     {

         Debug.Log("UnlockNormalAchievement");

         Debug.Log("achievementId " + achievementId);
        if (Social.localUser.authenticated) {
            // Skips the call while a report for the same id is pending, for example when this is
            // called on every frame that the condition holds. Only the latest id is remembered, so
            // calling for B while A is pending replaces the guard with B, and A's callback then
            // clears it to null.
            if (achievementId != thePreviousAchievementCalled) {
                thePreviousAchievementCalled = achievementId;
                Social.ReportProgress(achievementId, 100.0, success =>
                {
                    // The guard is cleared before success is checked, so a failed report can be
                    // retried on the next call.
                    thePreviousAchievementCalled = null;
                    if (success)
                    {
                        Debug.Log("success " + success);
                        AssignAchievementStatus(achievementId, true);
                        // Once a single-run count achievement succeeds, the GM counter that fed it
                        // is set back to zero. For example, unlocking Make50CloseCallsInSingleRun
                        // resets totalCloseCalls to 0, and the 140 km/h and plain overtake groups
                        // reset their own counters.
                        if (achievementId == _Make50CloseCallsInSingleRun_id || achievementId == _Make100CloseCallsInSingleRun_id || achievementId == _Make200CloseCallsInSingleRun_id)
                        {
                            GM.instance.totalCloseCalls = 0;
                        }
                        else if(achievementId == _Overtake50carsOver140kmphInsingleRun_id || achievementId == _Overtake100carsOver140kmphInsingleRun_id)
                        {
                            GM.instance.totalCarsCrossedOver140KmphInSingleRun = 0;
                        }
                        else if(achievementId == _Overtake13CarsInSingleRun_id || achievementId == _Overtake100CarsInSingleRun_id || achievementId == _Overtake250CarsInSingleRun_id)
                        {
                            GM.instance.totalCarsCrossedInSingleRun = 0;
                        }
                        // Reloads so that the flags for any other achievements that changed also
                        // refresh.
                        LoadAllAchievements();
                    }
                });
            }
        }
     }

     /// <summary>
     /// Adds count steps to an incremental achievement by calling the Google Play Games plugin
     /// directly rather than Social. There is no pending guard here, so each call sends its own
     /// increment.
     /// </summary>
     public void UnlockIncrementalAchievements(string achievementId , int count)
     {
       if (Social.localUser.authenticated) {
            GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
             achievementId, count, (bool success) => {
                if (success)
                {
                    LoadAllAchievements();
                    Debug.Log("IncrementalAchievement");
                }
             });
       }
         
     }

     /// <summary>
     /// Same flow as UnlockIncrementalAchievements, kept as a separate entry point for coin
     /// collection and differing only in its log text.
     /// </summary>
     public void UnlockIncrementalAchievementsForCoinCollection(string achievementId , int count)
     {
       if (Social.localUser.authenticated) {
            GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
             achievementId, count, (bool success) => {
                if (success)
                {
                    LoadAllAchievements();
                    Debug.Log("UnlockIncrementalAchievementsForCoinCollection");
                }
             });
       }
         
     }

     /// <summary>
     /// Reports the coin achievement as 100 percent complete instead of incrementing it. It uses
     /// its own pending-id guard, and on success it only reloads, without setting a flag directly.
     /// </summary>
     public void UnlockIncrementalAchievementsForCoinCollection_WithReportProgress(string achievementId)
     {
       if (Social.localUser.authenticated) {
            if (thePreviousAchievementCalled_CoinsCollected != achievementId) {
                thePreviousAchievementCalled_CoinsCollected = achievementId;
                Social.ReportProgress(achievementId, 100.0, success =>
                {
                    thePreviousAchievementCalled_CoinsCollected = null;
                    if (success)
                    {
                        LoadAllAchievements();
                        Debug.Log("UnlockIncrementalAchievementsForCoinCollection_WithReportProgress");
                    }
                });
            }
       }
         
     }

     /// <summary>
     /// Increments the achievement and, on success, marks the bike and saves the bike data.
     /// valueOfIndex is 1-based: passing 3 sets bikes[2].isAchievementUpdatedForTheBike, then
     /// BikeUpgrade.instance writes the data out.
     /// </summary>
     public void UnlockIncrementalAchievements(string achievementId , int count, int valueOfIndex)
     {
       if (Social.localUser.authenticated) {
            GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
             achievementId, count, (bool success) => {
                if (success)
                {
                    LoadAllAchievements();
                    BikeDetailsManager.instance.loadedData.bikes[valueOfIndex-1].isAchievementUpdatedForTheBike = true;
                    BikeUpgrade.instance.StoreUpgradedDataToJson();
                    Debug.Log("IncrementalAchievement_BikeUpgrade");
                }
             });
       }
         
     }

     /// <summary>
     /// Maps a platform id to its bool field, and an id with no matching constant reaches default
     /// and changes nothing. Loads pass the platform's own completed value, so this can also set a
     /// flag back to false.
     /// </summary>
     private void AssignAchievementStatus(string achievementId, bool completed)
     {
        switch(achievementId) {
                    case _Overtake13CarsInSingleRun_id:{_Overtake13CarsInSingleRun = completed; break;}
                    case _Overtake100CarsInSingleRun_id:{_Overtake100CarsInSingleRun = completed; break;}
                    case _Overtake250CarsInSingleRun_id:{_Overtake250CarsInSingleRun = completed; break;}
                    case _Reach120kmph_id:{_Reach120kmph = completed; break;}
                    case _Reach135kmph_id:{_Reach135kmph = completed; break;}
                    case _Reach140kmph_id:{_Reach140kmph = completed; break;}
                    case _Reach150kmph_id:{_Reach150kmph = completed; break;}
                    case _Ride5kmsInsingleRun_id:{_Ride5kmsInsingleRun = completed; break;}
                    case _Ride10kmsInsingleRun_id:{_Ride10kmsInsingleRun = completed; break;}
                    case _Ride20kmsInsingleRun_id:{_Ride20kmsInsingleRun = completed; break;}
                    case _Ride30kmsInsingleRun_id:{_Ride30kmsInsingleRun = completed; break;}
                    case _CrashOver130kmph_id:{_CrashOver130kmph = completed; break;}
                    case _CrashOver140kmph_id:{_CrashOver140kmph = completed; break;}
                    case _CrashOver145kmph_id:{_CrashOver145kmph = completed; break;}
                    case _Make50CloseCallsInSingleRun_id:{_Make50CloseCallsInSingleRun = completed; break;}
                    case _Make100CloseCallsInSingleRun_id:{_Make100CloseCallsInSingleRun = completed; break;}
                    case _Make200CloseCallsInSingleRun_id:{_Make200CloseCallsInSingleRun = completed; break;}
                    case _Overtake50carsOver140kmphInsingleRun_id:{_Overtake50carsOver140kmphInsingleRun = completed; break;}
                    case _Overtake100carsOver140kmphInsingleRun_id:{_Overtake100carsOver140kmphInsingleRun = completed; break;}
                    case _Unlock3Bikes_id:{_Unlock3Bikes = completed; break;}
                    case _Upgrade3Bikes_id:{_Upgrade3Bikes = completed; break;}
                    case _collect5000coins_id:{_collect5000coins = completed; break;}
                    case _PlayEndlessMode10Times_id:{_PlayEndlessMode10Times = completed; break;}
                    case _PlayTimerMode10Times_id:{_PlayTimerMode10Times = completed; break;}
                    case _Continue3Times_id:{_Continue3Times = completed; break;}
                    case _Continue40Times_id:{_Continue40Times = completed; break;}
                    case _Continue750Times_id:{_Continue750Times = completed; break;}
                    case _UseNitro10Times_id:{_UseNitro10Times = completed; break;}
                    case _UseNitro50Times_id:{_UseNitro50Times = completed; break;}
                    case _Use2X10Times_id:{_Use2X10Times = completed; break;}
                    case _Use2X50Times_id:{_Use2X50Times = completed; break;}
                    case _UseClock10Times_id:{_UseClock10Times = completed; break;}
                    case _UseClock50Times_id:{_UseClock50Times = completed; break;}
                    case _UseMagnet10Times_id:{_UseMagnet10Times = completed; break;}
                    case _UseMagnet50Times_id:{_UseMagnet50Times = completed; break;}
                    case _UseStar10Times_id:{_UseStar10Times = completed; break;}
                    case _UseStar50Times_id:{_UseStar50Times = completed; break;}
                    case _Use100Powerups_id:{_Use100Powerups = completed; break;}
                    default: break;
        }
     }





}
