/*
 * Sends saved high scores to the game service's leaderboards and opens the leaderboard and
 * achievement screens, signing the player in first when needed. Endless mode uses one fixed board
 * ID. Timed mode uses four Android board IDs, one per difficulty, which Start copies into an array
 * indexed by the saved sub-mode. When the player is not signed in but the device is online,
 * ShowLeaderBoard and ShowAchievements authenticate and then call themselves again, so the screen
 * opens after sign-in. When offline, a network dialog is shown instead.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using Firebase;
using Firebase.Analytics;


public class GameLeaderboard : MonoBehaviour
{

    /// <summary>
    /// Set by the first instance to wake. Later instances leave it unchanged and are not destroyed.
    /// </summary>
    public static GameLeaderboard instance;

    // id of the leaderboard to use
    private string leaderboard = "YOUR_LEADERBOARD_ID";

    /// <summary>
    /// These IDs are set in the Inspector. Start copies the Android ones into
    /// LeaderboardsForTimerMode in Beginner to Expert order.
    /// </summary>
    [Header("Timer Mode Leaderboards")]
    public string beginnerBoard_Android;
    public string beginnerBoard_iOS;
    public string NoviceBoard_Android;
    public string NoviceBoard_iOS;
    public string IntermediateBoard_Android;
    public string IntermediateBoard_iOS;
    public string ExpertBoard_Android;
    public string ExpertBoard_iOS;

    //This will be Dynamically changed  by Using these string constants
    private string BeginnnerSubMode = "Beginnner_Score";
    /// <summary>
    /// Like BeginnnerSubMode, these are PlayerPrefs keys that hold each difficulty's timed-mode
    /// score, read by TimerModeScoreAdding.
    /// </summary>
    private string NoviceSubMode = "Novice_Score";
    private string IntermediateSubMode = "Intermediate_Score";
    private string ExpertSubMode = "Expert_Score";

    /// <summary>
    /// The index is SelectedSubMode minus one. For example, SelectedSubMode 3 gives index 2, which
    /// is IntermediateBoard_Android. Entries stay null until Start runs.
    /// </summary>
    private string[] LeaderboardsForTimerMode = new string[4];

    void Awake()
    {
        if (instance == null)
        {
            instance = this;

        }
    }

    // Start is called before the first frame update
    void Start()
    {
        LeaderboardsForTimerMode[0] = beginnerBoard_Android;
        LeaderboardsForTimerMode[1] = NoviceBoard_Android;
        LeaderboardsForTimerMode[2] = IntermediateBoard_Android;
        LeaderboardsForTimerMode[3] = ExpertBoard_Android;
    }

    /// <summary>
    /// This follows the same sign-in flow as AuthenticationForLeaderboard.LogIn. Achievements load
    /// only when sign-in succeeds, achievements are active and the local user reports as
    /// authenticated.
    /// </summary>
    public void LogIn()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Login Sucess");
                if (AchievementsHolder.instance.isAchievementsAreActive)
                {
                    if (Social.localUser.authenticated)
                    {
                        AchievementsHolder.instance.LoadAllAchievements();
                    }
                }
            }
            else
            {
                Debug.Log("Login failed");
            }
        });
    }
    // Add score to specific leaderboard on Android
    public void OnAddScoreLeaderBorad(int numberToBeAdded)
    {
        // Without a signed-in user nothing is sent and nothing is logged. The board ID is fixed to
        // the endless-mode board whatever the caller intends.
        if (Social.localUser.authenticated)
        {
            // This is currently hardcoding the adding of scores to Endless Mode
            string leaderboardID = "YOUR_LEADERBOARD_ID";

            // ReportScore runs asynchronously. The callback only logs the outcome, so a failed
            // report is not retried.
            Social.ReportScore(numberToBeAdded, leaderboardID, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Score Updated");
                }
                else
                {
                    Debug.Log("Update Score Fail");
                }
            });
        }
        else
        {
        }
    }



    // Show leaderboard UI on Android
    public void ShowLeaderBoard()
    {
        if (Social.localUser.authenticated)
        {

            // Resubmits the saved endless-mode best (key hScore, read as 0 if never saved) each
            // time the screen is opened. The timed-mode scores are resent only on the sign-in path
            // below.
            OnAddScoreLeaderBorad(PlayerPrefs.GetInt("hScore"));

            // Outside the gameOver scene, every board is listed. Inside it, the board for the mode
            // just played is chosen from GameMode. In time mode, SelectedSubMode must be 1 to 4,
            // and a GameMode other than the two values opens nothing.
            if (SceneManager.GetActiveScene().name != "gameOver")
            {
                //Shows all Leaderboards
                ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI();
            }
            else
            {
                //Selects Leaderboard according to game Mode
                if (PlayerPrefs.GetString("GameMode") == "EndlessMode")
                {
                    ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderboard);
                }
                else if (PlayerPrefs.GetString("GameMode") == "TimeMode")
                {
                    ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(LeaderboardsForTimerMode[PlayerPrefs.GetInt("SelectedSubMode") - 1]);
                }

            }

        }
        else
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                // After sign-in succeeds, this pushes the endless best and all four timed bests,
                // then calls ShowLeaderBoard again. Now that the player is authenticated, that
                // call takes the first branch and opens the screen.
                Social.localUser.Authenticate((bool success) =>
                {
                    if (success)
                    {
                        OnAddScoreLeaderBorad(PlayerPrefs.GetInt("hScore"));
                        TimerModeScoreAdding();
                        ShowLeaderBoard();
                        Debug.Log("Login Sucess");
                    }
                    else
                    {
                        Debug.Log("Login failed");
                    }
                }
                );
            }
            else
            {
                MNUseExample.instance.DialogForNetworkConnection();
            }

        }


        // This runs on every call, whichever branch was taken, including the repeat call made
        // after a successful sign-in. Each event carries the user, session and session-count
        // parameters held by FirebaseEventDecider.
        Parameter[] Items_Parameters = new Parameter[] {

            new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId ,FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
            new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId ,FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
            new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount ,FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue)
            };

        FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.leaderboardButtonClicked, parameters: Items_Parameters);
    }
    // For Timer Mode
    void TimerModeScoreAdding()
    {

        // Each difficulty's saved timed score goes to its Android board. A key that was never
        // saved reads as 0 and is still reported.
        AddTimerModeScore(PlayerPrefs.GetInt(BeginnnerSubMode), beginnerBoard_Android);
        AddTimerModeScore(PlayerPrefs.GetInt(NoviceSubMode), NoviceBoard_Android);
        AddTimerModeScore(PlayerPrefs.GetInt(IntermediateSubMode), IntermediateBoard_Android);
        AddTimerModeScore(PlayerPrefs.GetInt(ExpertSubMode), ExpertBoard_Android);
    }

    //This Function will add all scores for timer mode
    public void AddTimerModeScore(int numberToBeAdded, string boardID)
    {
        // The score is skipped without a message when the player is not signed in.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(numberToBeAdded, boardID, (bool success) =>
            {
                if (success)
                {
                    Debug.Log("Score Updated Timer Mode");
                }
                else
                {
                    Debug.Log("Update Score Fail Timer Mode");
                }
            });
        }
    }

    /// <summary>
    /// Uses the same pattern as ShowLeaderBoard: open the screen if signed in, otherwise sign in
    /// and call again if online, or show the network dialog if offline.
    /// </summary>
    public void ShowAchievements()
    {
        if (Social.localUser.authenticated)
        {

            ((PlayGamesPlatform)Social.Active).ShowAchievementsUI();
        }
        else
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                Social.localUser.Authenticate((bool success) =>
                {
                    if (success)
                    {
                        ShowAchievements();
                        Debug.Log("Login Sucess");
                    }
                    else
                    {
                        Debug.Log("Login failed");
                    }
                }
                );
            }
            else
            {
                MNUseExample.instance.DialogForNetworkConnection();
            }
        }
    }
    public void ReportAchievement()
    {

    }

}
