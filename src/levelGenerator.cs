/*
 * Runs the endless track. Start shuffles the level pieces, bakes a NavMesh on each and shows the
 * first one. Trigger hits then place the next piece ahead and hide the one left behind. Update
 * switches snow and rain from which of five track objects is active. DistanceCovered, which this
 * class does not call itself, enables the cop car at thresholds that CopCarGeneration rebuilds for
 * each cycle of five piece lengths.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.AI;

public class levelGenerator : MonoBehaviour 
{
    public GameObject snow;

    public GameObject rain;
    private bool isRain;

    public bool isSnow;

    public GameObject[] levels;

    public GameObject track1;
    public GameObject track2;
    public GameObject track3;
    public GameObject track4;
    public GameObject track5;


    public GameObject Interceptor;
    public bool copCarStatus;
    public CopCar refForCopCar;

    public float snowDelay = 4f;
    
    float zPosition;

    /// <summary>
    /// Length of one piece along z. Each new piece is placed this far past the last one, and five
    /// of these lengths make one cop car cycle.
    /// </summary>
    public float distance = 361.875f;

    Vector3 nextPosition;

    int currentLevel;
    int nextLevel;

    bool deActiveTr = false;
    int copCarGenerationCountForEachLap;

    bool isCopCarEnabled;
	bool isCycleLimitReached;

    bool isCopCarGenerationCalled;
    [SerializeField]
    private List<float> distanceValuesForCarGeneration = new List<float>();
    void Start()
    {
        // The first call raises the per-cycle count to 1, so the list holds one threshold:
        // 1809.375 − 500 = 1309.375.
        if (copCarStatus)
        {
            CopCarGeneration();
        }
        
        levels = reshuffle(levels);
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
    }

    void Update()
    {
        // Snow follows track2 or track3 being active. The isSnow flag limits SetActive calls to
        // actual changes.
        if(track2.activeSelf || track3.activeSelf)
        {
            if (!isSnow)
            {
                isSnow = true;
                snow.SetActive(true);
            }
        }
        else
        {
            if(isSnow)
            {
                isSnow = false;
                snow.SetActive(false);
            }
        }

        // Rain appears only after snowDelay seconds on track4 or track5. Leaving those tracks
        // resets the delay to 4.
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
        if(this.enabled)
        { 
            // The index moves forward cyclically, and the piece before it is recorded for hiding.
            // With 5 levels, nextLevel 4 wraps to 0 and currentLevel becomes 4.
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


            // The first deActiveTrigger hit only arms deActiveTr. Each later hit hides
            // currentLevel.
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
        // zPosition starts at 0 and only grows, so pieces land at 361.875, 723.75 and so on.
        zPosition = zPosition + distance;
        nextPosition = new Vector3(0,0,zPosition);
        levels[num].transform.position = nextPosition;
        refForCopCar.MoveToLocation();
        levels[num].SetActive(true);
    }

    void deActive(int num)
    {
        levels[num].SetActive(false);
    }

    GameObject[] reshuffle(GameObject[] objs)
    {


        // Fisher–Yates in place: each slot swaps with a random slot at or after it, because the
        // int Random.Range excludes its maximum.
        for (int i = 0; i < objs.Length; i++)
        {
            GameObject temp = objs[i];
            int randomIndex = Random.Range(i, objs.Length);
            objs[i] = objs[randomIndex];
            objs[randomIndex] = temp;
        }

        return objs;
    }

    public void DistanceCovered(int distanceCovered)
    {
        
        // The cycle is (int)1809.375 = 1809. A nonzero multiple such as 3618 rebuilds the
        // thresholds once, then again only after IsCopCarGenerationCalled is set back to false.
        if(distanceCovered % (int)(distance *5) == 0 && distanceCovered != 0 && !isCopCarGenerationCalled)
        {
            isCopCarGenerationCalled = true;
			CopCarGeneration();
        }

        if (distanceCovered >= (int)(distance *5))
        {
            // Keeps only the position inside the current cycle: 2000 becomes 2000 − 1809 = 191.
            distanceCovered = distanceCovered - ((int)(distance * 5) * (distanceCovered / ((int)(distance * 5))));
        }

        if (!isCycleLimitReached)
        {
            if (copCarStatus)
            {
                // Count − copCarAppearancesLeft walks the thresholds in the order they were added.
                // Once the last one is passed, the limit flag stops lookups until CopCarGeneration
                // clears it.
                if(distanceCovered >= distanceValuesForCarGeneration[distanceValuesForCarGeneration.Count - copCarAppearancesLeft])
                {
                    if (copCarAppearancesLeft != 0)
                    {
                        copCarAppearancesLeft--;
                        if (copCarAppearancesLeft == 0)
                        {
                            isCycleLimitReached = true;
                        }
                    }
                    Interceptor.GetComponent<CopCar>().EnableCopCar();
                }
            }
        }
    }

    public bool IsCopCarGenerationCalled
    {
        get { return isCopCarGenerationCalled; }
        set { this.isCopCarGenerationCalled = value; }
    }

    int copCarAppearancesLeft;

    public void CopCarGeneration()
    {
		float reduceValue = 500;

        copCarGenerationCountForEachLap += 1;
        if(copCarGenerationCountForEachLap >= 3)
        {
            copCarGenerationCountForEachLap = 3;
        }
        distanceValuesForCarGeneration.Clear();
        

        // With a count of 3 this gives 603.125 − 350 = 253.125, then 804.6875 and 1309.375, in
        // rising order.
        for (int i = copCarGenerationCountForEachLap; i >= 1; i--)
        {
            if (i == 1)
            {
                reduceValue = 500;
            }
            else if(i== 2)
            {
                reduceValue = 100;
            }
            else if(i == 3)
            {
                reduceValue = 350;
            }
            distanceValuesForCarGeneration.Add((distance * 5 / i) - reduceValue);
            Debug.Log("Distance " + ((distance * 5 / i) - reduceValue));
        }
        copCarAppearancesLeft = distanceValuesForCarGeneration.Count;
        if (isCycleLimitReached)
        {
            isCycleLimitReached = false;
        }
    }
}
