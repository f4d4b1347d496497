/*
 * Picks five distinct daily tasks out of thirteen, saves which ones were picked and whether each
 * is done in PlayerPrefs, and writes their labels and check marks into a task popup. The popup is
 * shown and the game paused in the scene with build index 2. CheckDates rebuilds the day's state
 * whenever the component is enabled. AchievementsCompleted then decides whether to open the popup,
 * grant the one-time 500-gem reward, or close it, and resets the completion tally that CheckDates
 * built up. Unlock banners are queued and shown one every four seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LocalAchievements : MonoBehaviour {

	public static LocalAchievements instance;

    public GameObject localAchievementsTasks;

	public GameObject AchievementUnlocked;
	/// <summary>
	/// Both per-task arrays are indexed by task id 0 to 12, while the five "LocalAchievement_Data"
	/// keys are indexed by popup slot and store a task id.
	/// </summary>
	public bool[] activeLocalAchievements = new bool[13];
	public string[] localAchievementsData = new string[13];
	public string[] completedStatusOfLocalAchievements = new string[13] {"LocalAchievement1_status", "LocalAchievement2_status", "LocalAchievement3_status", "LocalAchievement4_status", "LocalAchievement5_status", "LocalAchievement6_status", "LocalAchievement7_status", "LocalAchievement8_status", "LocalAchievement9_status", "LocalAchievement10_status", "LocalAchievement11_status", "LocalAchievement12_status", "LocalAchievement13_status" }; // For checking statuses. This is in playerprefs.
	/// <summary>
	/// After reshuffle this becomes a five-element array holding the day's task ids in slot order.
	/// </summary>
	int[] localAchievements = new int[13] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
	string[] playerperfsOflocalAchievements = new string[5] {"LocalAchievement_Data1", "LocalAchievement_Data2", "LocalAchievement_Data3", "LocalAchievement_Data4", "LocalAchievement_Data5"};
	private DateTime startDate;
	private DateTime endDate;
	private DateTime today;
	/// <summary>
	/// Built up by CheckDates and cleared only at the end of AchievementsCompleted, so the two must
	/// run as a pair or the count from an earlier check carries over.
	/// </summary>
	int countOfCompletedTasks = 0;
	List<int> unlockedIndexes = new List<int>();
	bool isCheckEnddateCalledOnce = false;
	/// <summary>
	/// Unity runs Awake, then OnEnable, then Start, so the first CheckDates skips
	/// AchievementsCompleted and Start makes that call instead; later re-enables call it directly.
	/// </summary>
	bool fromAwake = false;

    void Awake ()
    {
        instance = this;
		if (SceneManager.GetActiveScene().buildIndex == 2) {
			oneTwoThree.isGo = false; // This is necessary to stop player from accelerating in start countdown
		}
		fromAwake = true;
    }

	private void OnEnable()
    {
		CheckDates ();
    }
    // Use this for initialization
    void Start () {
		if (PlayerPrefs.HasKey ("LocalAchievement_IsOneTimeShowed")) {
			// The popup has already been shown once today, so the countdown starts here instead of
			// waiting for the popup to close.
			if (SceneManager.GetActiveScene().buildIndex == 2 && PlayerPrefs.GetInt ("LocalAchievement_IsOneTimeShowed") == 1) { // 1-> Means It already takes once. This must be done only when cross count = 0
				Player.instance.countDown.SetActive (true);
			}
		}
		AchievementsCompleted ();
    }
	
	void Update () {

    }

	public void CheckDates()
	{
		Debug.Log ("CheckDates");
		if (PlayerPrefs.HasKey ("DateInitialized_Start_LocalAchievements")) {
			startDate = Convert.ToDateTime (PlayerPrefs.GetString ("DateInitialized_Start_LocalAchievements"));

			// The day rolls over when today is at least one day past the stored start, for example
			// start on the 10th and today the 11th, or when the clock is earlier than the start.
			if (System.DateTime.Today.Date >= startDate.AddDays(1).Date || DateTime.Today.Date < startDate.Date) {
				PlayerPrefs.DeleteKey ("DateInitialized_End_LocalAchievements");
				PlayerPrefs.DeleteKey ("DateInitialized_Start_LocalAchievements");
				// With the start key deleted, this call takes the new-day branch. The return keeps
				// AchievementsCompleted from running twice, because the inner call already handled
				// it.
				CheckDates ();
				return;
			} else {
				if (PlayerPrefs.HasKey (playerperfsOflocalAchievements [0])) { // Just checks for any of activelocalachievements playerperfs
					// The shuffled ids are overwritten right away by the saved ones. The call
					// still leaves the array at length five.
					localAchievements = reshuffle (localAchievements); // LocalAchievements(Ramdomiziation of integers) if not started the day ,start with a random achivemnts instead of 0,1,.....
					for (int count = 0; count < 5; count++) { // Playerperfs for Active LocalAchievements
						localAchievements [count] = PlayerPrefs.GetInt (playerperfsOflocalAchievements [count]);
						activeLocalAchievements [localAchievements [count]] = true;
						// Completion is looked up by task id, while the check mark is set by slot.
						if (PlayerPrefs.GetInt (completedStatusOfLocalAchievements [localAchievements [count]]) == 1) { // This code checks for LocalAchievement completion statuses
							localAchievementsTasks.transform.GetChild (count).GetChild (0).gameObject.SetActive (true); // True value means it will show check mark
							countOfCompletedTasks++;
						}else {
							localAchievementsTasks.transform.GetChild (count).GetChild (0).gameObject.SetActive (false);
						}
						localAchievementsTasks.transform.GetChild (count).name = localAchievements [count].ToString ();
						localAchievementsTasks.transform.GetChild (count).GetChild (1).GetComponent<Text> ().text = localAchievementsData [localAchievements [count]];
					}
				}
			}
		} else {
			ResetLocalAchievementPlayerperfs ();
			startDate = DateTime.Today;
			// The start date is stored as a string and read back with Convert.ToDateTime, so both
			// use the device's culture format.
			PlayerPrefs.SetString ("DateInitialized_Start_LocalAchievements", startDate.ToString ()); 
			localAchievements = reshuffle (new int[13] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 }); 
			activeLocalAchievements = new bool[13];
			for (int count = 0; count < 5; count++) {
				Debug.Log (localAchievements [count]);
				Debug.Log (localAchievementsData [count]);
				activeLocalAchievements [localAchievements [count]] = true;
				// A new day clears all thirteen statuses in ResetLocalAchievementPlayerperfs
				// first, and then clears the chosen five again here.
				PlayerPrefs.SetInt (completedStatusOfLocalAchievements [localAchievements [count]], 0); 
				PlayerPrefs.SetInt (playerperfsOflocalAchievements [count], localAchievements [count]); // This playerperfs are set from here , not from endless and timer mode
				localAchievementsTasks.transform.GetChild (count).name = localAchievements [count].ToString ();
				localAchievementsTasks.transform.GetChild (count).GetChild (1).GetComponent<Text> ().text = localAchievementsData [localAchievements [count]];
			}
		}
		if (!fromAwake) {
			AchievementsCompleted ();
		}
	}

	void AchievementsCompleted()
	{
		fromAwake = false;
		if (countOfCompletedTasks < 5) {
			if (SceneManager.GetActiveScene().buildIndex == 2 ) {
                // Zero only after ResetLocalAchievementPlayerperfs on a new day, so the popup
                // pauses the game automatically at most once per day.
                if (PlayerPrefs.GetInt ("LocalAchievement_IsOneTimeShowed") == 0) { // this "LocalAchievement_IsOneTimeShowed" value will only be 0 after MainMenu Reset
                    Time.timeScale = 0f;
                    localAchievementsTasks.transform.parent.gameObject.SetActive (true);
                    PlayerPrefs.SetInt ("LocalAchievement_IsOneTimeShowed", 1); // 1-> Means It already takes once. This must be done only when cross count = 0
                } else if(GM.instance.IsAnyOneOfTheAchivementsUnlocked && GM.instance.score > 0) { // GM.instance.IsAnyOneOfTheAchivementsUnlocked -> This flag is added to show localachievmenetspopup during continue window or game over window
					Time.timeScale = 0f;
					localAchievementsTasks.transform.parent.gameObject.SetActive (true);
				}
			}
		}else if(countOfCompletedTasks == 5 && PlayerPrefs.GetInt("DailyTasksCompletionCoinAllocated") == 0){ // This is to give coin reward to player . This is only done once
			localAchievementsTasks.transform.parent.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("DailyTasksCompletionCoinAllocated", 1);
			PlayerPrefs.SetInt ("gems", PlayerPrefs.GetInt ("gems") + 500);

			MNUseExample.instance.DailyAchievementsCompleted ();
			if (SceneManager.GetActiveScene().buildIndex == 2 ) {
				Time.timeScale = 0f;
			}
		}
		else if(SceneManager.GetActiveScene().buildIndex == 2) { // If after countOfCompletedTasks = 5. In this case it would normally show that window which shouldnt happen. This is done to escape from that
			CloseLocalAchievementsWindow ();
		}
		countOfCompletedTasks = 0;
	}

	public void CloseLocalAchievementsWindow()
	{
        // The time scale is restored before the branches, so every close path unpauses, even those
        // that leave the popup object active while fading.
        Time.timeScale = 1f;
        if (GM.instance.gameMode == GM.GameMode.TimeMode) {
			if (GM.instance.continueWindow.activeSelf) {
                if (GM.instance.isContinueTimeUp) // Gets called if continu window for time up , otherwise nothing would happen
                {
                    GM.instance.StartCoroutine("Fading");
                }

            }else if (GM.instance.GetComponent<TimeModeManager> ().IsTimeUp) {
				GM.instance.StartCoroutine ("Fading");
			}else if (GM.isLapFinished) {
                GM.instance.GetComponent<TimeModeManager>().ShowFading();
            }else {
				localAchievementsTasks.transform.parent.gameObject.SetActive (false);
				Player.instance.countDown.SetActive (true);
			}
		} else if (GM.instance.gameMode == GM.GameMode.EndlessMode) {
			if (GM.dead == true) {
				GM.instance.StartCoroutine ("Fading");
			} else {
				localAchievementsTasks.transform.parent.gameObject.SetActive (false);
				Player.instance.countDown.SetActive (true);
			}
		}
	}
		
	void ResetLocalAchievementPlayerperfs()
	{
		foreach (string completedStatus in completedStatusOfLocalAchievements) {
			PlayerPrefs.SetInt (completedStatus, 0);
		}

		PlayerPrefs.SetInt ("LocalAchievement_IsOneTimeShowed", 0);
		PlayerPrefs.SetInt ("LocalAchievement_Play5TimesTimer", 0);
		PlayerPrefs.SetInt ("LocalAchievement_Play5TimesEndless", 0);
		PlayerPrefs.SetInt ("collectAny2PowerUps", 0);
		PlayerPrefs.SetInt ("useAny2PowerUps", 0);
		PlayerPrefs.SetInt ("ride5kms_localachievement", 0);
		PlayerPrefs.SetInt ("crash10timeabove100kmph_localachievement", 0);
		PlayerPrefs.SetInt ("DailyTasksCompletionCoinAllocated", 0);
	}
		
	public void LocalAchievementUnlocked(int num)
	{
		// Banners are queued so several unlocks in one moment are shown in turn rather than
		// overwriting each other.
		unlockedIndexes.Add (num);
		if (!IsInvoking ("PlayAnimationOfAchievement")) {
			PlayAnimationOfAchievement ();
		}
	}

	void PlayAnimationOfAchievement()
	{
		if (unlockedIndexes.Count >= 1) {
			AchievementUnlocked.transform.GetChild (2).GetComponent<Text> ().text = localAchievementsData [unlockedIndexes [0]];
			AchievementUnlocked.GetComponent<Animator> ().Play ("LocalAchievementUnlocked");
			unlockedIndexes.RemoveAt (0);
			// Shows the oldest queued name, removes it, and re-checks in four seconds until the
			// queue is empty. Invoke uses scaled time, so while the time scale is 0 the next
			// banner waits.
			Invoke ("PlayAnimationOfAchievement", 4f);
		}
	}

	int[] reshuffle(int[] data) // Reshuffles the list
	{
		for (int i = 0; i < data.Length; i++)
		{
			int currentValue = data[i];
			// Random.Range with ints excludes the upper bound, so each position swaps with itself
			// or a later one, which gives a uniform shuffle.
			int swapIndex = UnityEngine.Random.Range(i, data.Length);
			data[i] = data[swapIndex];
			data[swapIndex] = currentValue;
		}
		// Returns only the first five shuffled ids, so the input must hold at least five. For
		// example, thirteen ids shuffled give five distinct tasks.
		int[] firstFive = new int[5];
		for(int i = 0; i < 5; i++){
			firstFive [i] = data [i];
		}
		return firstFive;
	}
}
