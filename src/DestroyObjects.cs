/*
 * Removes scrolling objects once they fall behind a reference point on the z axis, and counts
 * passed traffic toward overtaking achievements. Start picks the reference: DestoryPos in scene
 * index 0 and the Main Camera elsewhere. LateUpdate compares positions each frame after movement.
 * Outside scene 0, named power-up clones are removed 80 units behind and allow another power-up to
 * spawn, other objects are removed 30 units behind, and an object first passing 2 units behind is
 * counted once before its NavMeshObstacle and BoxCollider are turned off.
 */
using UnityEngine;

public class DestroyObjects : MonoBehaviour
{
    Transform destroyPosition;
    /// <summary>
    /// Set after the first count, so each object adds to the overtaking totals at most once.
    /// </summary>
    bool isNavMeshColliderAndBoxColliderDisabled;
    void Start()
    {
        if(Application.loadedLevel == 0)
        {
            destroyPosition = GameObject.Find("DestoryPos").transform;
        }
        else
        {
            destroyPosition = GameObject.Find("Main Camera").transform;
        }

    }
    void LateUpdate()
    {
        // Scene index 0 removes anything behind the reference, with no margin.
        if (Application.loadedLevel == 0)
        {
            if (transform.position.z < destroyPosition.position.z)
            {
                Destroy(gameObject);
            }
        }

        else if (gameObject.name == "Nitro Parent(Clone)" || gameObject.name == "2X Model(Clone)" || gameObject.name == "Star Model(Clone)" || gameObject.name == "Magnet Model(Clone)" || gameObject.name == "Clock Model(Clone)")
        {
            // Matched by exact clone names. Setting PowerUpSpwaner.instance.canGenerate before
            // removal lets another power-up spawn.
            if (transform.position.z < destroyPosition.position.z - 80)
            {
                PowerUpSpwaner.instance.canGenerate = true;
                Destroy(gameObject);
            }
        }
        else if (transform.position.z < destroyPosition.position.z - 30)
        {
            // This check comes before the overtaking one, so an object already more than 30 units
            // behind is removed without being counted. With the camera at z 100, a car below 98 is
            // counted and a car below 70 is removed.
            Destroy(gameObject);
        }
        else if (transform.position.z < destroyPosition.position.z - 2&&gameObject.name!="coinSet" && gameObject.name != "coinSet(Clone)"&&!isNavMeshColliderAndBoxColliderDisabled)
        {
            //Overtaking achievements, including those for overtaking at high speed
            if (AchievementsHolder.instance.isAchievementsAreActive && Social.localUser.authenticated)
            {
                // The run total unlocks achievements only at the exact values 13, 100 and 250, and
                // the over-140 total at 50 and 100. Each unlock is skipped if AchievementsHolder's
                // flag shows it is already unlocked.
                GM.instance.totalCarsCrossedInSingleRun++;
                Debug.Log("Car Passed By Normal" + GM.instance.totalCarsCrossedInSingleRun);
                // Speed is rounded first, so 140.4 rounds to 140 and does not count, while 140.6
                // rounds to 141 and does.
                if (Mathf.RoundToInt(GM.instance.refForSpeedo_Digital.speed) > 140)
                {
                    GM.instance.totalCarsCrossedOver140KmphInSingleRun++;
                    Debug.Log("Car Passed By Above 140 Speed" + GM.instance.totalCarsCrossedOver140KmphInSingleRun);
                    if(GM.instance.totalCarsCrossedOver140KmphInSingleRun == 50)
                    {
                        if (!AchievementsHolder.instance._Overtake50carsOver140kmphInsingleRun)
                        {
                            AchievementsHolder.instance.UnlockNormalAchievement("<ACHIEVEMENT_ID_OVERTAKE_50_CARS_ABOVE_140KMPH>");
                        }
                    }
                    else if (GM.instance.totalCarsCrossedOver140KmphInSingleRun == 100)
                    {
                        if (!AchievementsHolder.instance._Overtake100carsOver140kmphInsingleRun)
                        {
                            AchievementsHolder.instance.UnlockNormalAchievement("<ACHIEVEMENT_ID_OVERTAKE_100_CARS_ABOVE_140KMPH>");
                        }
                    }
                }
                if(GM.instance.totalCarsCrossedInSingleRun == 13)
                {
                    if (!AchievementsHolder.instance._Overtake13CarsInSingleRun)
                    {
                        AchievementsHolder.instance.UnlockNormalAchievement("<ACHIEVEMENT_ID_OVERTAKE_13_CARS>");
                    }
                }
                else if(GM.instance.totalCarsCrossedInSingleRun == 100)
                {
                    if (!AchievementsHolder.instance._Overtake100CarsInSingleRun)
                    {
                        AchievementsHolder.instance.UnlockNormalAchievement("<ACHIEVEMENT_ID_OVERTAKE_100_CARS>");
                    }
                }
                else if (GM.instance.totalCarsCrossedInSingleRun == 250)
                {
                    if (!AchievementsHolder.instance._Overtake250CarsInSingleRun)
                    {
                        AchievementsHolder.instance.UnlockNormalAchievement("<ACHIEVEMENT_ID_OVERTAKE_250_CARS>");
                    }
                }
            }

            // Local achievement slot 5 keeps its own count. At 50 or more it stores 1 under its
            // PlayerPrefs key, so it unlocks only once.
            if(LocalAchievements.instance.activeLocalAchievements[5])
            {
                GM.instance.totalCarsCrossedInSingleRun_localAchievemnt += 1;
                if(GM.instance.totalCarsCrossedInSingleRun_localAchievemnt>=50 && PlayerPrefs.GetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[5])==0)  //its index is 5 for Overtaking 50 Vehicles in Challenge challenge...
                {
                    PlayerPrefs.SetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[5],1);
                    LocalAchievements.instance.LocalAchievementUnlocked(5);
                    GM.instance.IsAnyOneOfTheAchivementsUnlocked = true;
                   
                }
            }

            // The flag is set together with disabling the obstacle and collider, so this branch
            // never runs twice for the same object.
            isNavMeshColliderAndBoxColliderDisabled = true;
                GetComponent<UnityEngine.AI.NavMeshObstacle>().enabled = false;
                GetComponent<BoxCollider>().enabled = false;
            
        }
        
    }
}
