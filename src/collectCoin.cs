/*
 * Runs a pickup's collection each frame. It measures the distance to the object named "player"
 * and, going by the pickup's own GameObject name, picks which reward to hand out once that
 * distance drops under the collection radius. On collection it sets isCollected so the reward
 * fires once, updates local and online achievement progress, notifies PowerUpSpwaner or the
 * GameManager object, and schedules the object's destruction. For the gray diamond, the destroy
 * flag then switches Update into one of two motions: a drift away from where it was picked up, or
 * a homing flight into Player.instance that destroys it on contact.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class collectCoin : MonoBehaviour
{

    /// <summary>
    /// Found by name in Awake. Its position is the reference for every collection distance below,
    /// so a scene object named "player" must exist before this component runs.
    /// </summary>
    GameObject player;
    GameObject gm;
    /// <summary>
    /// Recomputed every frame in Update as the straight-line distance from the player to this
    /// pickup.
    /// </summary>
    float distance;

    /// <summary>
    /// Both lookups use GameObject.Find, which returns null when no active object has that exact
    /// name. Update dereferences player every frame, so a pickup spawned without these objects in
    /// the scene fails there.
    /// </summary>
    void Awake()
    {
        player = GameObject.Find("player");
        gm = GameObject.Find("GameManager");
    }

    /// <summary>
    /// Set on the first frame the pickup is in range. Pickups stay in the scene for up to 3 seconds
    /// after collection, and this flag keeps the reward from being paid out again during those
    /// frames.
    /// </summary>
    bool isCollected = false;
    /// <summary>
    /// Target of the drift motion. It is set at collection to the pickup position moved 3 units
    /// along z, then nudged every frame by the first branch of Update.
    /// </summary>
    Vector3 destroyPosition;
    /// <summary>
    /// Turns on the post-collection motion branches at the top of Update.
    /// </summary>
    bool destroy;

    /// <summary>
    /// Chosen for the gray diamond at collection. It is true when the collection radius is anything
    /// other than exactly 0.3f, which selects homing instead of drifting.
    /// </summary>
    bool isMagentActive;
    /// <summary>
    /// Homing speed in units per second, passed to MoveTowards.
    /// </summary>
    float valueForCoinShift;

    // Update is called once per frame
    void Update()
    {
        // Drift branch. LerpAngle(a, a + 3, t) returns a + 3t here, so x grows by 9 units and y by
        // 3 units per second of frame time; at 60 fps t is 0.05, moving x by 0.15 per frame. The
        // "nitro model" name is excluded, so a collected nitro stays where it is until its delayed
        // Destroy.
        if (destroy && gameObject.name != "nitro model" && !isMagentActive)
        {
            destroyPosition.x = Mathf.LerpAngle(destroyPosition.x, destroyPosition.x + 3, Time.deltaTime * 3);
            destroyPosition.y = Mathf.LerpAngle(destroyPosition.y, destroyPosition.y + 1, Time.deltaTime * 3);
            transform.position = destroyPosition;
        }
        else if (destroy && gameObject.name != "nitro model" && isMagentActive)
        {
            // At 30 units per second the pickup covers a 3 unit gap in about 0.1 s.
            valueForCoinShift = 30f;
            // The target sits 0.1 above and 0.1 further along z than the player. It is re-read
            // every frame, so the pickup follows a moving player.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(Player.instance.transform.position.x, Player.instance.transform.position.y + 0.1f, Player.instance.transform.position.z + 0.1f), valueForCoinShift * Time.deltaTime);
            // The scale is recomputed from a fixed size each frame rather than shrinking step by
            // step. At 60 fps t is 0.25, giving (0.15, 0.015, 0.15); at lower frame rates t is
            // larger and the pickup is drawn smaller.
            transform.localScale = Vector3.Lerp(new Vector3((0.2f), (0.02f), (0.2f)), Vector3.zero, 15 * Time.deltaTime);

            // The contact test uses the player's own position, not the offset target, with a 0.15
            // radius. This is the only place a homing diamond gets destroyed, because its delayed
            // Destroy is skipped at collection.
            if (Vector3.Distance(transform.position, Player.instance.transform.position) < (0.15f))
            {
                Destroy(gameObject);
            }
        }

        // Still computed on the frame Destroy was called above, because Unity removes the object
        // only at the end of the frame.
        distance = Vector3.Distance(player.transform.position, transform.position);

        // Dispatch is by exact GameObject name. The nitro and diamond names have no suffix, while
        // the other pickups must carry the "(Clone)" suffix Unity gives instantiated copies, so
        // renaming a prefab stops its pickup from working. Nothing is collected while GM.dead is
        // true.
        if (gameObject.name == "nitro model" && !GM.dead)
        {
            if (distance < 0.3f && !isCollected)
            {
                #region Collected any two powerups achievement

                // Local achievement slot 2 counts every power-up pickup while it is active, and
                // PlayerPrefs keeps the count across runs; completedStatusOfLocalAchievements[2]
                // is the PlayerPrefs key of its done flag. With the counter at 1, the next pickup
                // makes it 2, finds the flag still 0, stores 1 and announces the unlock once.
                // Later pickups keep counting but skip the unlock.
                if ((LocalAchievements.instance.activeLocalAchievements[2]) == true)
                {
                    GM.instance.collectAny2PowerUps++;
                    PlayerPrefs.SetInt("collectAny2PowerUps", GM.instance.collectAny2PowerUps);
                    if (GM.instance.collectAny2PowerUps >= 2 && (PlayerPrefs.GetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[2] ) == 0))
                    {
                        PlayerPrefs.SetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[2], 1);
                        LocalAchievements.instance.LocalAchievementUnlocked(2);
                        GM.instance.IsAnyOneOfTheAchivementsUnlocked = true;
                    }
                }

                #endregion

                // Nitro skips the online achievements and PowerUpCollected. Instead it re-enables
                // spawning and hands its position to ReceiveNitro on the GameManager object.
                PowerUpSpwaner.instance.canGenerate = true;
                isCollected = true;
                gm.GetComponent<GM>().ReceiveNitro(transform.position);
                destroyPosition = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + 3);
                destroy = true;
                // The 3 second delay leaves the object in the scene after collection, and
                // isCollected stops it paying out twice.
                Destroy(gameObject, 3f);
            }
        }
        else if (gameObject.name == "2X Model(Clone)" && !GM.dead)
        {
            if (distance < 0.3f && !isCollected)
            {
                #region Collected any two powerups achievement

                if ((LocalAchievements.instance.activeLocalAchievements[2]) == true)
                {
                    GM.instance.collectAny2PowerUps++;
                    PlayerPrefs.SetInt("collectAny2PowerUps", GM.instance.collectAny2PowerUps);
                    if (GM.instance.collectAny2PowerUps >= 2 && (PlayerPrefs.GetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[2] ) == 0))
                    {
                        PlayerPrefs.SetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[2], 1);
                        LocalAchievements.instance.LocalAchievementUnlocked(2);
                        GM.instance.IsAnyOneOfTheAchivementsUnlocked = true;
                    }
                }

                #endregion

                #region Used 2X powerup achievement
                // Online progress is sent only when achievements are switched on and
                // Social.localUser is signed in. The 10-use achievement is incremented first, and
                // the 50-use one only once _Use2X10Times is true. The 100-power-up count rises on
                // every 2X, Clock, Magnet or Star pickup.
                if (AchievementsHolder.instance.isAchievementsAreActive && Social.localUser.authenticated)
                {
                    if (AchievementsHolder.instance._Use2X10Times == false)
                    {
                        AchievementsHolder.instance.UnlockIncrementalAchievements ( "YOUR_ACHIEVEMENT_ID_USE_2X_10_TIMES" , 1);
                    }
                    else
                        if (AchievementsHolder.instance._Use2X50Times == false)
                    {
                        AchievementsHolder.instance.UnlockIncrementalAchievements ( "YOUR_ACHIEVEMENT_ID_USE_2X_50_TIMES",1 );
                    }
                    #region Used 100 powerups achievement
                    if (AchievementsHolder.instance._Use100Powerups == false)
                    {
                        AchievementsHolder.instance.UnlockIncrementalAchievements ( "YOUR_ACHIEVEMENT_ID_USE_100_POWERUPS", 1);
                    }
                    #endregion
                }
                #endregion
                // Passes the power-up type to PowerUpSpwaner as the literal "2X". The Clock,
                // Magnet and Star branches do the same with their own names.
                PowerUpSpwaner.instance.PowerUpCollected("2X");
                GM.instance.PlaySoundForPowerUpCollections();
                Debug.Log("2X Model");
                isCollected = true;
                Destroy(gameObject, 3f);
            }
        }
        else if (gameObject.name == "Clock Model(Clone)" && !GM.dead)
        {
            if (distance < 0.3f && !isCollected)
            {
                #region Collected any two powerups achievement

                if ((LocalAchievements.instance.activeLocalAchievements[2]) == true)
                {
                    GM.instance.collectAny2PowerUps++;
                    PlayerPrefs.SetInt("collectAny2PowerUps", GM.instance.collectAny2PowerUps);
                    if (GM.instance.collectAny2PowerUps >= 2 && (PlayerPrefs.GetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[2]) == 0))
                    {
                        PlayerPrefs.SetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[2], 1);
                        LocalAchievements.instance.LocalAchievementUnlocked(2);
                        GM.instance.IsAnyOneOfTheAchivementsUnlocked = true;
                    }
                }

                #endregion

                #region Used Clock powerup achievement
                // Same 10-then-50 order as the 2X branch, checked against the Clock flags.
                if (AchievementsHolder.instance.isAchievementsAreActive && Social.localUser.authenticated)
                {
                    if (AchievementsHolder.instance._UseClock10Times == false)
                    {
                        AchievementsHolder.instance.UnlockIncrementalAchievements ( "YOUR_ACHIEVEMENT_ID_USE_CLOCK_10_TIMES", 1);
                    }
                    else if (AchievementsHolder.instance._UseClock50Times == false)
                    {
                        AchievementsHolder.instance.UnlockIncrementalAchievements ( "YOUR_ACHIEVEMENT_ID_USE_CLOCK_50_TIMES", 1);
                    }
                    #region Used 100 powerups achievement
                    if (AchievementsHolder.instance._Use100Powerups == false)
                    {
                        AchievementsHolder.instance.UnlockIncrementalAchievements ( "YOUR_ACHIEVEMENT_ID_USE_100_POWERUPS", 1);
                    }
                    #endregion
                }
                #endregion
                PowerUpSpwaner.instance.PowerUpCollected("Clock");
                GM.instance.PlaySoundForPowerUpCollections();
                Debug.Log("Clock Model");
                isCollected = true;
                Destroy(gameObject, 3f);
            }
        }
        else if (gameObject.name == "Magnet Model(Clone)" && !GM.dead)
        {
            if (distance < 0.3f && !isCollected)
            {
                #region Collected any two powerups achievement

                if ((LocalAchievements.instance.activeLocalAchievements[2]) == true)
                {
                    GM.instance.collectAny2PowerUps++;
                    PlayerPrefs.SetInt("collectAny2PowerUps", GM.instance.collectAny2PowerUps);
                    if (GM.instance.collectAny2PowerUps >= 2 && (PlayerPrefs.GetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[2]) == 0))
                    {
                        PlayerPrefs.SetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[2], 1);
                        LocalAchievements.instance.LocalAchievementUnlocked(2);
                        GM.instance.IsAnyOneOfTheAchivementsUnlocked = true;
                    }
                }

                #endregion

                #region Used Magnet powerup achievement
                // Same 10-then-50 order, checked against the Magnet flags.
                if (AchievementsHolder.instance.isAchievementsAreActive && Social.localUser.authenticated)
                {
                    if (AchievementsHolder.instance._UseMagnet10Times == false)
                    {
                        AchievementsHolder.instance.UnlockIncrementalAchievements ( "YOUR_ACHIEVEMENT_ID_USE_MAGNET_10_TIMES", 1);
                    }
                    else if (AchievementsHolder.instance._UseMagnet50Times == false)
                    {
                        AchievementsHolder.instance.UnlockIncrementalAchievements ( "YOUR_ACHIEVEMENT_ID_USE_MAGNET_50_TIMES", 1);
                    }
                    #region Used 100 powerups achievement
                    if (AchievementsHolder.instance._Use100Powerups == false)
                    {
                        AchievementsHolder.instance.UnlockIncrementalAchievements ( "YOUR_ACHIEVEMENT_ID_USE_100_POWERUPS", 1);
                    }
                    #endregion
                }
                #endregion
                PowerUpSpwaner.instance.PowerUpCollected("Magnet");
                GM.instance.PlaySoundForPowerUpCollections();
                Debug.Log("Magnet Model");
                isCollected = true;
                Destroy(gameObject, 3f);
            }
        }
        else if (gameObject.name == "Star Model(Clone)" && !GM.dead)
        {
            if (distance < 0.3f && !isCollected)
            {

                #region Collected any two powerups achievement

                if ((LocalAchievements.instance.activeLocalAchievements[2]) == true)
                {
                    GM.instance.collectAny2PowerUps++;
                    PlayerPrefs.SetInt("collectAny2PowerUps", GM.instance.collectAny2PowerUps);
                    if (GM.instance.collectAny2PowerUps >= 2 && (PlayerPrefs.GetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[2]) == 0))
                    {
                        PlayerPrefs.SetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[2], 1);
                        LocalAchievements.instance.LocalAchievementUnlocked(2);
                        GM.instance.IsAnyOneOfTheAchivementsUnlocked = true;
                    }
                }

                #endregion

                #region Used Star powerup achievement
                // Same 10-then-50 order, checked against the Star flags.
                if (AchievementsHolder.instance.isAchievementsAreActive && Social.localUser.authenticated)
                {
                    if (AchievementsHolder.instance._UseStar10Times == false)
                    {
                        AchievementsHolder.instance.UnlockIncrementalAchievements ( "YOUR_ACHIEVEMENT_ID_USE_STAR_10_TIMES", 1);
                    }
                    else if (AchievementsHolder.instance._UseStar50Times == false)
                    {
                        AchievementsHolder.instance.UnlockIncrementalAchievements ( "YOUR_ACHIEVEMENT_ID_USE_STAR_50_TIMES", 1);
                    }
                    #region Used 100 powerups achievement
                    if (AchievementsHolder.instance._Use100Powerups == false)
                    {
                        AchievementsHolder.instance.UnlockIncrementalAchievements ( "YOUR_ACHIEVEMENT_ID_USE_100_POWERUPS", 1);
                    }
                    #endregion
                }
                #endregion
                PowerUpSpwaner.instance.PowerUpCollected("Star");
                GM.instance.PlaySoundForPowerUpCollections();
                Debug.Log("Star Model");
                isCollected = true;
                Destroy(gameObject, 3f);
            }
        }
        else if (gameObject.name == "gray diamond" && !GM.dead)
        {
            // Gems use the shared coinCollectionDistanceRange instead of a fixed 0.3, so a larger
            // range picks gems up from further away.
            if (distance < PowerUpSpwaner.instance.coinCollectionDistanceRange && !isCollected)
            {
                isCollected = true;
                gm.GetComponent<GM>().sendGem(transform.position);
                // This is an exact float comparison: only a range of exactly 0.3f keeps the drift
                // path, and any other value switches the gem to homing.
                if(PowerUpSpwaner.instance.coinCollectionDistanceRange == 0.3f)
                {
                    isMagentActive = false;
                    destroyPosition = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z + 3);
                }
                else
                {
                    // Disables this object's BoxCollider before the homing flight starts, so the
                    // object must carry one.
                    GetComponent<BoxCollider>().enabled = false;
                    isMagentActive = true;
                }
                destroy = true;

                if(PowerUpSpwaner.instance.coinCollectionDistanceRange == 0.3f) {
                    // The drift lasts 0.15 s, about 1.35 units along x at the rate above, after
                    // the 3 unit jump along z.
                    Destroy(gameObject, 0.15f);
                }
            }

        }
    }
}
