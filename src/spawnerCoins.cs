/*
 * Spawns coins ahead of the player on the same timed, self-relaunching loop as the traffic
 * spawner, but without lane changes or close-call tracking. Start3 waits four seconds outside
 * scene 0, can retarget to the object named car 1, and then starts genrateObject. Each tick waits
 * waitTime and places one coin unless the game is paused, dead, counting down or showing the local
 * achievements panel. Scene 0 spawns regardless.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class spawnerCoins : MonoBehaviour {


    public bool isInLine;
    public bool autoZ = true;
    public float[] xPositions;
    public GameObject[] objects;
    public float waitTime;
    public float xMinusPosition, xPlusPosition, yPosition;
    public Transform zPositionObject, parentTransform;
    public Player playerScriptref;
    public int closeCallCount;
    public Text closeCallCountText;
    public Animator closeCallParent;
    public float distanceFromPlayer;

    public static spawnerCoins instance;
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // This is taken from the inspector object before Start3 may replace zPositionObject.
        playerScriptref = zPositionObject.GetComponent<Player>();
        StartCoroutine("Start3");
    }

    IEnumerator Start3()
    {
        if (Application.loadedLevel != 0)
        {
            yield return new WaitForSeconds(4f);
        }
        if (autoZ)
        {
            // GameObject.Find returns null when no object is named car 1, so that object must
            // exist whenever autoZ is on.
            zPositionObject = GameObject.Find("car 1").transform;
        }
        StartCoroutine("genrateObject");
        StopCoroutine("Start3");
    }
    IEnumerator genrateObject()
    {

        yield return new WaitForSeconds(waitTime);
        if (isInLine)
        {
            // Needs LocalAchievements.instance and its panel; while the panel's parent is active,
            // coins stop just as they do when paused.
            if (!GM.pause && !GM.dead && !GM.countDown && !LocalAchievements.instance.localAchievementsTasks.transform.parent.gameObject.activeSelf)
            {
                int randomPosition = UnityEngine.Random.Range(0, xPositions.Length);
                GameObject obstacle = Instantiate(objects[UnityEngine.Random.Range(0, objects.Length)], new Vector3(xPositions[randomPosition], yPosition, zPositionObject.position.z + distanceFromPlayer), Quaternion.identity);
                obstacle.transform.parent = parentTransform;
                // Lanes follow the sign of x, as they do for traffic, so coin prefabs need a
                // Traffic component.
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
            }
            else
            {
                if (Application.loadedLevel == 0)
                {
                    // Scene 0 ignores the GM flags and always spawns 55 units ahead.
                    GameObject obstacle = Instantiate(objects[UnityEngine.Random.Range(0, objects.Length)], new Vector3(xPositions[UnityEngine.Random.Range(0, xPositions.Length)], yPosition, zPositionObject.position.z + 55), Quaternion.identity);
                    obstacle.transform.parent = parentTransform;
                }

            }
        }
        else
        {
            if (!GM.pause && !GM.dead && !GM.countDown && !LocalAchievements.instance.localAchievementsTasks.transform.parent.gameObject.activeSelf)
            {
                // Free placement picks a float x between xMinusPosition and xPlusPosition.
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
        // The coroutine starts itself again, so StopAllCoroutines is what ends the loop.
        StartCoroutine("genrateObject");
    }

    public void StopCoroutine()
    {
        StopAllCoroutines();
    }
    /// <summary>
    /// There is no running flag, so each call starts another genrateObject loop alongside any that
    /// is already running.
    /// </summary>
    public void StartCoroutine()
    {
        StartCoroutine("genrateObject");
    }
}
