/*
 * The rider's bike on the "player" object: its speed, the star shield (cheat), the nitro rockets
 * and meter limit, the countdown it starts, and the continue and restart paths that GM, NewAdmob
 * and the time mode call.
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
    public float NitroPermissibleLimit = 1f;

    void Awake()
    {
        instance = this;
    }

    public void ShieldAnimaionForPlayer()
    {
    }

    public void VideoWatchedSuccessfullyOrCoinsDispensed()
    {
    }

    IEnumerator LoadSameLevel()
    {
        yield return null;
    }
}
