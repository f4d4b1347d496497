/*
 * Spawns collectible power-ups ahead of the player during a run, applies one power-up effect at a
 * time with a draining fill bar, and lets the player spend power-ups stored in PlayerPrefs counts
 * from an in-game container. Update watches the GM score and calls genrateObject, which takes the
 * next prefab from a shuffled per-mode array through GetIndex. PowerUpCollected starts an effect,
 * Update counts powerUp_Time down, and ResetValues undoes the effect keyed by powerUp_Collected.
 * On the container side, CheckAvailableCountOfPowerUps moves unusable entries out of the
 * container, PowerupSelection pages through the rest, and PowerUpClicked spends one stored unit
 * and starts its effect. Awake publishes instance, and Start must run before Update because it
 * caches the UI children and the GameManager object.
 */
using UnityEngine.UI;
using UnityEngine;

public class PowerUpSpwaner : MonoBehaviour
{

    /// <summary>
    /// powerUp_UI's child 1 is the fill bar and child 2 the icon group, both cached in Start.
    /// powerupContainer's child 3 holds the selectable entries, and its children 0 and 1 are hidden
    /// when only one entry is left. Entries that cannot be used are reparented under
    /// unnecessaryPowerups.
    /// </summary>
    public GameObject powerUp_UI, powerupContainer, unnecessaryPowerups;
    /// <summary>
    /// Set to 0 on each selection and overwritten only when the selected power-up has at least one
    /// unit stored.
    /// </summary>
    public Text countOfIndividualPowerups;
    /// <summary>
    /// Its child at indexChangeForPowerups is read by name to decide which stored count the
    /// selected entry shows.
    /// </summary>
    public GameObject powerupParent;

    public Sprite singlePowerupSpriteChange;

    /// <summary>
    /// Spawnable prefabs for each mode, shuffled in place in Start and again each time GetIndex
    /// wraps.
    /// </summary>
    public GameObject[] objects_EndlessMode;
    public GameObject[] objects_TimerMode;
    /// <summary>
    /// Indices 0..4 stand for 2X, Star, Clock, Magnet and Nitro. Each element's first child holds
    /// the count Text, and its parent holds the Button.
    /// </summary>
    public GameObject[] countOfPowerUps;

    /// <summary>
    /// Stays 0.3 normally and becomes 3 while Magnet is active. ResetValues writes 0.3 back as a
    /// literal, so an inspector value is replaced once a magnet ends.
    /// </summary>
    public float coinCollectionDistanceRange = 0.3f;
    /// <summary>
    /// Cleared when a score-based spawn fires. Inside this class it is set true again only when an
    /// active power-up's countdown ends, so no new spawn happens until then.
    /// </summary>
    public bool canGenerate = true;
    /// <summary>
    /// Name of the active effect, or null when none is active. ResetValues switches on it, so it
    /// has to stay set until ResetValues has run.
    /// </summary>
    string powerUp_Collected;
    /// <summary>
    /// Seconds left on the active effect. It is refilled to powerUp_DefaultTime whenever an effect
    /// starts or ends.
    /// </summary>
    float powerUp_Time;
    public GameObject parentOfTimer;
    //Positions..
    public float xMinusPosition;
    public float xPlusPosition;
    public float yPosition;
    /// <summary>
    /// Spawns are placed at this object's z plus randomNumber, so they appear ahead of it.
    /// </summary>
    public Transform zPositionObject;
    public Transform parentTransform;
    public CountingGUI scoreGUI;

    //testing purpose
    public bool isTesting;

    private Button[] powerupsInContainer_Endless;
    private Button[] powerupsInContainer_Timer;

    GameObject player;
    GameObject gm;
    public levelGenerator levelGeneratorRef;
    float levelGeneratesAfterDistance;

    /// <summary>
    /// Length of every effect and the divisor for the fill ratio, so it must be positive.
    /// </summary>
    public float powerUp_DefaultTime;
    public Button leftButton_PowerupContainer, rightButton_PowerupContainer;
    /// <summary>
    /// Z offset for the next spawn, 55 to 99 inclusive because the int overload of Random.Range
    /// excludes its upper bound.
    /// </summary>
    int randomNumber;
    public static PowerUpSpwaner instance;

    [Header("Base value for nitro spawn")]
    public int baseValueForNitro;

    /// <summary>
    /// Read position in whichever spawn array matches the current mode. One counter serves both
    /// modes.
    /// </summary>
    private int countOfIndex;

    bool isBeginCountDownForPowerUP;
    GameObject filler_PowerUp, powerUp_Icons;
    /// <summary>
    /// Each power-up type can be spent from the container at most once per instance, because
    /// PowerUpClicked requires its counter to be below 1 and nothing here resets it.
    /// </summary>
    int countOfClickedTimesFor2X, countOfClickedTimesForStar, countOfClickedTimesForClock, countOfClickedTimesForMagnet, countOfClickedTimesForNitro;
    /// <summary>
    /// Index of the selected container entry, clamped by PowerupSelection to the range 0 to
    /// childCount-1 of container child 3.
    /// </summary>
    int indexChangeForPowerups;

    private void Awake()
    {

        // Set before anything else so that other scripts can reach this component. GM.instance
        // must already exist, because it is read on the next line.
        instance = this;

        // Disables the buttons of power-ups that the mode does not offer: Clock in Endless, and 2X
        // and Magnet in Time mode.
        if(GM.instance.gameMode == GM.GameMode.EndlessMode)
        {
            countOfPowerUps[2].transform.parent.GetComponent<Button>().interactable = false;

        }
        else if(GM.instance.gameMode == GM.GameMode.TimeMode)
        {
            countOfPowerUps[0].transform.parent.GetComponent<Button>().interactable = false;
            countOfPowerUps[3].transform.parent.GetComponent<Button>().interactable = false;
        }

        // Then disables any button whose stored count is 0. It only ever turns buttons off.
        CheckTheStatusOfPowerUps();
    }

    // Use this for initialization
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 for a key that was never saved, so a new player sees zeros.
        countOfPowerUps[4].transform.GetChild(0).GetComponent<Text>().text = (PlayerPrefs.GetInt("LocalStoreNitroCount").ToString());
        countOfPowerUps[0].transform.GetChild(0).GetComponent<Text>().text = (PlayerPrefs.GetInt("LocalStore2XCoinsCount").ToString());
        countOfPowerUps[3].transform.GetChild(0).GetComponent<Text>().text = (PlayerPrefs.GetInt("LocalStoreMagnetCount").ToString());
        countOfPowerUps[1].transform.GetChild(0).GetComponent<Text>().text = (PlayerPrefs.GetInt("LocalStoreStarCount").ToString());
        countOfPowerUps[2].transform.GetChild(0).GetComponent<Text>().text = (PlayerPrefs.GetInt("LocalStoreClockCount").ToString());
        powerUp_Time = powerUp_DefaultTime;
        filler_PowerUp = powerUp_UI.transform.GetChild(1).gameObject;
        powerUp_Icons = powerUp_UI.transform.GetChild(2).gameObject;
        // Looked up by exact object name. gm is read every frame in Update, so a missing
        // GameManager breaks Update.
        player = GameObject.Find("player");
        gm = GameObject.Find("GameManager");
        levelGeneratesAfterDistance = levelGeneratorRef.distance;
        if (isTesting)
        {
            // Starts the test spawn loop, which genrateObject keeps going by rescheduling itself.
            Invoke("genrateObject", 5);

        }
        // Shuffle works in place and returns the same array, so the assignment does not change
        // which array the field refers to.
        objects_EndlessMode = Shuffle(objects_EndlessMode);

        objects_TimerMode = Shuffle(objects_TimerMode);

        // CheckAvailableCountOfPowerUps also moves unusable entries out of container child 3, so
        // it has to run before PowerupSelection indexes that child. With 0 usable the container is
        // hidden. With 1 it switches to the single sprite and hides children 0 and 1. Otherwise it
        // selects the first entry.
        int count = CheckAvailableCountOfPowerUps();
        if (count == 0)
        {
            powerupContainer.SetActive(false);

        }
        else if (count == 1)
        {
            powerupContainer.GetComponent<Image>().sprite = singlePowerupSpriteChange;
            PowerupSelection(0);
            powerupContainer.transform.GetChild(0).gameObject.SetActive(false);
            powerupContainer.transform.GetChild(1).gameObject.SetActive(false);


        }
        else
        {
            PowerupSelection(0);

        }

    }
    /// <summary>
    /// Selects the first entry again and shows the container.
    /// </summary>
    void After3Sec()
    {
        PowerupSelection(0);
        powerupContainer.SetActive(true);

    }


    // Update is called once per frame
    void Update()
    {
        
        // Fires only on a frame where the score is a nonzero exact multiple of baseValueForNitro.
        // Clearing canGenerate keeps later frames at the same score from spawning again. For
        // example, with a divisor of 250, a score that stays at 750 for several frames produces
        // one spawn.
        if (gm.GetComponent<GM>().score % (baseValueForNitro) == 0 && gm.GetComponent<GM>().score != 0 && canGenerate && !isTesting)
        {
            canGenerate = false;

            // genrateObject draws randomNumber again itself, so that later value decides the z
            // offset.
            GenerateRandomNumber();
            genrateObject();

        }

        // The countdown freezes before the start signal from oneTwoThree.isGo and after death.
        if (isBeginCountDownForPowerUP && oneTwoThree.isGo && !GM.dead)
        {
            // Drains the bar in proportion to the time left. For example, 2.5 s left of 10 s gives
            // a fill of 0.25.
            filler_PowerUp.GetComponent<Image>().fillAmount = powerUp_Time / powerUp_DefaultTime;

            // On the first frame where time reaches 0 or below, the fill set just above is already
            // 0 or negative, for example -0.01/10. The inner check therefore ends the effect on
            // that same frame, after the timer has been refilled.
            if (powerUp_Time <= 0)
            {
                powerUp_Time = powerUp_DefaultTime;

                if (filler_PowerUp.GetComponent<Image>().fillAmount <= 0)
                {
                    isBeginCountDownForPowerUP = false;
                    // Must run before powerUp_Collected is cleared, because ResetValues chooses
                    // what to undo from that name.
                    ResetValues();


                    powerUp_Collected = null;
                    canGenerate = true;
                    powerUp_UI.SetActive(false);
                }
            }
            else
            {
                powerUp_Time -= Time.deltaTime;

            }
        }

    }

    /// <summary>
    /// Spawns nothing while the game is paused, dead or counting down. The test reschedule at the
    /// bottom still runs in those states.
    /// </summary>
    public void genrateObject()
    {

        GenerateRandomNumber();
        if (!GM.pause && !GM.dead && !GM.countDown)
        {

            GameObject instantiatedObj = null;

            // Advances the shared counter and may reshuffle the arrays before the prefab is read.
            int index = GetIndex();
            if (GM.instance.gameMode == GM.GameMode.EndlessMode)
            {

                instantiatedObj = Instantiate(objects_EndlessMode[index], new Vector3(Random.Range(xMinusPosition, xPlusPosition), yPosition, zPositionObject.position.z + randomNumber), Quaternion.identity);
                instantiatedObj.transform.parent = parentTransform;
            }
            else if (GM.instance.gameMode == GM.GameMode.TimeMode)
            {

                instantiatedObj = Instantiate(objects_TimerMode[index], new Vector3(Random.Range(xMinusPosition, xPlusPosition), yPosition, zPositionObject.position.z + randomNumber), Quaternion.identity);
                instantiatedObj.transform.parent = parentTransform;
            }

            // Unity names the copy after the prefab plus "(Clone)", so these cases depend on the
            // exact prefab names. Each case lowers the spawn to its own height, and 2X is also
            // turned 90 degrees about x. Nitro and any other name keep yPosition.
            switch (instantiatedObj.name)
            {
                case "Nitro Model(Clone)":
                    break;
                case "Magnet Model(Clone)":
                    instantiatedObj.transform.position = new Vector3(instantiatedObj.transform.position.x, 0f, instantiatedObj.transform.position.z);

                    break;
                case "2X Model(Clone)":
                    instantiatedObj.transform.position = new Vector3(instantiatedObj.transform.position.x, -0.025f, instantiatedObj.transform.position.z);
                    instantiatedObj.transform.eulerAngles = new Vector3(90f, 0f, 0f);
                    break;
                case "Star Model(Clone)":
                    instantiatedObj.transform.position = new Vector3(instantiatedObj.transform.position.x, -0.025f, instantiatedObj.transform.position.z);
                    break;
                case "Clock Model(Clone)":
                    instantiatedObj.transform.position = new Vector3(instantiatedObj.transform.position.x, -0.11f, instantiatedObj.transform.position.z);
                    break;
                default:
                    break;
            }

        }

        if (isTesting)
        {
            Invoke("genrateObject", 5);

        }



    }

    /// <summary>
    /// Returns the current position and then advances it. On reaching the array length it wraps to
    /// 0 and reshuffles, so each prefab comes once per pass. For example, with length 3 it returns
    /// 0, 1, 2, reshuffles, then returns 0 again. The same prefab can therefore come twice in a row
    /// across a reshuffle.
    /// </summary>
    private int GetIndex()
    {
        int currenCount =0;

        if(GM.instance.gameMode == GM.GameMode.EndlessMode)
        {
            currenCount = countOfIndex;
            countOfIndex++;

            if (countOfIndex >= objects_EndlessMode.Length)
            {
                countOfIndex = 0;
                objects_EndlessMode = Shuffle(objects_EndlessMode);
            }

        }

        else if (GM.instance.gameMode == GM.GameMode.TimeMode)
        {
            currenCount = countOfIndex;
            countOfIndex++;

            if (countOfIndex >= objects_TimerMode.Length)
            {
                countOfIndex = 0;
                objects_TimerMode = Shuffle(objects_TimerMode);
            }

        }

        return currenCount;
        
    }

    void GenerateRandomNumber()
    {
        randomNumber = Random.Range(55, 100);

    }

    /// <summary>
    /// Forward Fisher–Yates shuffle. randomIndex falls in i to Length-1 because the int overload of
    /// Random.Range excludes its upper bound, and an element may swap with itself. The array passed
    /// in is changed in place.
    /// </summary>
    GameObject[] Shuffle(GameObject[] objs)
    {
        for (int i = 0; i < objs.Length; i++)
        {
            GameObject temp = objs[i];
            int randomIndex = Random.Range(i, objs.Length);
            objs[i] = objs[randomIndex];
            objs[randomIndex] = temp;
        }
        return objs;
    }



    //Power_Ups
    
    public void PowerUpCollected(string powerUp_Name)    
    {
        // Starts an effect by name and shows its icon and bar. Collecting a new one while another
        // is active replaces it and restarts the full timer.
        Debug.Log("PowerUpCollected");
        powerUp_Time = powerUp_DefaultTime;

        // Hides every icon so that only the new effect's icon shows.
        for (int i = 0; i < powerUp_Icons.transform.childCount; i++)
        {
            powerUp_Icons.transform.GetChild(i).gameObject.SetActive(false);
        }
        // Undoes the previous effect while powerUp_Collected still names it. This keeps no more
        // than one effect active.
        ResetValues();
        powerUp_Collected = powerUp_Name;

        switch (powerUp_Name)
        {
            case "2X":
                powerUp_Icons.transform.GetChild(0).gameObject.SetActive(true);

                break;
            case "Clock":
                // The same animation state is played again in ResetValues when the freeze ends.
                parentOfTimer.GetComponent<Animator>().Play("ClockPowerUp_TimerPopup");
                GM.instance.GetComponent<TimeModeManager>().IsTimerFreezed = true;

                powerUp_Icons.transform.GetChild(1).gameObject.SetActive(true);

                break;
            case "Magnet":
                coinCollectionDistanceRange = 3f;
                powerUp_Icons.transform.GetChild(2).gameObject.SetActive(true);
                break;
            case "Star":
                Player.instance.cheat = true;
                Player.instance.ShieldAnimaionForPlayer();

                powerUp_Icons.transform.GetChild(3).gameObject.SetActive(true);
                break;
        }

        // An unrecognised name still shows the bar and runs the countdown, with no icon shown.
        powerUp_UI.SetActive(true);
        isBeginCountDownForPowerUP = true;
    }

    public string PowerUpCollectedAtPresent
    {
        get
        {
            return powerUp_Collected;
        }
    }

    /// <summary>
    /// Counts the power-up types with at least one stored unit in the current mode, at most 4 in
    /// Endless and 3 in Time mode. As a side effect it reparents each entry that cannot be used
    /// from container child 3 to unnecessaryPowerups. The null checks make repeat calls harmless
    /// once an entry has moved.
    /// </summary>
    public int CheckAvailableCountOfPowerUps()
    {
        int count = 0;

        if(GM.instance.gameMode == GM.GameMode.EndlessMode)
        {
            if (PlayerPrefs.GetInt("LocalStore2XCoinsCount") >= 1)
            {
                count++;
            }
            else
            {
                if (powerupContainer.transform.GetChild(3).FindChild("2X") != null)
                {
                    // Passing false to SetParent keeps the entry's local position, rotation and
                    // scale unchanged under the new parent.
                    powerupContainer.transform.GetChild(3).FindChild("2X").SetParent(unnecessaryPowerups.transform, false);
                }
            }

            if (PlayerPrefs.GetInt("LocalStoreStarCount") >= 1)
            {
                count++;
            }
            else
            {
                if (powerupContainer.transform.GetChild(3).FindChild("Star") != null)
                {
                    powerupContainer.transform.GetChild(3).FindChild("Star").SetParent(unnecessaryPowerups.transform, false);
                }
            }

            if (PlayerPrefs.GetInt("LocalStoreMagnetCount") >= 1)
            {
                count++;
            }
            else
            {
                if (powerupContainer.transform.GetChild(3).FindChild("Magnet") != null)
                {
                    powerupContainer.transform.GetChild(3).FindChild("Magnet").SetParent(unnecessaryPowerups.transform, false);

                }
            }

            if (PlayerPrefs.GetInt("LocalStoreNitroCount") >= 1)
            {
                count++;
            }
            else
            {
                if (powerupContainer.transform.GetChild(3).FindChild("Nitro") != null)
                {
                    powerupContainer.transform.GetChild(3).FindChild("Nitro").SetParent(unnecessaryPowerups.transform, false);

                }
            }

            // Clock is moved out whenever Endless is active, whatever its stock.
            if (powerupContainer.transform.GetChild(3).FindChild("Clock") != null)
            {
                
                    powerupContainer.transform.GetChild(3).FindChild("Clock").SetParent(unnecessaryPowerups.transform, false);
                
            }

        }

        else
        {
            if (PlayerPrefs.GetInt("LocalStoreClockCount") >= 1)
            {
                count++;
            }
            else
            {
                if (powerupContainer.transform.GetChild(3).FindChild("Clock") != null)
                {
                    powerupContainer.transform.GetChild(3).FindChild("Clock").SetParent(unnecessaryPowerups.transform, false);
                }
            }

            if (PlayerPrefs.GetInt("LocalStoreStarCount") >= 1)
            {
                count++;
            }
            else
            {
                if (powerupContainer.transform.GetChild(3).FindChild("Star") != null)
                {
                    powerupContainer.transform.GetChild(3).FindChild("Star").SetParent(unnecessaryPowerups.transform, false);
                }
            }

            if (PlayerPrefs.GetInt("LocalStoreNitroCount") >= 1)
            {
                count++;
            }
            else
            {
                if (powerupContainer.transform.GetChild(3).FindChild("Nitro") != null)
                {
                    powerupContainer.transform.GetChild(3).FindChild("Nitro").SetParent(unnecessaryPowerups.transform, false);

                }
            }

            // Takes both entries out together, and only when both are still in the container.
            if (powerupContainer.transform.GetChild(3).FindChild("2X") != null && powerupContainer.transform.GetChild(3).FindChild("Magnet") != null)
            {

                powerupContainer.transform.GetChild(3).FindChild("2X").SetParent(unnecessaryPowerups.transform, false);
                powerupContainer.transform.GetChild(3).FindChild("Magnet").SetParent(unnecessaryPowerups.transform, false);
            }

        }

        return count;
    }

    /// <summary>
    /// Adds value to the selected index and clamps it. At 0 the left button is disabled, and at the
    /// last entry the right button is disabled. With a single entry, the index 0 branch is taken
    /// first, so left is off and right stays on.
    /// </summary>
    public void PowerupSelection(int value)
    {
        Debug.Log("value " + value);
        leftButton_PowerupContainer.interactable = true;
        rightButton_PowerupContainer.interactable = true;
        if (GM.instance.gameMode == GM.GameMode.EndlessMode)
        {
            
            indexChangeForPowerups += value;
            if(indexChangeForPowerups <= 0)
            {
                indexChangeForPowerups = 0;
                if(indexChangeForPowerups == 0)
                {
                    leftButton_PowerupContainer.interactable = false;
                    rightButton_PowerupContainer.interactable = true;
                }
            }

            else if(indexChangeForPowerups >= powerupContainer.transform.GetChild(3).transform.childCount - 1)
            {
                indexChangeForPowerups = powerupContainer.transform.GetChild(3).childCount -1;

                if(indexChangeForPowerups == powerupContainer.transform.GetChild(3).childCount - 1  )
                {
                    leftButton_PowerupContainer.interactable = true;
                    rightButton_PowerupContainer.interactable = false;
                }
            }

            Debug.Log("indexChangeForPowerups_EndlessMode " + indexChangeForPowerups);

            countOfIndividualPowerups.text = 0.ToString();

            // Hides every entry. The mode helper called below shows only the selected one again.
            for (int i = 0; i < powerupContainer.transform.GetChild(3).childCount; i++)
            {
                powerupContainer.transform.GetChild(3).GetChild(i).gameObject.SetActive(false);
            }

            // Maps the entry name to a case number for PowerUpsEndlessMode: 2X 0, Star 1, Magnet
            // 2, Nitro 3. An unknown name stays at 0.
            string nameOfGameObject = powerupParent.transform.GetChild(indexChangeForPowerups).name;

            Debug.Log("nameOfGameObject " + nameOfGameObject + "count " + powerupParent.transform.childCount);
            int indexOfPowerup = 0;

            if(nameOfGameObject == "2X")
            {
                indexOfPowerup = 0;

            }
            else if(nameOfGameObject == "Star")
            {
                indexOfPowerup = 1;

            }
            else if(nameOfGameObject == "Magnet")
            {
                indexOfPowerup = 2;
            }

            else if(nameOfGameObject == "Nitro")
            {
                indexOfPowerup = 3;
            }

            PowerUpsEndlessMode(indexChangeForPowerups, indexOfPowerup);
        }

        else
        {
            indexChangeForPowerups += value;

            if (indexChangeForPowerups <= 0)
            {
                indexChangeForPowerups = 0;

                if (indexChangeForPowerups == 0)
                {
                    leftButton_PowerupContainer.interactable = false;
                    rightButton_PowerupContainer.interactable = true;
                }
            }

            else if (indexChangeForPowerups >= powerupContainer.transform.GetChild(3).transform.childCount - 1)
            {
                indexChangeForPowerups = powerupContainer.transform.GetChild(3).childCount - 1;

                if (indexChangeForPowerups == powerupContainer.transform.GetChild(3).childCount - 1)
                {
                    leftButton_PowerupContainer.interactable = true;
                    rightButton_PowerupContainer.interactable = false;
                }
            }

            Debug.Log("indexChangeForPowerups_TimerMode " + indexChangeForPowerups);

            countOfIndividualPowerups.text = 0.ToString();

            for (int i = 0; i < powerupContainer.transform.GetChild(3).childCount; i++)
            {
                powerupContainer.transform.GetChild(3).GetChild(i).gameObject.SetActive(false);
            }

            // Time mode uses its own mapping: Clock 0, Star 1, Nitro 2.
            string nameOfGameObject = powerupParent.transform.GetChild(indexChangeForPowerups).name;

            Debug.Log("nameOfGameObject " + nameOfGameObject + "count " + powerupParent.transform.childCount);
            int indexOfPowerup = 0;

            if (nameOfGameObject == "Clock")
            {
                indexOfPowerup = 0;

            }
            else if (nameOfGameObject == "Star")
            {
                indexOfPowerup = 1;

            }
            else if (nameOfGameObject == "Nitro")
            {
                indexOfPowerup = 2;
            }

            PowerUpsTimerMode(indexChangeForPowerups, indexOfPowerup);
        }

    }

    /// <summary>
    /// Shows the chosen entry and, for a stored count of at least 1, writes that count into the
    /// label left at 0 by PowerupSelection.
    /// </summary>
    void PowerUpsEndlessMode(int value, int indexOfPowerup)
    {
        powerupContainer.transform.GetChild(3).GetChild(value).gameObject.SetActive(true);

        Debug.Log("Value " + value + " indexOfPowerup " + indexOfPowerup);
        switch (indexOfPowerup)
        {

            case 0:
                if(PlayerPrefs.GetInt("LocalStore2XCoinsCount") >= 1)
                {
                    countOfIndividualPowerups.text = (PlayerPrefs.GetInt("LocalStore2XCoinsCount")).ToString();
                }
                
                break;
            case 1:
                if (PlayerPrefs.GetInt("LocalStoreStarCount") >= 1)
                {
                    countOfIndividualPowerups.text = (PlayerPrefs.GetInt("LocalStoreStarCount")).ToString();
                }

                break;
            case 2:
                if (PlayerPrefs.GetInt("LocalStoreMagnetCount") >= 1)
                {
                    countOfIndividualPowerups.text = (PlayerPrefs.GetInt("LocalStoreMagnetCount")).ToString();
                }

                break;
            case 3:
                if (PlayerPrefs.GetInt("LocalStoreNitroCount") >= 1)
                {
                    countOfIndividualPowerups.text = (PlayerPrefs.GetInt("LocalStoreNitroCount")).ToString();
                }

                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Same as PowerUpsEndlessMode, but with the Time mode mapping.
    /// </summary>
    void PowerUpsTimerMode(int value, int indexOfPowerup)
    {
        powerupContainer.transform.GetChild(3).GetChild(value).gameObject.SetActive(true);

        switch (indexOfPowerup)
        {

            case 0:
                if (PlayerPrefs.GetInt("LocalStoreClockCount") >= 1)
                {
                    countOfIndividualPowerups.text = (PlayerPrefs.GetInt("LocalStoreClockCount")).ToString();

                }

                break;
            case 1:
                if (PlayerPrefs.GetInt("LocalStoreStarCount") >= 1)
                {
                    countOfIndividualPowerups.text = (PlayerPrefs.GetInt("LocalStoreStarCount")).ToString();

                }

                break;
            case 2:
                if (PlayerPrefs.GetInt("LocalStoreNitroCount") >= 1)
                {
                    countOfIndividualPowerups.text = (PlayerPrefs.GetInt("LocalStoreNitroCount")).ToString();
                }

                break;

            default:
                break;
        }
    }
    public void PowerUpClicked(int value)
    {
        // The counter for local achievement 12 rises and is saved on every click, including clicks
        // that spend nothing. The unlock happens once, when the counter reaches 2 and the saved
        // completion flag is still 0.
        if (LocalAchievements.instance.activeLocalAchievements[12])
        {
            GM.instance.useAny2PowerUps++;
            PlayerPrefs.SetInt("useAny2PowerUps", GM.instance.useAny2PowerUps);

            if (GM.instance.useAny2PowerUps >= 2)
            {
                if (PlayerPrefs.GetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[12]) == 0)
                {
                    PlayerPrefs.SetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[12], 1);
                    LocalAchievements.instance.LocalAchievementUnlocked(12);

                    GM.instance.IsAnyOneOfTheAchivementsUnlocked = true;
                }


            }
        }
        Debug.Log("PowerUpClicked");

        // Click codes 1..5 are 2X, Star, Clock, Magnet and Nitro, one higher than the
        // countOfPowerUps indices. These codes differ from the indexOfPowerup numbers used by
        // PowerupSelection.
        switch (value)
        {
            case 1:
                if (PlayerPrefs.GetInt("LocalStore2XCoinsCount") > 0)
                {
                    if (countOfClickedTimesFor2X < 1)
                    {
                        countOfClickedTimesFor2X++;
                        // Spends one stored unit and saves it before the effect starts. When the
                        // count reaches 0, the container is rebuilt so that the empty entry is
                        // taken out.
                        PlayerPrefs.SetInt("LocalStore2XCoinsCount", PlayerPrefs.GetInt("LocalStore2XCoinsCount") - 1);
                        countOfIndividualPowerups.text = PlayerPrefs.GetInt("LocalStore2XCoinsCount").ToString();
                        PowerUpCollected("2X");

                        if(PlayerPrefs.GetInt("LocalStore2XCoinsCount") == 0)
                        {
                            PowerupCountBecomesZeroInGameplay();
                        }
                    }
                }


                break;
            case 2:
                if (PlayerPrefs.GetInt("LocalStoreStarCount") > 0)
                {
                    if (countOfClickedTimesForStar < 1)
                    {
                        countOfClickedTimesForStar++;

                        PlayerPrefs.SetInt("LocalStoreStarCount", PlayerPrefs.GetInt("LocalStoreStarCount") - 1);
                        countOfIndividualPowerups.text = (PlayerPrefs.GetInt("LocalStoreStarCount")).ToString();
                        PowerUpCollected("Star");

                        if (PlayerPrefs.GetInt("LocalStoreStarCount") == 0)
                        {
                            PowerupCountBecomesZeroInGameplay();
                        }
                    }
                }

                break;
            case 3:
                if (PlayerPrefs.GetInt("LocalStoreClockCount") > 0)
                {
                    if (countOfClickedTimesForClock < 1)
                    {
                        countOfClickedTimesForClock++;

                        PlayerPrefs.SetInt("LocalStoreClockCount", PlayerPrefs.GetInt("LocalStoreClockCount") - 1);
                        countOfIndividualPowerups.text = (PlayerPrefs.GetInt("LocalStoreClockCount")).ToString();
                        PowerUpCollected("Clock");

                        if (PlayerPrefs.GetInt("LocalStoreClockCount") == 0)
                        {
                            PowerupCountBecomesZeroInGameplay();
                        }
                    }
                }
                break;
            case 4:
                if (PlayerPrefs.GetInt("LocalStoreMagnetCount") > 0)
                {
                    if (countOfClickedTimesForMagnet < 1)
                    {
                        countOfClickedTimesForMagnet++;

                        PlayerPrefs.SetInt("LocalStoreMagnetCount", PlayerPrefs.GetInt("LocalStoreMagnetCount") - 1);
                        countOfIndividualPowerups.text = (PlayerPrefs.GetInt("LocalStoreMagnetCount")).ToString();
                        PowerUpCollected("Magnet");

                        if (PlayerPrefs.GetInt("LocalStoreMagnetCount") == 0)
                        {
                            PowerupCountBecomesZeroInGameplay();
                        }
                    }
                }

                break;
            case 5:
                if (PlayerPrefs.GetInt("LocalStoreNitroCount") > 0)
                {
                    if (countOfClickedTimesForNitro < 1)
                    {
                        countOfClickedTimesForNitro++;

                        PlayerPrefs.SetInt("LocalStoreNitroCount", PlayerPrefs.GetInt("LocalStoreNitroCount") - 1);
                        countOfIndividualPowerups.text = (PlayerPrefs.GetInt("LocalStoreNitroCount")).ToString();
                        // Nitro goes to NitroHandler instead of PowerUpCollected, so it neither
                        // replaces the active effect nor starts this countdown.
                        NitroHandler.instance.NitroCollected();

                        if (PlayerPrefs.GetInt("LocalStoreNitroCount") == 0)
                        {
                            PowerupCountBecomesZeroInGameplay();
                        }
                    }
                }
                break;

            default:
                break;

        }

        

        // Disables the button of any power-up that has just run out.
        CheckTheStatusOfPowerUps();
    }
    /// <summary>
    /// Only disables buttons. A count that rises later does not turn a button back on here.
    /// </summary>
    void CheckTheStatusOfPowerUps()
    {


        if (PlayerPrefs.GetInt("LocalStore2XCoinsCount") == 0)
        {
            countOfPowerUps[0].transform.parent.GetComponent<Button>().interactable = false;


        }
        if (PlayerPrefs.GetInt("LocalStoreStarCount") == 0)
        {
            countOfPowerUps[1].transform.parent.GetComponent<Button>().interactable = false;


        }
        if (PlayerPrefs.GetInt("LocalStoreClockCount") == 0)
        {
            countOfPowerUps[2].transform.parent.GetComponent<Button>().interactable = false;


        }
        if (PlayerPrefs.GetInt("LocalStoreMagnetCount") == 0)
        {
            countOfPowerUps[3].transform.parent.GetComponent<Button>().interactable = false;


        }

        if (PlayerPrefs.GetInt("LocalStoreNitroCount") == 0)
        {
            countOfPowerUps[4].transform.parent.GetComponent<Button>().interactable = false;


        }



        
    }

    /// <summary>
    /// Undoes the effect named in powerUp_Collected. When it is null or 2X, nothing is undone apart
    /// from refilling the bar.
    /// </summary>
    void ResetValues()
    {
        switch (powerUp_Collected)
        {
            case "2X":

                break;
            case "Clock":

                parentOfTimer.GetComponent<Animator>().Play("ClockPowerUp_TimerPopup");

                GM.instance.GetComponent<TimeModeManager>().IsTimerFreezed = false;
                break;
            case "Magnet":

                coinCollectionDistanceRange = 0.3f;

                break;
            case "Star":

                Player.instance.cheat = false;
                // CancelInvoke with no argument cancels every pending Invoke on Player. Its body's
                // parent object is then shown again.
                Player.instance.CancelInvoke();
                Player.instance.body.transform.parent.gameObject.SetActive(true);

                break;


        }

        // Refills the bar so that the next effect starts full.
        filler_PowerUp.GetComponent<Image>().fillAmount = 1;
    }

    void PowerupCountBecomesZeroInGameplay()
    {
        HandlePowerupAvailability();

    }

    /// <summary>
    /// Applies the same layout rules for 0, 1 or more usable entries as Start does, after an entry
    /// has run out during play.
    /// </summary>
    void HandlePowerupAvailability()
    {
        int count = CheckAvailableCountOfPowerUps();
        if (count == 0)
        {
            powerupContainer.SetActive(false);

        }
        else if (count == 1)
        {
            powerupContainer.GetComponent<Image>().sprite = singlePowerupSpriteChange;
            PowerupSelection(0);
            powerupContainer.transform.GetChild(0).gameObject.SetActive(false);
            powerupContainer.transform.GetChild(1).gameObject.SetActive(false);


        }
        else
        {
            PowerupSelection(0);

        }
    }
}
