/*
 * Runs a police car that rides along with the player and, once enabled, chases on a NavMeshAgent
 * for a limited time. While idle, Update pins it 2 units behind the player in z. EnableCopCar
 * switches it to chasing, where Update picks the agent speed from the z gap to the player and aims
 * 7.5 units ahead of the player. When the 20-second timer runs out, DisableCopCar slows the car;
 * once it falls behind, Update turns off its collider and agent and returns it to the idle state.
 * The class also toggles the player's NavMeshObstacle and flashes the red and blue lights.
 */
using UnityEngine.AI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CopCar : MonoBehaviour
{
    public bool isTesting = false;
    public GameObject red_Light, blue_Light;
    private AudioSource Sound;
    public AudioClip Siren2;
    private NavMeshAgent agent;
    private Vector3 destination;
    private Vector3 target;
    private int value;
    private bool isFollowExecuting = true;
    private Transform playerTransform;

    private float distance = 361.875f;
    private bool isSetDestination;
    private int selectedPlayer;
    private int _baseSpeedNormal, _baseSpeedIntermediate, _baseSpeedApex;
    private bool isApexSpeed, isIntermediateSpeed, isNormalSpeed;
    private bool isDestinationTowardsThePlayer;
    /// <summary>
    /// Seconds of chase left. It counts down only while chasing, after oneTwoThree.isGo, while the
    /// player is alive and when isTesting is false; EnableCopCar resets it to 20.
    /// </summary>
    private float visibleTimeOfCopCar = 20;
    private bool isCopCarTimeUp;
    private float distanceBetweenCarAndPlayer;
    void Start()
    {
        this.GetComponent<BoxCollider>().enabled = false;
        this.GetComponent<NavMeshAgent>().enabled = false;
        Sound = GetComponent<AudioSource>();
        Sound.loop = true;
        Sound.clip = Siren2;
        agent = GetComponent<NavMeshAgent>();
        selectedPlayer = PlayerPrefs.GetInt("playerNum");


        // Agent speeds: 15 near the player, 25 when 3 to 10 units behind, and 30 when more than 10
        // behind.
        _baseSpeedNormal = 15;
        _baseSpeedIntermediate = 25;
        _baseSpeedApex = 30;

        if (isTesting) { EnableCopCar(); }

        playerTransform = Player.instance.transform;
        Invoke("EnableRedLight", 0.1f);
    }

    private void OnEnable() {
    }

    void Update()
    {
        if (isSetDestination && oneTwoThree.isGo && !GM.dead && !isTesting)
        {
            if(visibleTimeOfCopCar <=0)
            {
                DisableCopCar();
            }
            else{visibleTimeOfCopCar -= Time.deltaTime;}
        }

        if(isFollowExecuting)
        {
            this.transform.position = new Vector3(playerTransform.position.x,playerTransform.position.y,playerTransform.position.z-2f);
        }
        else if(isSetDestination)
        {

            // A positive gap means the car is ahead of the player in z. For example, the car at z
            // 88 and the player at z 100 give -12, which selects the apex speed of 30.
            distanceBetweenCarAndPlayer = this.transform.position.z - playerTransform.position.z;

            // The apex and intermediate flags latch, so a chosen speed holds until the car gets
            // more than 2 units ahead. A gap of exactly -10 matches no branch and keeps the
            // current speed.
            if(distanceBetweenCarAndPlayer < -10 && !isApexSpeed)
            {
                isDestinationTowardsThePlayer = false;
                Player.instance.GetComponent<NavMeshObstacle>().enabled = false;
                isApexSpeed = true;
                agent.speed = _baseSpeedApex;
            }
            
            else if(distanceBetweenCarAndPlayer > -10 &&  distanceBetweenCarAndPlayer<= -3 && !isIntermediateSpeed)
            {
                isDestinationTowardsThePlayer = false;
                Player.instance.GetComponent<NavMeshObstacle>().enabled = false;
                if(!isApexSpeed)
                {
                    isIntermediateSpeed = true;
                    agent.speed = _baseSpeedIntermediate;
                }
            }
            
            
            else if(distanceBetweenCarAndPlayer > -3 && distanceBetweenCarAndPlayer < +5)
            {
                Player.instance.GetComponent<NavMeshObstacle>().enabled = true;
                if(isIntermediateSpeed && distanceBetweenCarAndPlayer > 2)
                {
                    isIntermediateSpeed = false;
                }
                if(isApexSpeed && distanceBetweenCarAndPlayer > 2)
                {
                    isApexSpeed = false;
                }
                if(!isApexSpeed && !isIntermediateSpeed)
                {
                    agent.speed = _baseSpeedNormal;
                }

                if(distanceBetweenCarAndPlayer > 0)
                {
                  isDestinationTowardsThePlayer = true;
                }
                else
                {
                  isDestinationTowardsThePlayer = false;
                }
            }

            else if(distanceBetweenCarAndPlayer > 5)
            {
                isDestinationTowardsThePlayer = true;
                Player.instance.GetComponent<NavMeshObstacle>().enabled = true;
                agent.speed = 3;
            }

            // The target sits at x 0 and y 0 whatever the player's lane, always 7.5 units ahead of
            // the player.
            agent.SetDestination(new Vector3(0,0, playerTransform.position.z + 7.5f));
        }
        else if(isCopCarTimeUp)
        {
            distanceBetweenCarAndPlayer = this.transform.position.z - playerTransform.position.z;
            // After time-up the car moves at speed 1, and it is switched off only once it has
            // fallen more than 2 units behind, returning to the follow state.
            if(distanceBetweenCarAndPlayer < -2)
            {
                this.GetComponent<BoxCollider>().enabled = false;
                this.GetComponent<NavMeshAgent>().enabled = false;
                isCopCarTimeUp = false;
                isFollowExecuting = true;
                isSetDestination = false;
                Sound.enabled = false;
                Debug.Log("Copcar isCopCarTimeUp" + isCopCarTimeUp);
            }

        }


        // Cheat mode keeps the player's obstacle off; otherwise it is turned back on whenever no
        // chase is running.
        if(Player.instance.cheat && Player.instance.GetComponent<NavMeshObstacle>().enabled)
        {
             Player.instance.GetComponent<NavMeshObstacle>().enabled = false;
        }
        else if(!Player.instance.cheat && !isSetDestination && !Player.instance.GetComponent<NavMeshObstacle>().enabled )
        {
            Player.instance.GetComponent<NavMeshObstacle>().enabled = true; 
        }
    }

    void LateUpdate()
    {
    }

    /// <summary>
    /// Arms the car for a new chase and can be called again after time-up, clearing any pending
    /// time-up state and both speed latches.
    /// </summary>
    public void EnableCopCar()
    {
        this.GetComponent<BoxCollider>().enabled = true;
        this.GetComponent<NavMeshAgent>().enabled = true;

        if(isCopCarTimeUp) {isCopCarTimeUp = false;}

        isApexSpeed = false;
        isIntermediateSpeed = false;
        visibleTimeOfCopCar = 20;
        isFollowExecuting = false;
        isSetDestination = true;
        Sound.enabled = true;
        Sound.Play();
    }

    /// <summary>
    /// Awards local achievement 0 once, if it is active, the player was not caught by the cop car
    /// during this chase, and its PlayerPrefs key is still 0. The caught flag is then reset for the
    /// next chase.
    /// </summary>
    void DisableCopCar()
    {
        if(LocalAchievements.instance.activeLocalAchievements[0] && !GM.instance.isPlayerDeadByCopCar && PlayerPrefs.GetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[0])==0)
        {
            PlayerPrefs.SetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[0],1);
            LocalAchievements.instance.LocalAchievementUnlocked(0);
        }
        GM.instance.isPlayerDeadByCopCar = false;
        Debug.Log("TimeIsUp");
        isSetDestination = false;
        isCopCarTimeUp = true;
        agent.speed = 1;

    }

    public void MoveToLocation()
    {
    }


    private void OnTriggerEnter(Collider obj)
    {
    }


    /// <summary>
    /// The red and blue lights swap every 0.25 s, with each method scheduling the other; Start
    /// begins the cycle 0.1 s in.
    /// </summary>
    void EnableRedLight()
    {
        red_Light.SetActive(true);
        blue_Light.SetActive(false);
        Invoke("EnableBlueLight", 0.25f);
    }

    void EnableBlueLight()
    {
        red_Light.SetActive(false);
        blue_Light.SetActive(true);
        Invoke("EnableRedLight", 0.25f);
    }

    public void StopSirenSound()
    {
        Sound.enabled = false;
    }
}
