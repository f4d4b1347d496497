/*
 * The rider's bike on the "player" object. After the countdown, and while the game is neither
 * paused nor over, it speeds up to the chosen bike's speed from BikeDetailsManager's record, rides
 * forward, steers with the horizontal axis within the road by the bike's handling, and feeds the
 * digital speedometer. The HUD's nitro button fires the nitro while the meter holds some: rockets
 * on, the bike's top speed, the meter draining. Hitting a car ends the run through GM.Accident
 * unless the star shield (cheat) is on. It also brings the bike back after a continue, and after a
 * crash in time mode.
 */
using System.Collections;
using UnityEngine;

public class Player : MonoBehaviour
{
    public static Player instance;

    public float speed;
    public bool cheat;
    public GameObject countDown;
    public GameObject overlayForChartboostIniOS;
    public AudioClip continuePopUp;
    public AudioClip buttonClicked;
    public AudioClip bikeIdleSound;
    public GameObject body;
    public GameObject rockets;
    public float NitroPermissibleLimit;

    [Header("Road and handling")]
    public float roadHalfWidth = 1.2f;
    public float speedToKmph = 10f;
    [Header("Nitro meter drained per second")]
    public float nitroDrainSpeed = 0.25f;
    [Header("Cars this far ahead are cleared on continue")]
    public float clearDistance = 40f;

    Bike bike;
    bool isNitroOn;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        int bikeIndex = PlayerPrefs.GetInt("playerNum") - 1;
        if (bikeIndex < 0 || bikeIndex > 4)
        {
            bikeIndex = 4;
        }
        bike = BikeDetailsManager.instance.loadedData.bikes[bikeIndex];
        NitroPermissibleLimit = bike.nitro;
        Debug.Log("Bike " + (bikeIndex + 1) + " speed " + bike.normalSpeedVariable + " top speed " + bike.topSpeedVariable);
        GetComponent<AudioSource>().clip = bikeIdleSound;
        GetComponent<AudioSource>().Play();
    }

    void Update()
    {
        if (!oneTwoThree.isGo || GM.pause || GM.dead)
        {
            return;
        }

        float wantedSpeed = isNitroOn ? bike.topSpeedVariable : bike.normalSpeedVariable;
        speed = Mathf.MoveTowards(speed, wantedSpeed, bike.accelerationSpeedVariable * Time.deltaTime);

        float x = transform.position.x + Input.GetAxis("Horizontal") * bike.handling * Time.deltaTime;
        x = Mathf.Clamp(x, -roadHalfWidth, roadHalfWidth);
        transform.position = new Vector3(x, transform.position.y, transform.position.z + speed * Time.deltaTime);

        if (isNitroOn)
        {
            NitroHandler.instance.filler.fillAmount -= nitroDrainSpeed * Time.deltaTime;
            if (NitroHandler.instance.filler.fillAmount <= 0)
            {
                NitroHandler.instance.filler.fillAmount = 0;
                NitroOff();
            }
        }

        GM.instance.refForSpeedo_Digital.speed = speed * speedToKmph;
    }

    public void NitroButton()
    {
        if (!isNitroOn && oneTwoThree.isGo && !GM.dead && !GM.pause && NitroHandler.instance.filler.fillAmount > 0)
        {
            Debug.Log("Nitro");
            iTween.Stop(NitroHandler.instance.gameObject);
            NitroHandler.instance.SendMessage("OnCompleteAnimation");
            isNitroOn = true;
            rockets.SetActive(true);
        }
    }

    void NitroOff()
    {
        isNitroOn = false;
        rockets.SetActive(false);
    }

    void OnCollisionEnter(Collision col)
    {
        bool isCopCar = col.gameObject.GetComponent<CopCar>() != null;
        if (GM.dead || cheat || (col.gameObject.GetComponent<Traffic>() == null && !isCopCar))
        {
            return;
        }
        Debug.Log("Crashed into " + col.gameObject.name);
        if (!isCopCar)
        {
            col.gameObject.GetComponent<Traffic>().isCrashOccured = true;
        }
        GM.instance.isPlayerDeadByCopCar = isCopCar;
        GM.instance.GetComponent<TimeModeManager>().IsPlayerRejuventaing = GM.instance.gameMode == GM.GameMode.TimeMode;
        NitroOff();
        GM.instance.Accident();
        speed = 0;
        GM.instance.refForSpeedo_Digital.speed = 0;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.name == "Finish_Plane")
        {
            GM.instance.GetComponent<TimeModeManager>().PlayerCrossedFinishPlane(col.gameObject.name);
        }
    }

    public void ShieldAnimaionForPlayer()
    {
        InvokeRepeating("BlinkBody", 0f, 0.2f);
    }

    void BlinkBody()
    {
        GameObject model = body.transform.parent.gameObject;
        model.SetActive(!model.activeSelf);
    }

    public void VideoWatchedSuccessfullyOrCoinsDispensed()
    {
        Debug.Log("Continue");
        GM.instance.continueWindow.SetActive(false);
        overlayForChartboostIniOS.SetActive(false);
        Time.timeScale = 1;
        if (GM.instance.gameMode == GM.GameMode.TimeMode)
        {
            GM.instance.GetComponent<TimeModeManager>().AddContinueTime();
        }
        BackOnTheRoad();
    }

    IEnumerator LoadSameLevel()
    {
        TimeModeManager timeModeManager = GM.instance.GetComponent<TimeModeManager>();
        float fadeTime = LocalizationManager.instance.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        transform.position = new Vector3(0, transform.position.y, transform.position.z);
        LocalizationManager.instance.GetComponent<Fading>().BeginFade(-1);
        timeModeManager.IsPlayerRejuventaing = false;
        if (timeModeManager.IsTimeUp)
        {
            timeModeManager.PlayerRejuvenatedEnableContinue();
        }
        else
        {
            GM.instance.refForRoadCurves.enabled = true;
            BackOnTheRoad();
        }
    }

    // Clears the cars close ahead, brings the bike back to life and starts the countdown and the
    // traffic again.
    void BackOnTheRoad()
    {
        foreach (Transform car in spawner.instance.parentTransform)
        {
            if (car.position.z - transform.position.z < clearDistance)
            {
                Destroy(car.gameObject);
            }
        }
        speed = 0;
        GM.dead = false;
        GM.instance.pauseButton.SetActive(true);
        if (PowerUpSpwaner.instance.CheckAvailableCountOfPowerUps() > 0)
        {
            PowerUpSpwaner.instance.Invoke("After3Sec", 3f);
        }
        spawner.instance.StartCoroutine();
        countDown.SetActive(true);
    }
}
