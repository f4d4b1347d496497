/*
 * Runs the countdown clock for the lap-based timed mode. Start reads the chosen sub-mode from
 * PlayerPrefs, which sets the lap count, score key and leaderboard id. Update drains defaultTime
 * each frame while play is live, writes it into the seconds and milliseconds texts, and starts the
 * blink and tick warnings. Other scripts add time through GiveBonusTime, ComboAnimation,
 * AddNextLapTime and AddContinueTime, or pause the clock through IsTimerFreezed. Time running out
 * before the laps end leads to the game-over coroutine; crossing the finish plane runs
 * GameFinished, which saves lap times, top scores, coins and the totalPointsAcquired built up over
 * the run.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class TimeModeManager : MonoBehaviour {


	public enum SubMode{
		Beginnner,
		Novice,
		Intermediate,
		Expert
	}

	/// <summary>
	/// Remaining seconds. The Inspector gives the starting value, Update counts it down and clamps
	/// it at 0, and the bonus methods add to it.
	/// </summary>
	public float defaultTime;
	public Text timerText;

	[Header("time to be added once a lap is completed")]
	public float AdditionalTimeAfterLap;
	[Header("time to be added when close call occurs")]
	public float bonusTime;
	[Header("time to be added when continue button clicked")]
	public float continueTime;

	public int carsChangeReductionAmount ;
	public int carsLaneChangeBaseValue ;
	public int carsLanelineChangeBaseValue ;

	public Animator AddtionalTimeAnimator;

	/// <summary>
	/// One entry per lap. Start shows the grandparent rows of the first numberOfLaps entries and
	/// GameFinished fills them from FinishTimes, so the array needs at least as many entries as
	/// there are laps.
	/// </summary>
	public Text[] lapsTimeText;

	public GameObject LapFinishedWindow;

	public GameObject flagOfMiniMap;
	public GameObject flagOfMiniMap_UnDone;
	public GameObject miniMap;

	public AudioClip tickSound;
	public AudioClip timeUP;

	public AudioSource playerAudioSource;

	public Text totalCoins;
	public GameObject additinalCoins;
	public GameObject additinalCoins_TimeSaved;

	public GameObject comboGameObject_Value;
	public GameObject comboGameObject_Animation;

	public CopCar refForCopCar;
	/// <summary>
	/// Set in Start from the SelectedSubMode value 1 to 4.
	/// </summary>
	public SubMode accessForsubMode;

	/// <summary>
	/// Holds the SelectedSubMode value and is used as the lap count. A value outside 1 to 4 leaves
	/// the sub-mode, the score key and boardID unset.
	/// </summary>
	int numberOfLaps;
	bool isTimeUp;
	TimeSpan t;
    public Text seconds;
	public Text milliSeconds;

	/// <summary>
	/// Scratch values reused by Update when it formats the fractional part of the clock.
	/// </summary>
	float milliseconds_Time;
	string milliseconds_String;
	string[] splitData;

    /// <summary>
    /// These flags make the blink and the tick sound start only once per low-time phase.
    /// AddContinueTime and AddNextLapTime clear them so the warnings can fire again.
    /// </summary>
    bool isBlinkAnimationPlaying;
	bool isNearTimeSoundPlaying ;

	int actualCoins;
	int addedCoins;

	/// <summary>
	/// While set, reaching zero ends the run without opening the continue window.
	/// PlayerRejuvenatedEnableContinue opens it later.
	/// </summary>
	bool isPlayerRejuvenating;

	// Use this for initialization
	void Start () {
		// Seeds all four top-score keys on first launch, checking only the beginner key.
		if (!PlayerPrefs.HasKey ("BeginnerModeTopScore")) {
			PlayerPrefs.SetInt ("BeginnerModeTopScore", 0);
			PlayerPrefs.SetInt ("NoviceModeTopScore", 0);
			PlayerPrefs.SetInt ("IntermediateModeTopScore", 0);
			PlayerPrefs.SetInt ("ExpertModeTopScore", 0);
		}
		actualCoins = PlayerPrefs.GetInt("gems");
		totalCoins.text = actualCoins.ToString ("#,##0");

		playerAudioSource = GetComponent<AudioSource> ();
		numberOfLaps = PlayerPrefs.GetInt ("SelectedSubMode");

		switch (numberOfLaps) {
		case 1: accessForsubMode = SubMode.Beginnner; presentSubMode = "Beginnner_Score"; boardID = GameLeaderboard.instance.beginnerBoard_Android; break;
		case 2: accessForsubMode = SubMode.Novice; presentSubMode = "Novice_Score"; boardID = GameLeaderboard.instance.NoviceBoard_Android; break;
		case 3: accessForsubMode = SubMode.Intermediate; presentSubMode = "Intermediate_Score"; boardID = GameLeaderboard.instance.IntermediateBoard_Android; break;
		case 4: accessForsubMode = SubMode.Expert; presentSubMode = "Expert_Score"; boardID = GameLeaderboard.instance.ExpertBoard_Android; break;
		}

		Debug.Log ("numberOfLaps " + numberOfLaps);
		seconds.text = defaultTime.ToString ();
		milliSeconds.text = ".00";

		// Reveals one lap-time row per lap.
		for (int i = 0; i < numberOfLaps; i++) {
			lapsTimeText [i].transform.parent.parent.gameObject.SetActive (true);
		}
		// The nitro base value is set only for one or two laps; for other lap counts
		// PowerUpSpwaner keeps its own value.
		if (numberOfLaps == 1) {
			PowerUpSpwaner.instance.baseValueForNitro = 400;
		} else if (numberOfLaps == 2) {
			PowerUpSpwaner.instance.baseValueForNitro = 500;
		}
		GM.instance.player.GetComponent<levelGeneratorTimerMode> ().enabled = true;
		miniMap.SetActive (true);
	}

	// Update is called once per frame
	void Update () {
		// The clock runs only after the countdown says go, and only while the achievements panel
		// is closed, the game is not paused, time is not already up, the lap is not finished and
		// the timer is not frozen.
		if (oneTwoThree.isGo
			&& !LocalAchievements.instance.localAchievementsTasks.transform.parent.gameObject.activeSelf
			&& !GM.pause && !isTimeUp && !GM.isLapFinished && !isTimerFreezed) {

			defaultTime -= Time.deltaTime;
			t = TimeSpan.FromSeconds (defaultTime);
			// At zero the clock is clamped, the warnings stop and the time-up sound plays. The run
			// ends only if the laps are not yet finished.
			if (defaultTime <= 0) {
				defaultTime = 0;
				StopBlinkAnimation ();
				CancelInvoke ("PlayTickSound");
				playerAudioSource.PlayOneShot (timeUP);
				seconds.text = 0.ToString ();
				milliSeconds.text = string.Empty;
				if (!Player.instance.GetComponent<levelGeneratorTimerMode> ().IsLapsFinished) {
					isTimeUp = true;
					GM.dead = true;
					GM.instance.player.GetComponent<AudioSource> ().clip = null;
					if (!isPlayerRejuvenating) {
						ShowContinueWindowAfterTimeUp ();
					}
				}
			}else if (t.Minutes == 0) {
				// Under one minute. Blinking starts at 10 s, for example 10.4 s left gives
				// t.Seconds 10. Below ten the seconds are zero-padded, so 7 shows as "07".
				if (t.Seconds > 9) {
					if ((t.Seconds <= 10) && !isBlinkAnimationPlaying ) {
						isBlinkAnimationPlaying = true;
						Debug.Log ("isBlinkAnimationPlaying t.Seconds > 9");
						PlayBlinkAnimation ();
					}
					seconds.text = t.Seconds.ToString ();
				} else {
					if ((t.Seconds <= 10) && !isBlinkAnimationPlaying ) {
						Debug.Log ("isBlinkAnimationPlaying t.Seconds <=10");
						isBlinkAnimationPlaying = true;
						PlayBlinkAnimation ();
					}
					seconds.text = "0" + t.Seconds.ToString ();
					// At 5 s PlayTickSound starts, and it keeps rescheduling itself every second.
					if (t.Seconds == 5 && !isNearTimeSoundPlaying) {
						isNearTimeSoundPlaying = true;
						PlayTickSound ();
					}
				}
				// Example: 437 ms becomes 0.437, rounds to 0.44, and shows as ".44". If rounding
				// gives 0 or 1, the string has no '.', and the previous text stays.
				milliseconds_Time = t.Milliseconds / 1000f;
				milliseconds_String = Math.Round(milliseconds_Time, 2).ToString();
				splitData = milliseconds_String.Split ('.');
				if (splitData.Length > 1) {
					milliSeconds.text =  "." + splitData [1];
				}
				splitData = null;

            }else if(t.Minutes == 1) {
				// Between one and two minutes the whole count is shown in seconds, so 1:15 shows
				// as "75". At two minutes or more neither text is updated.
				seconds.text = (60+t.Seconds).ToString ();
				milliseconds_Time = t.Milliseconds / 1000f;
				milliseconds_String = Math.Round(milliseconds_Time, 2).ToString();
				splitData = milliseconds_String.Split ('.');
				if (splitData.Length > 1) {
					milliSeconds.text =  "." + splitData [1];
				}
				splitData = null;
			}

		} 
	}

	/// <summary>
	/// Freezes the player, stops the spawner and starts the game-over coroutine on GM by name.
	/// </summary>
	void ShowContinueWindowAfterTimeUp(){
		GM.instance.player.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
		spawner.instance.StopCoroutine();
		GM.instance.StartCoroutine("gameOv");

	}
		
	/// <summary>
	/// Called on a close call in time mode. It adds the same time to the clock and to the level
	/// generator's TimeAlloted, and gives 10 points.
	/// </summary>
	public void GiveBonusTime(){
		defaultTime += bonusTime;
		Player.instance.GetComponent<levelGeneratorTimerMode>().TimeAlloted+=bonusTime;
		totalPointsAcquired+=10;

	}

	public void AddContinueTime () {
		// Shows "10" whatever continueTime is, until Update writes the real value on a later
		// frame.
		seconds.text = "10";
		milliSeconds.text = ".00";
		defaultTime += continueTime;
		GM.dead = false;
		isTimeUp = false;
		isBlinkAnimationPlaying= false;
		isNearTimeSoundPlaying = false;
	}

	/// <summary>
	/// Adds the lap bonus, clears any warnings still running, and returns the new remaining time.
	/// </summary>
	public float AddNextLapTime(){
        Debug.Log("AddNextLapTime");
		AddtionalTimeAnimator.GetComponent<Text> ().text = "+" + AdditionalTimeAfterLap.ToString () + " s";
		AddtionalTimeAnimator.Play ("AdditionalTime");
		defaultTime += AdditionalTimeAfterLap;
		Debug.Log ("defaultTime " + defaultTime);
		isBlinkAnimationPlaying= false;
		isNearTimeSoundPlaying = false;
		StopBlinkAnimation ();
		CancelInvoke ("PlayTickSound");
		return defaultTime;
	}

	public bool IsTimeUp{
		get{ return isTimeUp; }
	}

	public void GameFinished(){
		PlayerPrefs.SetString ("isTimerModeGameFinished", "True");
		refForCopCar.StopSirenSound ();
		Player.instance.cheat = false;
		Player.instance.CancelInvoke ();
		Player.instance.GetComponent<levelGeneratorTimerMode> ().LapChange ();
		GM.instance.player.GetComponent<AudioSource> ().clip = null;
		GM.instance.player.GetComponent<AudioSource> ().volume = 0;
		GM.instance.player.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
		float[] times = GM.instance.player.GetComponent<levelGeneratorTimerMode> ().FinishTimes;
		CancelInvoke ("PlayTickSound");
		for (int i = 0; i < times.Length; i++) {
			// A whole-number time gets ".00", so 32 shows as "32.00". Otherwise one decimal is
			// padded, so 32.5 shows as "32.50". Times under 1 give 0 % 0, which is NaN, so they
			// take the else branch.
			if (times [i] % (int)times [i] == 0) {
				lapsTimeText [i].text =  times [i].ToString() + ".00";
			}else{
				string data = times[i].ToString();
				int decimals = data.Substring(data.IndexOf(".") + 1).Length;
				if (decimals > 1) {
					lapsTimeText [i].text = times [i].ToString();	
				}else{
					lapsTimeText [i].text = times [i].ToString() + "0";
				}

			}
			Debug.Log ("times "+i);
		}
		GM.dead = true;
		// Each lap count keeps its own top score, and it is overwritten only when the new score is
		// strictly higher.
		if (GM.instance.gameMode == GM.GameMode.TimeMode) {
				PlayerPrefs.SetInt ("score", GM.instance.score);

				if (numberOfLaps == 1) {
					if (GM.instance.score > PlayerPrefs.GetInt ("BeginnerModeTopScore")) {
						PlayerPrefs.SetInt ("BeginnerModeTopScore", GM.instance.score);
					}
				} else if (numberOfLaps == 2) {
					if (GM.instance.score > PlayerPrefs.GetInt ("NoviceModeTopScore")) {
						PlayerPrefs.SetInt ("NoviceModeTopScore", GM.instance.score);
					}
				} else if (numberOfLaps == 3) {
					if (GM.instance.score > PlayerPrefs.GetInt ("IntermediateModeTopScore")) {
						PlayerPrefs.SetInt ("IntermediateModeTopScore", GM.instance.score);
					}
				} else if (numberOfLaps == 4) {
					if (GM.instance.score > PlayerPrefs.GetInt ("ExpertModeTopScore")) {
						PlayerPrefs.SetInt ("ExpertModeTopScore", GM.instance.score);
					}
				}
		}
		Player.instance.rockets.SetActive (false);
		// Swaps the engine sound for a looping idle sound, dropping the volume from 0.5 to 0.25.
		if (Player.instance.GetComponent<AudioSource> ().volume == 0.5f) {
			Player.instance.GetComponent<AudioSource> ().volume = 0.25f;
		}
		Player.instance.GetComponent<AudioSource> ().clip = Player.instance.bikeIdleSound;
		Player.instance.GetComponent<AudioSource> ().loop = true;
		if (!Player.instance.GetComponent<AudioSource>().isPlaying) {
			Player.instance.GetComponent<AudioSource> ().Play ();
		}
		actualCoins = PlayerPrefs.GetInt("gems");
		totalCoins.text = actualCoins.ToString ("#,##0");
		LapFinishedWindow.SetActive (true);

		// The time saved is read back from the displayed text, so "07" and ".44" give 7.44.
		float timeSaved = float.Parse (seconds.text + milliSeconds.text);
		Debug.Log ("timeSaved " + timeSaved);

		// Example: 7.44 rounds to 7.4, which gives 74 bonus coins and 274 coins in total. The same
		// 74 is also added to totalPointsAcquired below.
		addedCoins =(int)(200 + (Math.Round (timeSaved, 1, MidpointRounding.AwayFromZero)*10));
		Debug.Log("Coins To be Added "+(200 + (Math.Round (timeSaved, 1, MidpointRounding.AwayFromZero)*10)));

		additinalCoins_TimeSaved.GetComponent<Text> ().text = "Time Saved +" + (addedCoins - 200).ToString () + " Coins";
		additinalCoins.SetActive (true);
		PlayerPrefs.SetInt ("gems", PlayerPrefs.GetInt ("gems") + addedCoins);

			Debug.Log("Points To be Added " + ((int)(Math.Round (timeSaved, 1, MidpointRounding.AwayFromZero)*10)));
			totalPointsAcquired += ((int)(Math.Round (timeSaved, 1, MidpointRounding.AwayFromZero)*10));

		// The run's points are stored under the sub-mode key and sent to the leaderboard chosen in
		// Start.
		PlayerPrefs.SetInt (presentSubMode, totalPointsAcquired);
		GameLeaderboard.instance.AddTimerModeScore (totalPointsAcquired,boardID);

		Debug.Log("totalPointsAcquired " + totalPointsAcquired);
	
		if (numberOfLaps == 1) {
			PlayerPrefs.SetInt ("isBeginnerModeFinished", 1);
		} else if (numberOfLaps == 2) {
			PlayerPrefs.SetInt ("isNoviceModeFinished", 1);
		} else if (numberOfLaps == 3) {
			PlayerPrefs.SetInt ("isIntermediateModeFinished", 1);
		} else if (numberOfLaps == 4) {
			PlayerPrefs.SetInt ("isExperteModeFinished", 1);
		}
 
		// The time-saved label appears after 2 s, and the coin count-up starts after 4 s.
		Invoke ("TimeSavedAnimation",2);
		Invoke ("ProvideWinningCoins", 4);
	}

	void TimeSavedAnimation(){
		additinalCoins_TimeSaved.SetActive (true);
	}

	string presentSubMode ;
	string boardID;
	int totalPointsAcquired ;
	/// <summary>
	/// Acts only in time mode and only for the object named "Finish_Plane". It unlocks local
	/// achievement 10 once, then sets isLapFinished, which stops the clock in Update, before
	/// running GameFinished.
	/// </summary>
	public void PlayerCrossedFinishPlane(string name){
		if (GM.instance.gameMode == GM.GameMode.TimeMode) {
			if(name == "Finish_Plane"){
				if (LocalAchievements.instance.activeLocalAchievements [10]) {
					if (PlayerPrefs.GetInt (LocalAchievements.instance.completedStatusOfLocalAchievements [10]) == 0) {
						PlayerPrefs.SetInt (LocalAchievements.instance.completedStatusOfLocalAchievements [10], 1);
						LocalAchievements.instance.LocalAchievementUnlocked (10);
						GM.instance.IsAnyOneOfTheAchivementsUnlocked = true;
					}
				}

				GM.isLapFinished = true;
				GameFinished ();
			}
		}
	}

	/// <summary>
	/// If an achievement was unlocked, control passes to LocalAchievements; otherwise the scene
	/// fades out after 3 s.
	/// </summary>
	public void LoadNextLevelAfterTimeModeFinished(){
		if (GM.instance.IsAnyOneOfTheAchivementsUnlocked) {
			LocalAchievements.instance.CheckDates ();
		} else {
			Invoke ("ShowFading", 3);
		}
	}

	public void ShowFading(){
			StartCoroutine ("LoadNextLevel");
	}

	IEnumerator LoadNextLevel(){
		// Waits for the fade time that BeginFade returns before loading "playerSelect".
		float fadeTime = LocalizationManager.instance.GetComponent<Fading> ().BeginFade (1);
		yield return new WaitForSeconds (fadeTime);
		Application.LoadLevel ("playerSelect");
	}

	public int NumberOfLaps{
		get{ return numberOfLaps; }
	}

	/// <summary>
	/// Each flag is named after its lap number so that EnableCompletedFlag can find it.
	/// </summary>
	public void CreateFlagsForMiniMap(){
		GameObject newFlags = null;
		GameObject newFlagsTypes = null;
		float defaultYValue = Player.instance.GetComponent<levelGeneratorTimerMode> ().Default_yValue;
		if (numberOfLaps != 1) {
			// Example: a Default_yValue of -100 with 4 laps gives a spacing of 50. Laps 4 to 1
			// then land at y 100, 50, 0 and -50. When the value is negative, the top flag sits at
			// its absolute value, the same as the single-lap case.
			float flagSpacing = (Mathf.Abs (defaultYValue) * 2) / numberOfLaps;
			for (int i = numberOfLaps; i > 0; i--) {
				newFlags = Instantiate (flagOfMiniMap, flagOfMiniMap.transform.parent, false);
				newFlags.transform.localPosition = new Vector3 (-12.6f,defaultYValue + i * flagSpacing,0);
				newFlags.SetActive (true);
				newFlags.name = i.ToString ();

				newFlagsTypes = Instantiate (flagOfMiniMap_UnDone,newFlags.transform,false);
				newFlagsTypes.transform.localPosition = Vector3.zero;
				newFlagsTypes.SetActive (true);
			}
		} else {
			newFlags = Instantiate (flagOfMiniMap, flagOfMiniMap.transform.parent, false);
			newFlags.transform.localPosition = new Vector3 (-12.6f,Mathf.Abs(defaultYValue),0);
			newFlags.SetActive (true);
			newFlags.name = numberOfLaps.ToString ();

			newFlagsTypes = Instantiate (flagOfMiniMap_UnDone,newFlags.transform,false);
			newFlagsTypes.transform.localPosition = Vector3.zero;
			newFlagsTypes.SetActive (true);
		}
	}

	public void EnableCompletedFlag(int count){
		// The lookup searches miniMap's children, so flags must be created under miniMap for this
		// to find them. Hiding child 0's image removes the not-done marker.
		Transform flag = miniMap.transform.FindChild (count.ToString ());
		flag.GetChild (0).GetComponent<Image> ().enabled = false;
	}

	void PlayBlinkAnimation(){
		seconds.GetComponent<Text> ().color = Color.red;
		milliSeconds.GetComponent<Text> ().color = Color.red;

		seconds.GetComponent<Animator> ().enabled = true;
		milliSeconds.GetComponent<Animator> ().enabled = true;

		seconds.GetComponent<Animator> ().Play ("Blink");
		milliSeconds.GetComponent<Animator> ().Play ("Blink");
	}

	/// <summary>
	/// Does not clear isBlinkAnimationPlaying; the callers reset it where needed.
	/// </summary>
	void StopBlinkAnimation(){
		seconds.GetComponent<Text> ().color = Color.white;
		milliSeconds.GetComponent<Text> ().color = Color.white;

		seconds.GetComponent<Animator> ().enabled = false;
		milliSeconds.GetComponent<Animator> ().enabled = false;
	}

	void PlayTickSound(){
		playerAudioSource.PlayOneShot (tickSound);
		// Repeats every second until CancelInvoke("PlayTickSound") is called.
		Invoke ("PlayTickSound", 1);
	}
	void ProvideWinningCoins(){
		int currentValue = actualCoins + addedCoins;
		// Counts the displayed total from the old coin value to the new one over 1 s, ignoring the
		// time scale. UpdateScore receives each step.
		iTween.ValueTo (gameObject, iTween.Hash ("from", actualCoins,
			"to", currentValue,
			"time", 1f,
			"ignoretimescale", true,
			"oncomplete", "OnCompleteAnimation",
			"onupdatetarget", gameObject,
			"OnCompleteTarget", gameObject,
			"onupdate", "UpdateScore",
			"easetype", iTween.EaseType.linear));
	}

	public bool IsPlayerRejuventaing{
		set{ isPlayerRejuvenating = value; }
	}

	public void PlayerRejuvenatedEnableContinue(){
		ShowContinueWindowAfterTimeUp ();
	}

	/// <summary>
	/// Example: a combo of 3 adds 30 points and 0.3 s to both the clock and TimeAlloted, and shows
	/// "+0.3 s". The texts go to children 0, 1 and 3, and the panel hides after 1 s.
	/// </summary>
	public void ComboAnimation(int value){
		Debug.Log ("Previous Combo " + defaultTime);
		totalPointsAcquired += value * 10;
		defaultTime += 0.1f*value;
		Player.instance.GetComponent<levelGeneratorTimerMode> ().TimeAlloted += 0.1f * value;
		Debug.Log ("After Combo " + defaultTime);
		comboGameObject_Value.transform.GetChild (0).GetComponent<Text> ().text = "Near Miss";
		comboGameObject_Value.transform.GetChild (1).GetComponent<Text> ().text =value.ToString()+"X";
		comboGameObject_Value.transform.GetChild (3).GetComponent<Text> ().text ="COMBOS";
		comboGameObject_Value.SetActive (true);

		comboGameObject_Animation.GetComponent<Text> ().text = "+"+(0.1f*value).ToString()+" s";
		comboGameObject_Animation.GetComponent<Animator> ().Play ("ComboTime");
		Invoke ("RemoveComboText", 1);
	}
	void RemoveComboText(){
		comboGameObject_Value.SetActive (false);
	}

	void UpdateScore(int value){
		totalCoins.text = value.ToString ("#,##0");
	}

	void OnCompleteAnimation(){
		Debug.Log ("CoinAddingAnimationCompleted");
	}

	public bool IsTimerFreezed{
		set{ isTimerFreezed = value;}
	}
	private bool isTimerFreezed;
}
