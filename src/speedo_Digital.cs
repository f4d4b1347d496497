/*
 * Shows the bike's speed as a whole number each physics step and uses that shown value to unlock
 * speed achievements. A local achievement fires at exactly 100. Four Play Games achievements fire
 * at exactly 120, 135, 140 and 150, but only while achievements are active and the player is
 * signed in.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
public class speedo_Digital : MonoBehaviour
{
	public float topSpeed;
    public Text speedText;
    public float speed;

	void Start ()
	{}

    void OnGUI()
    {

    }

    void FixedUpdate ()
	{
        // The cast truncates, so 3.9 is zeroed and 4.0 shows as 4; the field itself is
        // overwritten.
        if ((int)speed <= 3)
        {
            speed = 0;
        }
        speedText.text = Mathf.RoundToInt(speed).ToString();
        // This matches only when the rounded reading is exactly 100 during a fixed step. The saved
        // flag under the key in completedStatusOfLocalAchievements[4] stops it from repeating.
        if (LocalAchievements.instance.activeLocalAchievements[4] && int.Parse(speedText.text) == 100 && PlayerPrefs.GetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[4]) == 0)
        {
            PlayerPrefs.SetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[4], 1);
            LocalAchievements.instance.LocalAchievementUnlocked(4);
            GM.instance.IsAnyOneOfTheAchivementsUnlocked = true;
        }

        if (AchievementsHolder.instance.isAchievementsAreActive)
        {
            if (Social.localUser.authenticated)
            {
                if (int.Parse(speedText.text) == 120)
                {
                    // Each online unlock is skipped once its holder flag is true; those flags are
                    // not set here, so they depend on AchievementsHolder.
                    if (!AchievementsHolder.instance._Reach120kmph)
                    {
                        AchievementsHolder.instance.UnlockNormalAchievement(LeaderboardResources.achievement_gag_it);
                    }
                }
                else if (int.Parse(speedText.text) == 135)
                {
                    if (!AchievementsHolder.instance._Reach135kmph)
                    {
                        AchievementsHolder.instance.UnlockNormalAchievement(LeaderboardResources.achievement_flogging_it);
                    }
                }
                else if (int.Parse(speedText.text) == 140)
                {
                    if (!AchievementsHolder.instance._Reach140kmph)
                    {
                        AchievementsHolder.instance.UnlockNormalAchievement(LeaderboardResources.achievement_crack_it);
                    }
                }
                else if (int.Parse(speedText.text) == 150)
                {
                    if (!AchievementsHolder.instance._Reach150kmph)
                    {
                        AchievementsHolder.instance.UnlockNormalAchievement(LeaderboardResources.achievement_flying_low);
                    }
                }
            }
        }
	}
}
