/*
 * Activates the Play Games platform and signs the player in once per app run, but only when the
 * device has a network connection. On success, if achievements are active and the user reports as
 * authenticated, it asks AchievementsHolder.instance to load all achievements.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;


public class AuthenticationForLeaderboard : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance and survives scene loads. It is set before LogIn,
    /// so only the first online Start ever starts a sign-in.
    /// </summary>
    private static bool authenticatePlayer = false;

    void Start()
    {
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

        if(Application.internetReachability != NetworkReachability.NotReachable && authenticatePlayer == false){
            authenticatePlayer = true;
            LogIn();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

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
}
