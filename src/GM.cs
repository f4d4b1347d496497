/*
 * Runs one gameplay session. Awake reads the chosen mode from PlayerPrefs and switches on the
 * matching UI and managers, Start resets the shared static flags and starts a stopwatch, and
 * LateUpdate turns the player's forward position into the score each frame. A crash enters through
 * Accident, which saves scores, stops spawning and then either shows the continue window once or
 * fades out to the game-over scene through gameOv, ShowFading, Fading and LoadGameOveScene. The
 * pause, resume, restart and menu buttons, the Escape key and focus changes all stop or restart
 * the same stopwatch, whose elapsed minutes feed the time-spent achievement and analytics events.
 * At each exit point, coins move from the in-run gems field into the persistent "gems" PlayerPrefs
 * total.
 */
using UnityEngine;
using System.Collections;
using System.Diagnostics;
using GooglePlayGames;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Scene-wide manager reached through the static instance set in Awake. Other components read its
/// static dead, pause and mute flags, so those flags must be reset at the start of each run.
/// </summary>
public class GM : MonoBehaviour
{

	public GameObject PauseUI;
	public GameObject fader;
	public AudioClip gemsSound;
	public AudioClip powerupsSound;
	public AudioClip closeCallSound;

	/// <summary>
	/// Starts at 1 so the fader begins fully opaque, and Update fades it toward 0 once the run
	/// starts.
	/// </summary>
	float fadeColorA = 1;
	Color faderColor = Color.black;

	/// <summary>
	/// Built in Start from the screen size and assigned as the fader GUITexture's pixel inset.
	/// </summary>
	Rect faderScreen;

	/// <summary>
	/// Static fields keep their values when a scene is reloaded, which is why Awake and Start set
	/// dead and pause back to false.
	/// </summary>
	public static bool dead;
	public static bool mute;
	public static bool pause = false;

	public static bool window;
	public static bool countDown;

	public GameObject player;
	public GameObject fireworks;
	/// <summary>
	/// Pitch for the pickup sounds, shared by sendGem and the three other sound methods. Each sound
	/// adds 0.1, and it drops back to 1 once pichDelay reaches 5.
	/// </summary>
	float pich = 1;

	//Int
	[HideInInspector]
	public int score;
	[HideInInspector]
	public int gems;
	/// <summary>
	/// Counts the sounds played since the last pitch reset. It is also used in the temporary sound
	/// object's name.
	/// </summary>
	int pichDelay;

	//Components
	public GameObject continueWindow;
	public GameObject finishWindow;
	public GameObject pauseButton;

	//GUI
	public CountingGUI gemsGUI;
	public CountingGUI scoreGUI;

	//Continue
	public int coinsForContinue;

	public Transform CoinCollectorUI;
	/// <summary>
	/// Compared with continueLimit in gameOv. With the limit at 1, the first call shows the
	/// continue window and raises this to 1, and any later call takes the game-over branch.
	/// </summary>
	int continueShowedCount;
	int continueLimit = 1;
	AudioSource playerAudioSource;

	/// <summary>
	/// Measures active play time in minutes for achievements and analytics. It is stopped while
	/// paused, while the app is out of focus and while the local achievements window is open.
	/// </summary>
	System.Diagnostics.Stopwatch instanceOfStopWatch;
	//Holds the state of each mode
	public GameMode gameMode;
	public GameObject coinUI;
	public GameObject timeUI;
	public GameObject closeCallText;
	public UnityEngine.UI.Text distanceTravelled;
	public RoadCurves refForRoadCurves;
	public GameObject coinSpwaner;
	public GameObject trafficSpwaner;
	public GameObject timerModePointSystemWindow;

	public speedo_Digital refForSpeedo_Digital;

	public int totalCloseCalls;
	public int totalCarsCrossedInSingleRun;
	public int totalCarsCrossedInSingleRun_localAchievemnt;
	public int totalCarsCrossedOver140KmphInSingleRun;

	public static GM instance;
	/// <summary>
	/// Set whenever a local achievement unlocks during the run. gameOv checks it to show the
	/// achievements window instead of fading out, and LoadGameOveScene clears it.
	/// </summary>
	private bool isAnyOneOfTheAchivementsUnlocked;

	[HideInInspector]
	public int countForCoinCollectionAchievement;
	/// <summary>
	/// Makes Accident evaluate the speed-crash achievements only once per run. Start resets it to
	/// false.
	/// </summary>
	public bool isCrashAchievementCalled;
	public int collectAny2PowerUps;
	public int useAny2PowerUps;
	public bool isPlayerDeadByCopCar;

	public bool isContinueTimeUp;

	/// <summary>
	/// Awake runs before Start, so the gameMode chosen here is already in place when Start decides
	/// whether to enable levelGenerator. A "GameMode" value other than the two handled strings
	/// leaves gameMode and the mode UI as they were set in the scene.
	/// </summary>
	void Awake ()
	{
		instance = this;
		dead = false;
		if (PlayerPrefs.GetString ("GameMode") == "EndlessMode") {

			GM.instance.gameMode = GM.GameMode.EndlessMode;
			// A sub-mode of 4 turns cop cars on and 1 turns them off. Any other value leaves
			// copCarStatus unchanged.
			if (PlayerPrefs.GetInt ("SelectedSubMode_EndlessMode") == 4) {
				Player.instance.GetComponent<levelGenerator> ().copCarStatus = true;
			} else if (PlayerPrefs.GetInt ("SelectedSubMode_EndlessMode") == 1) {
				Player.instance.GetComponent<levelGenerator> ().copCarStatus = false;
			}

			closeCallText.GetComponent<Text> ().text = "+1N";
			coinUI.SetActive (true);
			if (LocalAchievements.instance.activeLocalAchievements [7]) {
				// A persistent counter that rises on every Endless start while local achievement 7
				// is active. On the fifth start it reaches 5 and unlocks the achievement. The
				// completed-status key is then set to 1, so later starts never unlock it again.
				PlayerPrefs.SetInt ("LocalAchievement_Play5TimesEndless", PlayerPrefs.GetInt ("LocalAchievement_Play5TimesEndless") + 1);
				if (PlayerPrefs.GetInt ("LocalAchievement_Play5TimesEndless") >= 5 && PlayerPrefs.GetInt (LocalAchievements.instance.completedStatusOfLocalAchievements [7]) == 0) {
					PlayerPrefs.SetInt (LocalAchievements.instance.completedStatusOfLocalAchievements [7], 1);
					LocalAchievements.instance.LocalAchievementUnlocked (7);
					GM.instance.IsAnyOneOfTheAchivementsUnlocked = true;
				}
			}
			// The platform achievement moves forward by one step per Endless run, but only while
			// signed in and not yet flagged as done.
			if (AchievementsHolder.instance.isAchievementsAreActive && Social.localUser.authenticated) {
				if (!(AchievementsHolder.instance._PlayEndlessMode10Times)) {
					AchievementsHolder.instance.UnlockIncrementalAchievements (GPGSIds.achievement_play_the_endless_mode_10_times, 1);
				}
			}
		} else if (PlayerPrefs.GetString ("GameMode") == "TimeMode") {
			GM.instance.gameMode = GM.GameMode.TimeMode;
			// The close-call label shows the time bonus from TimeModeManager. For example, a
			// bonusTime of 3 gives "+3 s".
			closeCallText.GetComponent<Text> ().text = "+" + GetComponent<TimeModeManager> ().bonusTime.ToString () + " s";
			GetComponent<TimeModeManager> ().enabled = true;
			timeUI.SetActive (true);

			if (LocalAchievements.instance.activeLocalAchievements [8]) {
				PlayerPrefs.SetInt ("LocalAchievement_Play5TimesTimer", PlayerPrefs.GetInt ("LocalAchievement_Play5TimesTimer") + 1);
				if (PlayerPrefs.GetInt ("LocalAchievement_Play5TimesTimer") >= 5 && PlayerPrefs.GetInt (LocalAchievements.instance.completedStatusOfLocalAchievements [8]) == 0) {
					PlayerPrefs.SetInt (LocalAchievements.instance.completedStatusOfLocalAchievements [8], 1);
					LocalAchievements.instance.LocalAchievementUnlocked (8);
					GM.instance.IsAnyOneOfTheAchivementsUnlocked = true;
				}
			}
			if (AchievementsHolder.instance.isAchievementsAreActive && Social.localUser.authenticated) {
				if (!(AchievementsHolder.instance._PlayTimerMode10Times)) {
					AchievementsHolder.instance.UnlockIncrementalAchievements (GPGSIds.achievement_play_the_timer_mode_10_times, 1);
				}
			}
		}
	}
	/// <summary>
	/// Static like the other run flags, so Start resets it to false for each new run.
	/// </summary>
	public static bool isLapFinished;
	// Use this for initialization
	void Start ()
	{
		// The power-up achievement counters are loaded from PlayerPrefs. A missing key gives 0.
		collectAny2PowerUps = PlayerPrefs.GetInt ("collectAny2PowerUps");
		useAny2PowerUps = PlayerPrefs.GetInt ("useAny2PowerUps");

		playerAudioSource = Player.instance.GetComponent<AudioSource> ();
		// Relies on Awake having already set gameMode. levelGenerator is enabled only for Endless
		// runs.
		if (gameMode == GM.GameMode.EndlessMode) {
			player.GetComponent<levelGenerator> ().enabled = true;
		}
		instanceOfStopWatch = System.Diagnostics.Stopwatch.StartNew ();
		//Set the current screen name as "gamePlay"
		Firebase.Analytics.FirebaseAnalytics.SetCurrentScreen(FirebaseEventDecider.firebaseEventDeciderInstance.gamePlayScreen, null);
		// Time.timeScale is global and survives a scene load, so a run that ended paused or in the
		// achievements window would otherwise start frozen. The mute flag below is true unless
		// "audioLis" is stored as 1, which includes the case where the key is missing.
		Time.timeScale = 1;
		//
		if (PlayerPrefs.GetInt ("audioLis") == 1)
			mute = false;
		else
			mute = true;
		MySingleton.Instance.PlayBGMBasedOnScenes ();
		// The banner is hidden on Android and iOS only when the stored purchase status is not the
		// string "True".
		if (PlayerPrefs.GetString (InAppStatus.playerPrefInstance.inAppPurchaseStatus) != "True") {
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
				NewAdmob.Admob.HideBanner ();
		}
		pause = false;//This is to fix spawner position when player restarted whereas the game is on pause.
		dead = false;
		isCrashAchievementCalled = false;
		isLapFinished = false;

		// The counters are seeded with "#,##0" formatting, so 12345 shows as "12,345" with the
		// current culture's group separator.
		gemsGUI.currentValue = gems.ToString ("#,##0");
		gemsGUI.NewUIText.text = gems.ToString ("#,##0");

		scoreGUI.currentValue = score.ToString ("#,##0");
		scoreGUI.NewUIText.text = score.ToString ("#,##0");

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Replaces the inspector reference with the object tagged "Player". playerAudioSource
		// above was taken from Player.instance instead.
		player = GameObject.FindGameObjectWithTag ("Player");
		// For a 1920x1080 screen this gives a width of 1925, x = -1920/1.995 ≈ -962.4 and y =
		// -540. This places the inset around the GUITexture's anchor.
		faderScreen = new Rect (0, 0, Screen.width + 5, Screen.height);
		faderScreen.x = (-Screen.width) / 1.995f;
		faderScreen.y = (-Screen.height) / 2;

		fader.GetComponent<GUITexture> ().pixelInset = faderScreen;
	}

	/// <summary>
	/// Runs every frame. It handles the five-minute achievement, keeps the stopwatch matched to the
	/// achievements window, handles Escape, and drives the fader alpha.
	/// </summary>
	void Update ()
	{
		
		// Polls the rounded elapsed minutes until TimeSpentByThePlayerInTheGame sets
		// is5MinCompleted. For example, 299,400 ms rounds to 4.99 and does not count, while
		// 300,000 ms gives 5.00. That method sets the flag only in Endless mode, so in other modes
		// the check runs every frame.
		if (LocalAchievements.instance.activeLocalAchievements [11] && !is5MinCompleted) {
			if ((float)System.Math.Round (System.TimeSpan.FromMilliseconds (instanceOfStopWatch.ElapsedMilliseconds).TotalMinutes, 2) >= 5f) {
				TimeSpentByThePlayerInTheGame ((float)System.Math.Round (System.TimeSpan.FromMilliseconds (instanceOfStopWatch.ElapsedMilliseconds).TotalMinutes, 2));
			}
		}
		//To check if the local achievements window is opened
		if (LocalAchievements.instance.localAchievementsTasks.transform.parent.gameObject.activeSelf) {
			// Play time stops counting while the achievements window's parent object is active.
			if (instanceOfStopWatch.IsRunning) {
				instanceOfStopWatch.Stop ();
			}
		} else if (!LocalAchievements.instance.localAchievementsTasks.transform.parent.gameObject.activeSelf && !isStopWatchStartedAfterClosingLocalAchievementsWindow) {
			if (!instanceOfStopWatch.IsRunning) {
				isStopWatchStartedAfterClosingLocalAchievementsWindow = true;
				instanceOfStopWatch.Start ();
			}
		}
		// Reapplied every frame so the player's engine audio follows the pause flag, whichever
		// path changed it.
		if (pause) {
			player.GetComponent<AudioSource> ().mute = true;
		} else {
			player.GetComponent<AudioSource> ().mute = false;
		}
		// If any of the four windows is open, Escape leaves to "playerSelect" after saving coins.
		// Otherwise it toggles pause and keeps timeScale, the stopwatch and the pause menu in
		// step.
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if (continueWindow.activeSelf == true || finishWindow.activeSelf == true || timerModePointSystemWindow.activeSelf == true || LocalAchievements.instance.localAchievementsTasks.transform.parent.gameObject.activeSelf == true) {				
				PlayerPrefs.SetInt ("CurrentGems", gems);
				// Adds the run's coins to the stored total. For example, 40 coins with 100 stored
				// gives 140.
				PlayerPrefs.SetInt ("gems", gems + PlayerPrefs.GetInt ("gems"));
				if (gameMode == GM.GameMode.EndlessMode) {
					CheckTheTotalCoinsCollectedForGame (countForCoinCollectionAchievement);
				}
				Application.LoadLevel ("playerSelect");
			} else {
				pause = pause ? false : true;

				if (pause) {
					if (instanceOfStopWatch.IsRunning) {
						instanceOfStopWatch.Stop ();
					}
					Time.timeScale = 0;
					PauseUI.SetActive (true);
				} else {
					if (!instanceOfStopWatch.IsRunning) {
						instanceOfStopWatch.Start ();
					}
					Time.timeScale = 1;
					PauseUI.SetActive (false);
				}
			}
		}

		// The fader alpha eases toward 1.1 while dead and toward 0 otherwise. Because the target
		// is above 1, the alpha passes full opacity in finite time instead of only approaching it.
		// Time.deltaTime is scaled, so the fade stops while timeScale is 0. At about 60 fps while
		// dead, each frame covers about 1.3% of the remaining gap.
		if (dead) {
			fadeColorA = Mathf.Lerp (faderColor.a, 1.1f, 0.8f * Time.deltaTime);
			faderColor.a = fadeColorA;
			fader.GetComponent<GUITexture> ().color = faderColor;
		} else {
			fadeColorA = Mathf.Lerp (faderColor.a, 0, 0.5f * Time.deltaTime);

			faderColor.a = fadeColorA;
			fader.GetComponent<GUITexture> ().color = faderColor;
		}
	}

	/// <summary>
	/// While focus is lost, the run's coins sit in the stored total, and they are taken back out on
	/// return. Example: 30 coins with 100 stored becomes stored 130, saved 30 and gems 0 on loss,
	/// then gems 30, stored 100 and saved 0 on return. The stopwatch restarts on return only if the
	/// game is not paused.
	/// </summary>
	void OnApplicationFocus (bool status)
	{
		if (status) {
			if (!instanceOfStopWatch.IsRunning && !pause) {
				instanceOfStopWatch.Start ();
			}
			gems += gemsSavedOnFocusLoss;
			PlayerPrefs.SetInt ("gems", PlayerPrefs.GetInt ("gems") - gemsSavedOnFocusLoss);
			gemsSavedOnFocusLoss = 0;
		} else {
			if (instanceOfStopWatch.IsRunning) {
				instanceOfStopWatch.Stop ();
			}
			// In Endless mode, coin progress is reported on focus loss and the count is zeroed, so
			// later reports do not send the same coins again.
			if (gameMode == GM.GameMode.EndlessMode && Social.localUser.authenticated) {
				CheckTheTotalCoinsCollectedForGame (countForCoinCollectionAchievement);
				countForCoinCollectionAchievement = 0;
			}

			PlayerPrefs.SetInt ("gems", gems + PlayerPrefs.GetInt ("gems"));
			gemsSavedOnFocusLoss += gems;
			gems = 0;
		}
	}

	private bool isStopWatchStartedAfterClosingLocalAchievementsWindow;
	private int gemsSavedOnFocusLoss;
	private bool is5MinCompleted;
	private bool isRide5kmsCounted;

	public bool IsAnyOneOfTheAchivementsUnlocked {
		get {
			return isAnyOneOfTheAchivementsUnlocked;
		}
		set {
			isAnyOneOfTheAchivementsUnlocked = value;
		}
	}

	/// <summary>
	/// Called when the player crashes. It records play time, hides power-ups, updates the crash
	/// achievements, sets dead, saves scores and submits the leaderboard score, then hands off to
	/// the mode's end sequence.
	/// </summary>
	public void Accident ()
	{
		// Elapsed time in minutes rounded to two decimals. For example, 90,000 ms gives 1.5.
		float timeFlow = (float)System.Math.Round (System.TimeSpan.FromMilliseconds (instanceOfStopWatch.ElapsedMilliseconds).TotalMinutes, 2);
		TimeSpentByThePlayerInTheGame (timeFlow);

		PowerUpSpwaner.instance.powerupContainer.SetActive (false);

		if (LocalAchievements.instance.activeLocalAchievements [9] && gameMode == GameMode.TimeMode) {
			PlayerPrefs.SetInt ("crash10timeabove100kmph_localachievement", PlayerPrefs.GetInt ("crash10timeabove100kmph_localachievement") + 1);
			if (PlayerPrefs.GetInt ("crash10timeabove100kmph_localachievement") >= 10 && PlayerPrefs.GetInt (LocalAchievements.instance.completedStatusOfLocalAchievements [9]) == 0) {
				PlayerPrefs.SetInt (LocalAchievements.instance.completedStatusOfLocalAchievements [9], 1);
				LocalAchievements.instance.LocalAchievementUnlocked (9);
				GM.instance.IsAnyOneOfTheAchivementsUnlocked = true;
			}
		}
		if (AchievementsHolder.instance.isAchievementsAreActive && Social.localUser.authenticated) {
			// The flag makes these checks run only once per run. Start clears it.
			if (!isCrashAchievementCalled) {
				isCrashAchievementCalled = true;
				//Achievement added- if a player crashes with speed above 130
				if ((Mathf.RoundToInt (refForSpeedo_Digital.speed) > 130) && !AchievementsHolder.instance._CrashOver130kmph && !AchievementsHolder_iOS.instance._CrashOver130kmph) {
					if (!(AchievementsHolder.instance._CrashOver130kmph)) {
						AchievementsHolder.instance.UnlockNormalAchievement (GPGSIds.achievement_crash_with_speed_above_130_kmphr);
					}
				} else if ((Mathf.RoundToInt (refForSpeedo_Digital.speed) > 140) && !AchievementsHolder.instance._CrashOver140kmph && !AchievementsHolder_iOS.instance._CrashOver140kmph) {
					if (!(AchievementsHolder.instance._CrashOver140kmph)) {
						AchievementsHolder.instance.UnlockNormalAchievement (GPGSIds.achievement_crash_with_speed_above_140_kmphr);
					}
				} else if (((Mathf.RoundToInt (refForSpeedo_Digital.speed) > 145) && !AchievementsHolder.instance._CrashOver145kmph && !AchievementsHolder_iOS.instance._CrashOver145kmph) && !AchievementsHolder.instance._CrashOver145kmph) {
					AchievementsHolder.instance.UnlockNormalAchievement (GPGSIds.achievement_crash_with_speed_above_145_kmphr);
				}
			}
		}
		// Once dead is set, LateUpdate stops updating the score, so the score stays at its crash
		// value. Update also begins fading the screen to black.
		dead = true;

		pauseButton.SetActive (false);

		PlayerPrefs.SetInt ("score", score);
		if (gameMode == GM.GameMode.EndlessMode) {
			//Stop the coroutine that creates cars in Endless Mode.
			spawner.instance.StopCoroutine ();

			if (score > PlayerPrefs.GetInt ("hScore")) {
				PlayerPrefs.SetInt ("hScore", score);
			}
		} else if (gameMode == GM.GameMode.TimeMode) {
			SetHighScoresInTimerMode ();
		}
		// Submitted only when some network is reachable. Both modes send the stored "hScore"
		// value.
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			GameLeaderboard.instance.OnAddScoreLeaderBorad (PlayerPrefs.GetInt ("hScore"));

		}
		// Time mode does not use gameOv from here. It stops the road curves and the spawner, then
		// after one second of scaled time ShowFader starts the player's LoadSameLevel.
		if (GM.instance.gameMode == GM.GameMode.TimeMode) {
			refForRoadCurves.enabled = false;
			spawner.instance.StopCoroutine ();
			Invoke ("ShowFader", 1f);
		} else {
			StartCoroutine (gameOv ());
		}
	}


	/// <summary>
	/// Starts the coroutine by name on the Player component, so it runs on the player object rather
	/// than on this manager.
	/// </summary>
	void ShowFader ()
	{
		player.GetComponent<Player> ().StartCoroutine ("LoadSameLevel");
	}

	/// <summary>
	/// The Endless path waits two seconds so the crash fade is visible. The other path saves the
	/// score and timer-mode high score again, then yields with a zero delay.
	/// </summary>
	IEnumerator gameOv ()
	{
		if (GM.instance.gameMode == GM.GameMode.EndlessMode) {
			yield return new WaitForSeconds (2f);
		} else {
			PlayerPrefs.SetInt ("score", score);
			SetHighScoresInTimerMode ();

			yield return new WaitForSeconds (0f);
		}
		// Once the continue window has been used up to the limit, the run ends. If an achievement
		// unlocked this run, the game is frozen and the achievements window opens; otherwise the
		// screen fades out after 0.3 seconds.
		if (continueShowedCount == continueLimit) {
			if (GM.instance.gameMode == GM.GameMode.EndlessMode) {
				CheckTheTotalCoinsCollectedForGame (countForCoinCollectionAchievement);
				if (GM.instance.IsAnyOneOfTheAchivementsUnlocked) {
					Time.timeScale = 0;
					LocalAchievements.instance.CheckDates ();

				} else {
					Invoke ("ShowFading", 0.3f);
				}
			} else if (GM.instance.gameMode == GM.GameMode.TimeMode) {
				if (GM.instance.IsAnyOneOfTheAchivementsUnlocked) {
					// In Time mode the achievements window waits while the continue window is
					// open, unless isContinueTimeUp is set.
					if (GM.instance.continueWindow.activeSelf == false) {
						Time.timeScale = 0;
						LocalAchievements.instance.CheckDates ();
					} else {
						if (this.isContinueTimeUp) {
							Time.timeScale = 0;
							LocalAchievements.instance.CheckDates ();
						}
					}

				} else {
					Invoke ("ShowFading", 0.3f);
				}
			}

		} else {	
			// First crash with a continue still available: plays the popup sound, shows the window
			// and uses up one continue.
			playerAudioSource.PlayOneShot (player.GetComponent<Player> ().continuePopUp);
			continueWindow.SetActive (true);
			continueShowedCount++;
		}



	}

	void ShowFading ()
	{
		StartCoroutine ("Fading");
	}

	/// <summary>
	/// timeScale is set back to 1 first because WaitForSeconds uses scaled time and would never
	/// finish while the game is frozen. BeginFade returns the fade duration, which sets the wait
	/// before the scene change.
	/// </summary>
	public IEnumerator Fading ()
	{
		dead = true;
		Time.timeScale = 1;
		float fadeTime = LocalizationManager.instance.GetComponent<Fading> ().BeginFade (1);

		yield return new WaitForSeconds (fadeTime);

		LoadGameOveScene ();

	}

	/// <summary>
	/// Final save before the game-over scene. It stores time spent and coins, reads the values back
	/// from PlayerPrefs for the analytics event, clears the achievement flag, then loads
	/// "gameOver".
	/// </summary>
	public void LoadGameOveScene ()
	{
		UnityEngine.Debug.Log ("LoadGameOveScene");
		float timeFlow = (float)System.Math.Round (System.TimeSpan.FromMilliseconds (instanceOfStopWatch.ElapsedMilliseconds).TotalMinutes, 2);
		TimeSpentByThePlayerInTheGame (timeFlow);
		PlayerPrefs.SetFloat ("TimeSpent", timeFlow);

		//Update gem on GameOver scene
		PlayerPrefs.SetInt ("CurrentGems", gems);
		// The same add-to-total step as Escape, RestartBtn and MenuBtn.
		PlayerPrefs.SetInt ("gems", gems + PlayerPrefs.GetInt ("gems"));
		//High score used for the Firebase event.
		int scoreLastSavedValue = 0;
		// The high score sent to analytics comes from "hScore" in Endless mode and from the
		// per-lap-count key in Time mode.
		if (GM.instance.gameMode == GM.GameMode.EndlessMode) {
			scoreLastSavedValue = PlayerPrefs.GetInt ("hScore");
		} else if (GM.instance.gameMode == GM.GameMode.TimeMode) {
			scoreLastSavedValue = GetHighestScoresInTimerMode ();
		}

		//Logging to the firebase console
		int currentGems = PlayerPrefs.GetInt ("CurrentGems");
		int gameScore = PlayerPrefs.GetInt ("score");
		int totalCoins = PlayerPrefs.GetInt ("gems");

		Firebase.Analytics.Parameter[] parameters = {
			new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId,FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
			new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId,FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
			new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount,FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
			new Firebase.Analytics.Parameter("Game_Score",gameScore),
			new Firebase.Analytics.Parameter("Current_Game_Coins",currentGems),
			new Firebase.Analytics.Parameter("Total_Coins",totalCoins),
			new Firebase.Analytics.Parameter("High_Score",scoreLastSavedValue),
			new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.noOfTimesPlayedInSession,FirebaseEventDecider.noOfTimesPlayedInSessionValue),
			new Firebase.Analytics.Parameter("GamePlayDurationInMinutes",timeFlow),
		};
		Firebase.Analytics.FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance.gameOver, parameters);
		GM.instance.IsAnyOneOfTheAchivementsUnlocked = false;
		//
		Application.LoadLevel ("gameOver");

	}

	/// <summary>
	/// Gives one coin, or two while the "2X" power-up is active. It updates the persistent
	/// coin-achievement count, then plays a pickup sound with a fireworks effect at pos.
	/// </summary>
	public void sendGem (Vector3 pos)
	{
		if (PowerUpSpwaner.instance.PowerUpCollectedAtPresent != "2X") {
			gems++;
			if (AchievementsHolder.instance.isAchievementsAreActive && Social.localUser.authenticated && !(AchievementsHolder.instance._collect5000coins)) {
				GM.instance.countForCoinCollectionAchievement++;
				PlayerPrefs.SetInt ("collect5000coins", PlayerPrefs.GetInt ("collect5000coins") + 1);
				// Reports once the stored count reaches exactly 5000 and again on every pickup
				// beyond it. For example, 4999 plus 2 gives 5001, which takes the second branch.
				if (PlayerPrefs.GetInt ("collect5000coins") == 5000) {
					AchievementsHolder.instance.UnlockIncrementalAchievementsForCoinCollection_WithReportProgress (GPGSIds.achievement_collect_the_5000_coins);
				} else if (PlayerPrefs.GetInt ("collect5000coins") > 5000) {
					AchievementsHolder.instance.UnlockIncrementalAchievementsForCoinCollection_WithReportProgress (GPGSIds.achievement_collect_the_5000_coins);
				}
			}
		} else {
			gems += 2;
			if (AchievementsHolder.instance.isAchievementsAreActive && Social.localUser.authenticated && !(AchievementsHolder.instance._collect5000coins)) {
				GM.instance.countForCoinCollectionAchievement += 2;
				PlayerPrefs.SetInt ("collect5000coins", PlayerPrefs.GetInt ("collect5000coins") + 2);
				if (PlayerPrefs.GetInt ("collect5000coins") == 5000) {
					AchievementsHolder.instance.UnlockIncrementalAchievementsForCoinCollection_WithReportProgress (GPGSIds.achievement_collect_the_5000_coins);
				} else if (PlayerPrefs.GetInt ("collect5000coins") > 5000) {
					AchievementsHolder.instance.UnlockIncrementalAchievementsForCoinCollection_WithReportProgress (GPGSIds.achievement_collect_the_5000_coins);
				}
			}
		}
		// Each pickup makes its own AudioSource object, so overlapping sounds do not cut each
		// other off. The object is destroyed after one second.
		GameObject tempSound = new GameObject ("GS" + pichDelay.ToString ());
		tempSound.AddComponent<AudioSource> ();
		tempSound.GetComponent<AudioSource> ().clip = gemsSound;
		tempSound.GetComponent<AudioSource> ().loop = false;
		GameObject explosion = Instantiate (fireworks, pos, Quaternion.identity);
		Destroy (explosion, 1f);
		// Trace from pich 1 and pichDelay 0: five calls play at pitches 1.1, 1.2, 1.3, 1.4 and
		// 1.5. The sixth resets both values without setting a pitch, so it plays at the default 1,
		// and the cycle starts again.
		pich += 0.1f;
		if (pichDelay >= 5) {
			pich = 1;
			pichDelay = 0;
		} else {
			tempSound.GetComponent<AudioSource> ().pitch = pich;
			pichDelay += 1;
		}
		// Mute only skips Play. The object and the pitch cycle still advance.
		if (!mute)
			tempSound.GetComponent<AudioSource> ().Play ();
		Destroy (tempSound, 1f);
	}

	/// <summary>
	/// Uses the same pitch cycle as sendGem with the power-up clip, so pickups of any kind share
	/// one rising sequence.
	/// </summary>
	public void PlaySoundForPowerUpCollections ()
	{
		GameObject tempSound = new GameObject ("GS" + pichDelay.ToString ());
		tempSound.AddComponent<AudioSource> ();
		tempSound.GetComponent<AudioSource> ().clip = powerupsSound;
		tempSound.GetComponent<AudioSource> ().loop = false;
		pich += 0.1f;
		if (pichDelay >= 5) {
			pich = 1;
			pichDelay = 0;
		} else {
			tempSound.GetComponent<AudioSource> ().pitch = pich;
			pichDelay += 1;
		}
		if (!mute)
			tempSound.GetComponent<AudioSource> ().Play ();
		Destroy (tempSound, 1f);
	}

	/// <summary>
	/// Tells NitroHandler about the pickup, then plays the power-up clip on the shared pitch cycle.
	/// </summary>
	public void ReceiveNitro (Vector3 pos)
	{
		NitroHandler.instance.NitroCollected ();
		GameObject tempSound = new GameObject ("GS" + pichDelay.ToString ());
		tempSound.AddComponent<AudioSource> ();
		tempSound.GetComponent<AudioSource> ().clip = powerupsSound;
		tempSound.GetComponent<AudioSource> ().loop = false;
		pich += 0.1f;
		if (pichDelay >= 5) {
			pich = 1;
			pichDelay = 0;
		} else {
			tempSound.GetComponent<AudioSource> ().pitch = pich;
			pichDelay += 1;
		}
		if (!mute)
			tempSound.GetComponent<AudioSource> ().Play ();
		Destroy (tempSound, 1f);
	}

	/// <summary>
	/// Plays the close-call clip on the shared pitch cycle.
	/// </summary>
	public void PlayCloseCallSound ()
	{
		GameObject tempSound = new GameObject ("GS" + pichDelay.ToString ());
		tempSound.AddComponent<AudioSource> ();
		tempSound.GetComponent<AudioSource> ().clip = closeCallSound;
		tempSound.GetComponent<AudioSource> ().loop = false;
		pich += 0.1f;
		if (pichDelay >= 5) {
			pich = 1;
			pichDelay = 0;
		} else {
			tempSound.GetComponent<AudioSource> ().pitch = pich;
			pichDelay += 1;
		}
		if (!mute)
			tempSound.GetComponent<AudioSource> ().Play ();
		Destroy (tempSound, 1f);
	}

	/// <summary>
	/// Logs the resume event, restarts play time, unfreezes the game and hides the pause menu.
	/// </summary>
	public void ResumeBtn ()
	{
		//Logging to the firebase console
		Firebase.Analytics.Parameter[] parameters = {
			new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId,FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
			new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId,FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
			new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount,FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
		};
		Firebase.Analytics.FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance.resumeButtonClicked, parameters);
		//So that the stopwatch start running again after pause
		if (!instanceOfStopWatch.IsRunning) {
			instanceOfStopWatch.Start ();
		}
		Time.timeScale = 1;
		playerAudioSource.PlayOneShot (player.GetComponent<Player> ().buttonClicked);
		GM.pause = false;
		if (GM.pause == false)
			PauseUI.SetActive (false);
	}

	/// <summary>
	/// The time spent is measured only when the stopwatch is stopped, as it is while paused. If the
	/// stopwatch is running, restartTime stays 0 and TimeSpent is stored as 0. Scores, coins and
	/// the leaderboard are saved the same way as on a crash before the scene reloads.
	/// </summary>
	public void RestartBtn ()
	{
		if (GM.instance.gameMode == GM.GameMode.EndlessMode) {
			CheckTheTotalCoinsCollectedForGame (countForCoinCollectionAchievement);
		}
		float restartTime = 0;
		if (!instanceOfStopWatch.IsRunning) {
			restartTime = (float)System.Math.Round (System.TimeSpan.FromMilliseconds (instanceOfStopWatch.ElapsedMilliseconds).TotalMinutes, 2);
			TimeSpentByThePlayerInTheGame (restartTime);
		}
		playerAudioSource.PlayOneShot (player.GetComponent<Player> ().buttonClicked);
		PauseUI.SetActive (false);
		//Saving the game data on restart
		PlayerPrefs.SetFloat ("TimeSpent", restartTime);
		PlayerPrefs.SetInt ("CurrentGems", gems);
		PlayerPrefs.SetInt ("gems", gems + PlayerPrefs.GetInt ("gems"));
		PlayerPrefs.SetInt ("score", score);
		if (GM.instance.gameMode == GM.GameMode.EndlessMode) {


			if (score > PlayerPrefs.GetInt ("hScore")) {
				PlayerPrefs.SetInt ("hScore", score);
			}
		} else if (GM.instance.gameMode == GM.GameMode.TimeMode) {
			SetHighScoresInTimerMode ();
		}
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			GameLeaderboard.instance.OnAddScoreLeaderBorad (PlayerPrefs.GetInt ("hScore"));

		}
		//High score used for the Firebase event.
		int scoreLastSavedValue = 0;
		if (GM.instance.gameMode == GM.GameMode.EndlessMode) {
			scoreLastSavedValue = PlayerPrefs.GetInt ("hScore");
		} else if (GM.instance.gameMode == GM.GameMode.TimeMode) {
			scoreLastSavedValue = GetHighestScoresInTimerMode ();
		}

		//Logging the game over information to analytics.
		int currentGems = PlayerPrefs.GetInt ("CurrentGems");
		int gameScore = PlayerPrefs.GetInt ("score");
		int totalCoins = PlayerPrefs.GetInt ("gems");
		Firebase.Analytics.Parameter[] parameters = {
			new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId,FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
			new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId,FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
			new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount,FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
			new Firebase.Analytics.Parameter("Game_Score",score),
			new Firebase.Analytics.Parameter("Current_Game_Coins",currentGems),
			new Firebase.Analytics.Parameter("Total_Coins",totalCoins),
			new Firebase.Analytics.Parameter("High_Score",scoreLastSavedValue),
			new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.noOfTimesPlayedInSession,FirebaseEventDecider.noOfTimesPlayedInSessionValue),
			new Firebase.Analytics.Parameter("GamePlayDurationInMinutes",restartTime),
		};
		Firebase.Analytics.FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance.restartButtonClicked, parameters);
		//
		Time.timeScale = 1;
		// timeScale must be 1 before the reload because the value carries into the new scene.
		Application.LoadLevel (Application.loadedLevel);
	}

	/// <summary>
	/// Follows the same save and analytics steps as RestartBtn, but logs the menu event and loads
	/// scene index 0.
	/// </summary>
	public void MenuBtn ()
	{
		if (GM.instance.gameMode == GM.GameMode.EndlessMode) {
			CheckTheTotalCoinsCollectedForGame (countForCoinCollectionAchievement);
		}
		float mainmenuTime = 0;
		if (!instanceOfStopWatch.IsRunning) {
			mainmenuTime = (float)System.Math.Round (System.TimeSpan.FromMilliseconds (instanceOfStopWatch.ElapsedMilliseconds).TotalMinutes, 2);
			TimeSpentByThePlayerInTheGame (mainmenuTime);
		}
		playerAudioSource.PlayOneShot (player.GetComponent<Player> ().buttonClicked);
		PauseUI.SetActive (false);
		//Updating all the game values
		PlayerPrefs.SetFloat ("TimeSpent", mainmenuTime);
		PlayerPrefs.SetInt ("CurrentGems", gems);
		PlayerPrefs.SetInt ("gems", gems + PlayerPrefs.GetInt ("gems"));
		PlayerPrefs.SetInt ("score", score);
		if (GM.instance.gameMode == GM.GameMode.EndlessMode) {
			if (score > PlayerPrefs.GetInt ("hScore")) {
				PlayerPrefs.SetInt ("hScore", score);
			}
		} else if (GM.instance.gameMode == GM.GameMode.TimeMode) {
			SetHighScoresInTimerMode ();
		}
		if (Application.internetReachability != NetworkReachability.NotReachable) {
			GameLeaderboard.instance.OnAddScoreLeaderBorad (PlayerPrefs.GetInt ("hScore"));

		}
		//High score used for the Firebase event.
		int scoreLastSavedValue = 0;
		if (GM.instance.gameMode == GM.GameMode.EndlessMode) {
			scoreLastSavedValue = PlayerPrefs.GetInt ("hScore");
		} else if (GM.instance.gameMode == GM.GameMode.TimeMode) {
			scoreLastSavedValue = GetHighestScoresInTimerMode ();
		}

		//Logging the game over information to analytics.
		int currentGems = PlayerPrefs.GetInt ("CurrentGems");
		int gameScore = PlayerPrefs.GetInt ("score");
		int totalCoins = PlayerPrefs.GetInt ("gems");
		Firebase.Analytics.Parameter[] parameters = {
			new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId,FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
			new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId,FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
			new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount,FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
			new Firebase.Analytics.Parameter("Game_Score",gameScore),
			new Firebase.Analytics.Parameter("Current_Game_Coins",currentGems),
			new Firebase.Analytics.Parameter("Total_Coins",totalCoins),
			new Firebase.Analytics.Parameter("High_Score",scoreLastSavedValue),
			new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.noOfTimesPlayedInSession,FirebaseEventDecider.noOfTimesPlayedInSessionValue),
			new Firebase.Analytics.Parameter("GamePlayDurationInMinutes",mainmenuTime),
		};
		Firebase.Analytics.FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance.mainmenuButtonClicked, parameters);
		//
		Time.timeScale = 1;
		Application.LoadLevel (0);
	}

	// Update is called once per frame
	void LateUpdate ()
	{
			
		// Score is the player's z position minus 1.29, rounded. For example, z = 1501.8 gives
		// 1500.51, which rounds to 1501. It stops updating while paused or dead.
		if (pause == false && dead == false) {
			score = Mathf.RoundToInt (player.transform.position.z - 1.29f);



			gemsGUI.currentValue = gems.ToString ("#,##0");
			gemsGUI.NewUIText.text = gems.ToString ("#,##0");

			scoreGUI.currentValue = score.ToString ("#,##0");
			scoreGUI.NewUIText.text = score.ToString ("#,##0");

			distanceTravelled.text = score.ToString ("#,##0");

			// Passes the distance to whichever level generator matches the mode.
			if (gameMode == GM.GameMode.TimeMode) {
				player.GetComponent<levelGeneratorTimerMode> ().DistanceCovered (score);
			} else if (gameMode == GM.GameMode.EndlessMode) {
				player.GetComponent<levelGenerator> ().DistanceCovered (score);
			}
			// Fires only on a frame whose rounded score is exactly 2000. isRide5kmsCounted limits
			// it to once per run. The persistent counter unlocks achievement 3 once it reaches 5
			// runs.
			if (LocalAchievements.instance.activeLocalAchievements [3] && score == 2000 && !isRide5kmsCounted && PlayerPrefs.GetInt (LocalAchievements.instance.completedStatusOfLocalAchievements [3]) == 0) {
				isRide5kmsCounted = true;
				PlayerPrefs.SetInt ("ride5kms_localachievement", PlayerPrefs.GetInt ("ride5kms_localachievement") + 1);
				if (PlayerPrefs.GetInt ("ride5kms_localachievement") >= 5) {
					PlayerPrefs.SetInt (LocalAchievements.instance.completedStatusOfLocalAchievements [3], 1);
					LocalAchievements.instance.LocalAchievementUnlocked (3);
					GM.instance.IsAnyOneOfTheAchivementsUnlocked = true;
				}
			}

			//Distance achievements
			if (AchievementsHolder.instance.isAchievementsAreActive && Social.localUser.authenticated) {
				// The distance thresholds are matched exactly, and the else-if chain lets at most
				// one fire per frame.
				if (score == 5000 && !AchievementsHolder.instance._Ride5kmsInsingleRun) {
						AchievementsHolder.instance.UnlockNormalAchievement (GPGSIds.achievement_ride_5km_on_a_single_run);
				} else if (score == 10000 && !AchievementsHolder.instance._Ride10kmsInsingleRun) {
						AchievementsHolder.instance.UnlockNormalAchievement (GPGSIds.achievement_ride_10km_on_a_single_run);
				} else if (score == 20000 && !AchievementsHolder.instance._Ride20kmsInsingleRun) {
						AchievementsHolder.instance.UnlockNormalAchievement (GPGSIds.achievement_ride_20km_on_a_single_run);
				} else if (score == 30000 && !AchievementsHolder.instance._Ride30kmsInsingleRun) {
						AchievementsHolder.instance.UnlockNormalAchievement (GPGSIds.achievement_ride_30km_on_a_single_run);
				}
			}
		}
	}

	/// <summary>
	/// The lap count picks the high-score key, and the score is written only if it beats the stored
	/// value. For example, with 3 laps and a score of 4200 against 3900 stored,
	/// "IntermediateModeTopScore" becomes 4200. Lap counts outside 1 to 4 store nothing.
	/// </summary>
	private void SetHighScoresInTimerMode ()
	{
		if (GetComponent<TimeModeManager> ().NumberOfLaps == 1) {
			if (GM.instance.score > PlayerPrefs.GetInt ("BeginnerModeTopScore")) {
				PlayerPrefs.SetInt ("BeginnerModeTopScore", GM.instance.score);
			}
		} else if (GetComponent<TimeModeManager> ().NumberOfLaps == 2) {
			if (GM.instance.score > PlayerPrefs.GetInt ("NoviceModeTopScore")) {
				PlayerPrefs.SetInt ("NoviceModeTopScore", GM.instance.score);
			}
		} else if (GetComponent<TimeModeManager> ().NumberOfLaps == 3) {
			if (GM.instance.score > PlayerPrefs.GetInt ("IntermediateModeTopScore")) {
				PlayerPrefs.SetInt ("IntermediateModeTopScore", GM.instance.score);
			}
		} else if (GetComponent<TimeModeManager> ().NumberOfLaps == 4) {
			if (GM.instance.score > PlayerPrefs.GetInt ("ExpertModeTopScore")) {
				PlayerPrefs.SetInt ("ExpertModeTopScore", GM.instance.score);
			}
		}
	}

	/// <summary>
	/// Returns the stored top score for lap counts 1 to 4. Any other count returns 0, as does a
	/// missing key.
	/// </summary>
	private int GetHighestScoresInTimerMode ()
	{
		if (GetComponent<TimeModeManager> ().NumberOfLaps == 1) {
			return PlayerPrefs.GetInt ("BeginnerModeTopScore");
		} else if (GetComponent<TimeModeManager> ().NumberOfLaps == 2) {
			return PlayerPrefs.GetInt ("NoviceModeTopScore");
		} else if (GetComponent<TimeModeManager> ().NumberOfLaps == 3) {
			return PlayerPrefs.GetInt ("IntermediateModeTopScore");
		} else if (GetComponent<TimeModeManager> ().NumberOfLaps == 4) {
			return PlayerPrefs.GetInt ("ExpertModeTopScore");
		}
		return 0;
	}

	/// <summary>
	/// Logs the pause event, freezes the game, stops play time and shows the pause menu. Update
	/// then keeps the player's audio muted.
	/// </summary>
	public void PauseButtonClicked ()
	{
		//Logging to the firebase console
		Firebase.Analytics.Parameter[] parameters = {
			new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId,FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
			new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId,FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
			new Firebase.Analytics.Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount,FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
		};
		Firebase.Analytics.FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance.pauseButtonClicked, parameters);
		//
		playerAudioSource.PlayOneShot (player.GetComponent<Player> ().buttonClicked);
		GM.pause = true;
		if (instanceOfStopWatch.IsRunning) {
			instanceOfStopWatch.Stop ();
		}
		Time.timeScale = 0;
		PauseUI.SetActive (true);
	}

	/// <summary>
	/// Converts milliseconds to minutes. For example, 90,000 gives "1.5".
	/// </summary>
	private string FormatTime (double milliSec)
	{
		float time = (float)(milliSec / 60000);
		UnityEngine.Debug.Log (time);
		return time.ToString ();
	}

	/// <summary>
	/// Sends value as a step toward the coin achievement, but only while achievements are active,
	/// the user is signed in, and the achievement is not yet flagged.
	/// </summary>
	public void CheckTheTotalCoinsCollectedForGame (int value)
	{
		UnityEngine.Debug.Log ("Coins Adding to the server in android " + value);
		if (AchievementsHolder.instance.isAchievementsAreActive && Social.localUser.authenticated) {
			if (!(AchievementsHolder.instance._collect5000coins)) {
				AchievementsHolder.instance.UnlockIncrementalAchievementsForCoinCollection (GPGSIds.achievement_collect_the_5000_coins, value);
			}

		}
	}

	/// <summary>
	/// Applies only in Endless mode. Five or more minutes unlocks achievement 11 once through its
	/// completed key, and setting is5MinCompleted stops the polling in Update.
	/// </summary>
	private void TimeSpentByThePlayerInTheGame (float min)
	{
		UnityEngine.Debug.Log ("Time Spent " + min);
		if (GM.instance.gameMode == GM.GameMode.EndlessMode) {
			if (LocalAchievements.instance.activeLocalAchievements [11] && min >= 5 && PlayerPrefs.GetInt (LocalAchievements.instance.completedStatusOfLocalAchievements [11]) == 0) {
				is5MinCompleted = true;
				PlayerPrefs.SetInt (LocalAchievements.instance.completedStatusOfLocalAchievements [11], 1);
				LocalAchievements.instance.LocalAchievementUnlocked (11);
				GM.instance.IsAnyOneOfTheAchivementsUnlocked = true;
			}
		}
	}

	/// <summary>
	/// Awake maps only the "EndlessMode" and "TimeMode" strings, so StoryMode is never selected
	/// here.
	/// </summary>
	public enum GameMode
	{
		EndlessMode,
		TimeMode,
		StoryMode,
	}

	

}
