/*
 * Spawns traffic ahead of the player on a timed, self-relaunching coroutine and tracks close-call
 * streaks. Start3 waits, then starts genrateObject, which waits waitTime, spawns at most one car
 * and starts itself again. The GM pause, dead and countdown flags block spawning, except in scene
 * 0. Every lineChangeBaseValue-th car is told to change lanes. Close-call methods count
 * consecutive car numbers into combos that are sent to TimeModeManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class spawner : MonoBehaviour {
	
	public bool isInLine;
	public bool autoZ=true;
	public float[] xPositions;
	public GameObject[] objects;
	public float waitTime;
	public float xMinusPosition,xPlusPosition,yPosition;
	public Transform zPositionObject,parentTransform;
    public TimeModeManager refForTimeModeManager;
    public Animator closeCallMiniAnimation;
    /// <summary>
    /// Once this many ticks have been counted, the spawned car calls InvokeLineChange and the count
    /// restarts.
    /// </summary>
    [Header("Base value for dynamic line change of cars")]
    public int lineChangeBaseValue;
    [Header("Amount to be reduced from base value after sometime")]
    public int reductionAmount;
    [Header("Min Base value to be maintained")]
    public int baseValue;
    private int generatedObstaclesCount;
    /// <summary>
    /// Starts at 4, so the first spawned car is named 5 and each later car counts up by one.
    /// </summary>
    private int countForCars=4;
    public Player playerScriptref;
    public int closeCallCount;
    public Text closeCallCountText;
    public Animator closeCallParent;
    public float distanceFromPlayer;
    public static spawner instance;

    public int countOfCloseCallsInRow;
    public int carNumbers;
    public bool isContinuousTracking;

    private bool isObstacleGeneratingCoroutineActive;
	void Awake(){
		instance=this;
        // Outside scene 0 in time mode, the lane-change tuning comes from TimeModeManager and
        // replaces the inspector values; GM.instance must already exist.
        if (Application.loadedLevel != 0)
        {
            if (GM.instance.gameMode == GM.GameMode.TimeMode)
            {
                baseValue = refForTimeModeManager.carsLaneChangeBaseValue;
                reductionAmount = refForTimeModeManager.carsChangeReductionAmount;
                lineChangeBaseValue = refForTimeModeManager.carsLanelineChangeBaseValue;
            }
        }
	}
	
	void Start ()
	{
        // This is read before Start3 may swap zPositionObject for car 1, so the Player comes from
        // the object assigned in the inspector.
        playerScriptref = zPositionObject.GetComponent<Player>();
		StartCoroutine("Start3");
	}

    IEnumerator Start3()
    {
        if (Application.loadedLevel != 0)
        {
            // Scene 0 starts spawning at once; other scenes wait four seconds first.
            yield return new WaitForSeconds(4f);
        }
        if (autoZ)
        {
            zPositionObject = GameObject.Find("car 1").transform;
        }
        StartCoroutine("genrateObject");
        StopCoroutine("Start3");
    }
    IEnumerator genrateObject()
    {

        isObstacleGeneratingCoroutineActive = true;
        yield return new WaitForSeconds(waitTime);
        // Every tick is counted, even paused or dead ones, so a lane change can fall due while
        // spawning is blocked and then fire on the next car.
        ++generatedObstaclesCount;
        if (isInLine)
        {
            if (!GM.pause && !GM.dead && !GM.countDown)
            {
                int randomPosition = UnityEngine.Random.Range(0, xPositions.Length);
                GameObject obstacle = Instantiate(objects[UnityEngine.Random.Range(0, objects.Length)], new Vector3(xPositions[randomPosition], yPosition, zPositionObject.position.z + distanceFromPlayer), Quaternion.identity);
                obstacle.transform.parent = parentTransform;
                obstacle.name = (++countForCars).ToString();
                // The lane follows the sign of the chosen x: positive is Right, negative is Left,
                // zero is Center. Each prefab needs a Traffic component.
                if (xPositions[randomPosition] > 0)
                {
                    obstacle.GetComponent<Traffic>().lane = Traffic.CarsLane.Right;
                }
                else if (xPositions[randomPosition] < 0)
                {
                    obstacle.GetComponent<Traffic>().lane = Traffic.CarsLane.Left;
                }
                else
                {
                    obstacle.GetComponent<Traffic>().lane = Traffic.CarsLane.Center;
                }
                
                // Example: with lineChangeBaseValue 5, ticks one to four spawn plain cars; the
                // fifth resets the count and passes the player's current speed.
                if (generatedObstaclesCount >= lineChangeBaseValue)
                {
                    generatedObstaclesCount = 0;
                    obstacle.GetComponent<Traffic>().InvokeLineChange(playerScriptref.speed);
                }
            }
            else
            {
                // In scene 0, cars still spawn while gameplay is blocked, always 55 units ahead
                // and without a lane or name.
                if (Application.loadedLevel == 0)
                {
                    GameObject obstacle = Instantiate(objects[UnityEngine.Random.Range(0, objects.Length)], new Vector3(xPositions[UnityEngine.Random.Range(0, xPositions.Length)], yPosition, zPositionObject.position.z + 55), Quaternion.identity);
                    obstacle.transform.parent = parentTransform;
                }

            }
        }
        else
        {
            if (!GM.pause && !GM.dead && !GM.countDown)
            {
                GameObject obstacle = Instantiate(objects[UnityEngine.Random.Range(0, objects.Length)], new Vector3(UnityEngine.Random.Range(xMinusPosition, xPlusPosition), yPosition, zPositionObject.position.z + 55), Quaternion.identity);
                obstacle.transform.parent = parentTransform;
            }
            else
            {
                if (Application.loadedLevel == 0)
                {
                    GameObject obstacle = Instantiate(objects[UnityEngine.Random.Range(0, objects.Length)], new Vector3(UnityEngine.Random.Range(xMinusPosition, xPlusPosition), yPosition, zPositionObject.position.z + 55), Quaternion.identity);
                    obstacle.transform.parent = parentTransform;
                }

            }
        }
		StartCoroutine("genrateObject");
	}

    public void ReduceBaseValueForCarLaneChange()
    {
        // The check comes before the subtraction, so the value can end below baseValue: 10 with
        // base 7 and reduction 5 becomes 5 and then stays there.
        if (lineChangeBaseValue > baseValue)
        {
            lineChangeBaseValue = lineChangeBaseValue - reductionAmount;
        }
        Debug.Log("ReduceBaseValueForCarLaneChange " + lineChangeBaseValue);
    }

    /// <summary>
    /// This also stops Start3 if it is still waiting, and it clears the flag so StartCoroutine()
    /// can relaunch the loop.
    /// </summary>
    public void StopCoroutine()
    {
        isObstacleGeneratingCoroutineActive = false;
        StopAllCoroutines();     
    }
    public void StartCoroutine()
    {
        // The flag is set only when genrateObject runs and cleared only here in StopCoroutine(),
        // which keeps a second loop from starting.
        if (!isObstacleGeneratingCoroutineActive)
        {
            StartCoroutine("genrateObject");
        }
    }
    /// <summary>
    /// A call extends the streak only when value is one more than the last car number; the first
    /// call starts tracking. Example: the values 7, 8, 10 give a streak of 2.
    /// </summary>
    public void CloseCallCountInRow(int value)
    {
        if (isContinuousTracking)
        {
            if (value == carNumbers + 1)
            {
                countOfCloseCallsInRow++;
                carNumbers = value;
            }
        }
        else
        {
            isContinuousTracking = true;
            countOfCloseCallsInRow++;
            carNumbers = value;
        }
        

    }
    public void ContinousCallEnded(int value)
    {
        // Streaks of two or more play the combo, capped at 10, so a streak of 12 shows as 10; a
        // streak of one shows nothing.
        if (countOfCloseCallsInRow > 1)

        {
            if (countOfCloseCallsInRow > 10)
            {
                countOfCloseCallsInRow = 10;
            }
            refForTimeModeManager.ComboAnimation(countOfCloseCallsInRow);
        }
        // Storing value means the next car in sequence starts a new streak.
        carNumbers = value;
        countOfCloseCallsInRow = 0;
    }
    public int PresentCarValue
    {
        get { return carNumbers; }
    }
    public bool statusOfContinuousTracking
    {
        get { return isContinuousTracking; }
    }
}
