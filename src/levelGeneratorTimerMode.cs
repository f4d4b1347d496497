/*
 * Runs the timed race on two alternating level pieces, which it borrows from the levelGenerator on
 * the same object. Start reads the lap count and time from TimeModeManager, derives lap and race
 * distances and picks the cop car thresholds. Trigger hits place pieces ahead and hide old ones;
 * changeLevel counts the pieces so the finish plane can go on the right one. DistanceCovered
 * updates the progress bar and minimap marker, detects lap ends, records lap times through
 * LapChange and enables the cop car. Update handles snow and rain as in endless mode.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.AI;
using System;
using UnityEngine.UI;

public class levelGeneratorTimerMode : MonoBehaviour
{
    int numberOfLaps;
    public GameObject snow;

    public GameObject rain;
    bool isRain = false;

    public bool isSnow = false;

    public GameObject[] levels;
    public GameObject finish;

    public GameObject track1;
    public GameObject track2;
    public GameObject track3;
    public GameObject track4;
    public GameObject track5;
    /// <summary>
    /// Counts the pieces shown so far. Start counts the first as 1, and each lap spans two pieces.
    /// </summary>
    int countOfTracksGenerated = 0;
    GameObject finishPlane;

    [HideInInspector]
    public int numberOfLapsFinished;

    /// <summary>
    /// One recorded finish time per lap, indexed by the number of laps finished before that lap.
    /// </summary>
    float[] respectiveFinishTimes;

    public float snowDelay = 4f;

    float zPosition;

    public float distance = 361.875f;

    Vector3 nextPosition;

    int currentLevel;
    int nextLevel;

    public bool isTesting;
    
    public RectTransform bikeMinimap;
    public Image filler;

    float default_yValue;
    float timeAlloted;
    int eachLapDistance;
    int totalDistanceToBeTravelled;
    float yValue;

    bool deActiveTr = false;

    public GameObject Interceptor;
    public bool copCarStatus;
    bool isLapsFinished;
    bool isLimitReached;
    int copCarAppearancesLeft;
    List<float> distanceValuesForCarGeneration = new List<float>();
    void Start()
    {
        default_yValue = bikeMinimap.localPosition.y;
        // The minimap flags are created before the lap count is read.
        GM.instance.GetComponent<TimeModeManager>().CreateFlagsForMiniMap();

        numberOfLaps = GM.instance.GetComponent<TimeModeManager>().NumberOfLaps;
        respectiveFinishTimes = new float[numberOfLaps];
        // These use distance as it stands before the reset below, and cast before doubling. Take
        // 361.875: a lap is 361 × 2 = 722, and 3 laps total 2166.
        totalDistanceToBeTravelled = ((int)distance * 2) *  numberOfLaps;
        eachLapDistance = ((int)distance * 2);

        timeAlloted = GM.instance.GetComponent<TimeModeManager>().defaultTime;
        GM.instance.coinSpwaner.SetActive(false);
        snow = gameObject.GetComponent<levelGenerator>().snow;
        rain = gameObject.GetComponent<levelGenerator>().rain;
        // The levelGenerator array is shuffled in place, and only its first two entries are kept.
        // At least two levels are needed.
        levels = reshuffle(gameObject.GetComponent<levelGenerator>().levels);
        countOfTracksGenerated += 1;
        levels[0].SetActive(true);

        foreach (GameObject c in levels)
        {
            NavMeshSurface nav = c.GetComponent<NavMeshSurface>();
            nav.BuildNavMesh();
        }

        deActiveTr = false;

        currentLevel = 0;
        nextLevel = 0;
        distance = 361.875f;
        if (copCarStatus)
        {
            // Called last because the thresholds depend on numberOfLaps read above.
            CopCarGeneration();
        }
    }

    void Update()
    {
        if (track2.activeSelf || track3.activeSelf)
        {
            if (!isSnow)
            {
                isSnow = true;
                snow.SetActive(true);
            }
        }
        else
        {
            if (isSnow)
            {
                isSnow = false;
                snow.SetActive(false);
            }
        }

        if (track4.activeSelf || track5.activeSelf)
        {
            if (!isRain)
            {
                if (snowDelay <= 0)
                {
                    isRain = true;
                    rain.SetActive(true);
                }
                else
                {
                    snowDelay -= Time.deltaTime;
                }
            }
        }
        else
        {
            if (isRain)
            {
                isRain = false;
                rain.SetActive(false);
                snowDelay = 4f;
            }
        }
    }

    void OnTriggerEnter(Collider obj)
    {
        // Same cyclic advance as endless mode, but over two pieces, so nextLevel alternates
        // between 0 and 1.
        if(this.enabled)
        { 
            if (obj.gameObject.name == "activeTrigger")
            {

                if (nextLevel < levels.Length - 1)
                {
                    nextLevel = nextLevel + 1;
                    currentLevel = nextLevel - 1;
                    changeLevel(nextLevel);
                }
                else
                {
                    nextLevel = 0;
                    currentLevel = levels.Length - 1;
                    changeLevel(nextLevel);
                }
            }


            // The first hit only arms deActiveTr. Later hits hide the piece behind.
            if (obj.gameObject.name == "deActiveTrigger")
            {
                if (deActiveTr == true)
                {
                    deActive(currentLevel);
                }
                else
                {
                    deActiveTr = true;
                }
            }
        }

    }

    void changeLevel(int num)
    {
        countOfTracksGenerated += 1;
        zPosition = zPosition + distance;
        nextPosition = new Vector3(0, 0, zPosition);
        levels[num].transform.position = nextPosition;
        levels[num].SetActive(true);

        // Checked first, so with 1 lap the third piece (1 × 2 + 1) gets a live finish collider.
        // With 2 laps the third piece shows a plane with its collider off, and the fifth gets the
        // live one.
        if (countOfTracksGenerated == numberOfLaps * 2 + 1)
        {
            finishPlane = levels[num].transform.FindChild("Finish_Plane").gameObject;
            finishPlane.GetComponent<BoxCollider>().enabled = true;
            finishPlane.SetActive(true);
        }
        else if (countOfTracksGenerated == 3)
        {
            finishPlane = levels[num].transform.FindChild("Finish_Plane").gameObject;
            finishPlane.GetComponent<BoxCollider>().enabled = false;
            finishPlane.SetActive(true);
        }
    }

    void deActive(int num)
    {
        levels[num].SetActive(false);
    }

    GameObject[] reshuffle(GameObject[] objs)
    {


        // Fisher–Yates shuffle of the whole array. Only the first two results are returned, in a
        // new array.
        for (int i = 0; i < objs.Length; i++)
        {
            GameObject temp = objs[i];
            int randomIndex = UnityEngine.Random.Range(i, objs.Length);
            objs[i] = objs[randomIndex];
            objs[randomIndex] = temp;
        }

        GameObject[] firstTwoLevels = new GameObject[2];
        firstTwoLevels[0] = objs[0];
        firstTwoLevels[1] = objs[1];

        return firstTwoLevels;
    }

    public void DistanceCovered(int distanceCovered)
    {
        filler.fillAmount = (float)distanceCovered / (float)totalDistanceToBeTravelled;

        // The marker moves from default_yValue to its mirror. For a start of −200, halfway gives
        // −200 + 400 × 0.5 = 0, and the end gives 200.
        yValue = default_yValue + ((Mathf.Abs(default_yValue) * 2) * ((float)distanceCovered / (float)totalDistanceToBeTravelled));
        bikeMinimap.localPosition = new Vector2(bikeMinimap.localPosition.x,yValue);

        // Integer division gives completed laps: 1500 / 722 = 2. Each call advances at most one
        // lap.
        if(distanceCovered / eachLapDistance > numberOfLapsFinished)
        {
            if (!GM.isLapFinished)
            {
                if ((numberOfLapsFinished + 1) <= numberOfLaps)
                {
                    // On the last lap only isLapsFinished is set; no time is recorded and the
                    // counter does not move.
                    if (numberOfLapsFinished + 1 != numberOfLaps)
                    {
                        Camera.main.GetComponent<CameraShake>().ShakeCamera(1f, 0.011f);
                        // LapChange must run before AddNextLapTime replaces timeAlloted and before
                        // the counter rises, because it reads both.
                        LapChange();
                        timeAlloted = GM.instance.GetComponent<TimeModeManager>().AddNextLapTime();
                        numberOfLapsFinished = numberOfLapsFinished + 1;
                    }
                    else
                    {
                        isLapsFinished = true;
                    }
                }
            }
        }
        if (!isTesting)
        {
            if (copCarStatus)
            {
                EnablingCopCar(distanceCovered);
            }
        }
    }

    void EnablingCopCar(int distance_Value)
    {
        if (!isLimitReached)
        {
            // Compares absolute race distance, unlike endless mode. Thresholds are consumed in the
            // order they were added, and the limit flag stops lookups once all have fired.
            if (distance_Value >= distanceValuesForCarGeneration[distanceValuesForCarGeneration.Count - copCarAppearancesLeft])
            {
                if (copCarAppearancesLeft != 0)
                {
                    copCarAppearancesLeft--;
                    if (copCarAppearancesLeft == 0)
                    {
                        isLimitReached = true;
                    }
                }
                Interceptor.GetComponent<CopCar>().EnableCopCar();
            }
        }
    }

    public void CopCarGeneration()
    {
        int raceDistance = 0;
        // Race length is two pieces per lap, cast to int: 723, 1447, 2171 or 2895. Any other lap
        // count leaves 0.
        switch (numberOfLaps)
        {
            case 1:
                raceDistance = (int)(distance * 2);
                break;
            case 2:
                raceDistance = (int)(distance * 4);
                break;
            case 3:
                raceDistance = (int)(distance * 6);
                break;
            case 4:
                raceDistance = (int)(distance * 8);
                break;
        }

        // The int Random.Range excludes its maximum, so this picks 1 to numberOfLaps appearances.
        int _randomNumberOfTimes = UnityEngine.Random.Range(1, numberOfLaps + 1);
        Debug.Log("_randomNumberOfTimes " + _randomNumberOfTimes);

        bool carDistance3 = false;

        if (_randomNumberOfTimes >= 3)
        {
            carDistance3 = true;
        }

        float reduceValue = 300;

        distanceValuesForCarGeneration.Clear();

        // Per-index offsets apply only when 3 or more appearances were picked; otherwise every
        // entry subtracts 300. raceDistance / i is integer division. With 2 laps and 2 picks: 1447
        // / 2 = 723 − 300 = 423, then 1447 − 300 = 1147.
        for (int i = _randomNumberOfTimes; i >= 1; i--)
        {
            if (carDistance3)
            {
                if (i == 1)
                {
                    reduceValue = 300;
                }
                else if (i == 2)
                {
                    reduceValue = 150;
                }
                else if (i == 3)
                {
                    reduceValue = 250;
                }
                else if(i == 4)
                {
                    reduceValue = 500;
                }

            }
            distanceValuesForCarGeneration.Add((raceDistance / i) - reduceValue);
        }
        copCarAppearancesLeft = distanceValuesForCarGeneration.Count;
    }

    public float[] FinishTimes
    {
        get { return respectiveFinishTimes; }
    }

    public float Default_yValue
    {
        get { return default_yValue; }
    }

    public bool IsLapsFinished
    {
        get { return isLapsFinished; }
    }

    public float TimeAlloted
    {
        get
        {
            return timeAlloted;
        }
        set
        {
            timeAlloted = value;
        }
    }

    public void LapChange()
    {
        spawner.instance.ReduceBaseValueForCarLaneChange();

        // The lap time is timeAlloted minus TimeModeManager.defaultTime, both rounded to two
        // decimals, and the flag for the lap just finished is enabled.
        float timeLeft = (float)(Math.Round(GM.instance.GetComponent<TimeModeManager>().defaultTime, 2));
        respectiveFinishTimes[numberOfLapsFinished] = (float)Math.Round((timeAlloted - timeLeft), 2);

        GM.instance.GetComponent<TimeModeManager>().EnableCompletedFlag(numberOfLapsFinished + 1);
    }
}
