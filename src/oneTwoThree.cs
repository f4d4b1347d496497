/*
 * Runs a 1-2-3 countdown on a text element, shows "GO!", then clears it half a second later and
 * disables its own object, holding GM.countDown true until then. Start enables spawners by game
 * mode; the first time-mode run instead shows a point-system window and pauses counting until
 * DisablePointSystemWindow stores a preference key, so later runs skip it.
 */
using UnityEngine;
using System.Collections;

public class oneTwoThree : MonoBehaviour {

    public static bool isGo = false;
    public GUIText guiT;
    public int time;
    float countTime;
    private bool isDisplayingPointSystem;

    void Start()
    {
        if (GM.instance.gameMode == GM.GameMode.EndlessMode)
        {
            Debug.Log("M.GameMode.EndlessMode");
            GM.instance.coinSpwaner.SetActive(true);
            GM.instance.trafficSpwaner.SetActive(true);
        }
        else if (!PlayerPrefs.HasKey("DisplayingPointSystem") && GM.instance.gameMode == GM.GameMode.TimeMode)
        {
            // Keeps Update from counting while the window is open.
            isDisplayingPointSystem = true;
            Player.instance.GetComponent<AudioSource>().volume = 0f;
            GM.instance.timerModePointSystemWindow.SetActive(true);
        }
        else if (PlayerPrefs.HasKey("DisplayingPointSystem") && GM.instance.gameMode == GM.GameMode.TimeMode)
        {
            Debug.Log("M.GameMode.TimeMode");
            GM.instance.trafficSpwaner.SetActive(true);
        }
    }

    void OnEnable () {
    	GM.countDown = true;
    	isGo = false;
    	guiT.text = "1";
    	time = 0;
    	// Counting starts at 1, matching the "1" already shown.
    	countTime = 1;
    }

    void Update () {
    	if (!isGo && !isDisplayingPointSystem)
        {
        	countTime += Time.deltaTime;
        	time = Mathf.RoundToInt(countTime);
        	guiT.text = time.ToString ();
        	// With rounding, this first holds once countTime reaches 3.5, about 2.5 seconds after
        	// enabling.
        	if(time > 3)
            {
        		guiT.text = "GO!";
        		StartCoroutine("dis");
        		// Stops Update from starting the coroutine again on later frames.
        		isGo = true;
        	}
       }
    }

    	IEnumerator dis()
    {
        yield return new WaitForSeconds(0.5f);     
        guiT.text = string.Empty;
        GM.countDown = false;    	
        gameObject.SetActive(false);
    }
    
    public void DisablePointSystemWindow()
    {
        Debug.Log("DisablePointSystemWindow");
        PlayerPrefs.SetInt("DisplayingPointSystem", 1);
        Player.instance.GetComponent<AudioSource>().volume = 0.25f;
        GM.instance.timerModePointSystemWindow.SetActive(false);
        isDisplayingPointSystem = false;
        GM.instance.trafficSpwaner.SetActive(true);
    }
}
