/*
 * Keeps a user ID for each install, a session ID for each launch and a running session count in
 * PlayerPrefs, and passes the user ID to Firebase Analytics. It also holds string fields whose
 * values name analytics events and parameters. Awake stores the first instance as a static access
 * point and then calls Helper. A static flag splits Helper's work: the first call in a process
 * creates or loads the IDs and bumps the count, and every later call reads the stored values back
 * into its own instance.
 */
using UnityEngine;
using Firebase.Analytics;
using System;

public class FirebaseEventDecider : MonoBehaviour {
	
	//UserId
	public string userIdValue;
	
	//SessionId
	public string sessionIdValue;
		
	//SessionCount
	public int sessionCountValue;


    //noOfTimesPlayedInSession
    public static int noOfTimesPlayedInSessionValue;

	
	
	
	
	// TitleScreen Event Parameter
	public string titleScreen = "TitleScreen";
	/// <summary>
	/// These are public serialized fields, so a value set in the Inspector on a scene instance
	/// replaces the initializer written here.
	/// </summary>
	public string playButtonClicked = "PlayGameButtonClicked";
	public string rateButtonClicked = "RateButtonClicked";
	public string quitButtonClicked = "QuitButtonClicked";
	public string soundOnButtonClicked = "SoundOnButtonClicked";
	public string soundoffButtonClicked = "SoundOffButtonClicked";
	public string leaderboardButtonClicked = "LeaderboardButtonClicked";

    public string dailyBonusClicked = "DailyBonus";
	public string dailyBonusCloseClicked = "DailyBonusCloseClicked";

	public string storeButtonClicked = "StoreButton";
	public string storeCloseButtonClicked = "StoreCloseButtonClicked";
	public string removeAdsClicked = "RemoveAdsClicked";
	public string removeAdsPurchased = "RemoveAdsPurchased";

	public string restoreInAppClicked = "RestoreInAppClicked";
	public string restoreInAppSuccessful = "RestoreInAppSuccessful";

	public string _2000CoinsButtonClicked = "Store2000CoinsButtonClicked";
	public string _2000CoinsBought = "Store2000CoinsPurchased";


	public string _6000CoinsButtonClicked = "Store6000CoinsButtonClicked";
	public string _6000CoinsBought = "Store6000CoinsPurchased";

	public string _12500CoinsButtonClicked = "Store12500CoinsButtonClicked";
	public string _12500CoinsBought = "Store12500CoinsPurchased";

	public string _30000CoinsButtonClicked = "Store30000CoinsButtonClicked";
	public string _30000CoinsBought = "Store30000CoinsPurchased";


	public string _85000CoinsButtonClicked = "Store85000CoinsButtonClicked";
	public string _85000CoinsBought = "Store85000CoinsPurchased";

	public string _200000CoinsButtonClicked = "Store200000CoinsButtonClicked";
	public string _200000CoinsBought = "Store200000CoinsPurchased";
	
	
	
	
	

	
	// PlayerSelectionScreen Event Parameter
	
	public string playerSelectionScreen= "PlayerSelectionScene";
	public string backButtonClicked = "BackButtonClicked";
	public string raceButtonClicked = "RaceButtonClicked";
	public string unlockBike = "UnlockBikeClicked";
	public string succesfullyUnlockedBike = "SuccesfullyUnlockBikeClicked";
	public string bikeSelected = "SelectedBike";
	
	
	

	// Gameplay Event Parameter
	
	
	public string gamePlayScreen = "GameplayScene";
	
	public string pauseButtonClicked = "PauseButtonClicked";
	public string resumeButtonClicked = "ResumeInPauseClicked";
	public string restartButtonClicked = "RestartInPauseClicked";
	public string mainmenuButtonClicked = "MainMenuInPauseClicked";
	
	public string continueButtonClicked = "ContinueButtonClicked";
	public string gameOver = "GameOver";
	public string watchVideoButtonClicked = "WatchVideoButtonClicked";
	public string videoNotAvailble = "VideoNotAvailble";
	public string videoWatchedSuccessfully = "VideoWatchedSuccessfully";
	public string _200CoinsButtonClicked = "200CoinsButtonClicked";
	public string _200CoinsNotEnoughCoins = "NotEnoughCoinsForContinue";
	public string _200CoinsSuccessfullyContinued = "200CoinsSuccessfullyContinued";
	
	
	// GameOverScreen Parameters 
	
	public string gameOverScreen = "GameOverScene";
	
	public string tapToShareButton = "TapToShareButtonClicked";
	public string playAgainButton = "PlayAgainButtonClicked";
	public string chooseRiderButton = "ChooseRiderButtonClicked";
	public string moreGamesButton = "MoreGamesButtonClicked";
	public string mainMenuButton = "MainMenuButtonClicked";




    public string gamePlayDuration= "GamePlayDuration";
    
    
	
	//UserID
	public string userId = "UserID";
	/// <summary>
	/// These strings match the PlayerPrefs keys by value only, because Helper uses its own
	/// literals; renaming these fields or values does not move stored data.
	/// </summary>
	public string sessionId = "SessionID";
	public string sessionCount = "SessionCount";
    public string noOfTimesPlayedInSession = "NoOfTimesPlayedInSession";

	/// <summary>
	/// Assigned only when empty, so a second instance does not replace the first one while the
	/// first is alive.
	/// </summary>
	public static FirebaseEventDecider firebaseEventDeciderInstance;
	/// <summary>
	/// Being static, the flag lasts across scene loads for the life of the process, so a session is
	/// started once per launch and not once per scene.
	/// </summary>
	static bool oneTimeExecuteSessionIdAndSessionCount = false;
	
	/// <summary>
	/// Every instance runs Helper, but only the first in a launch creates IDs; any later instance
	/// just copies the stored values into its own fields.
	/// </summary>
	void Awake(){

		if(firebaseEventDeciderInstance == null){

			firebaseEventDeciderInstance = this;		
		}
		
		Helper();
	}
	
	
	void Helper(){
		Debug.Log ("Inside Helper");
		
		if(!oneTimeExecuteSessionIdAndSessionCount){
			
			oneTimeExecuteSessionIdAndSessionCount = true;

			

			// Only the presence of this key matters, because its value is never read; it shows
			// that a user ID was saved on an earlier launch.
			if(PlayerPrefs.HasKey("FirstTimeCreatingID")){
				
				Debug.Log ("Its not a first time ");

                // The user ID is reused for the life of the install, and only the session ID is
                // regenerated.
                userIdValue = PlayerPrefs.GetString("UserID");
				sessionIdValue = CreateSessionID();
				PlayerPrefs.SetString("SessionID",sessionIdValue);
				
                // GetInt returns 0 for a missing key, so the count still starts at 1; for example,
                // a stored 4 becomes 5.
                PlayerPrefs.SetInt("SessionCount", (PlayerPrefs.GetInt("SessionCount") + 1));
				
				sessionCountValue = PlayerPrefs.GetInt("SessionCount");
			}
			else{
				
				// The flag is written before the ID, so the next launch takes the returning-user
				// branch and reads "UserID".
				PlayerPrefs.SetInt("FirstTimeCreatingID",1);
				
				Debug.Log ("Its a first time ");
				userIdValue = CreateUserID();
				PlayerPrefs.SetString("UserID",userIdValue);
				
				sessionIdValue = CreateSessionID();
				PlayerPrefs.SetString("SessionID",sessionIdValue);
				
                PlayerPrefs.SetInt("SessionCount", 1);

				sessionCountValue = PlayerPrefs.GetInt("SessionCount");
				
			}
			Debug.Log("UserID :"+userIdValue);
			Debug.Log("SessionId :"+sessionIdValue);
			Debug.Log("SessionCount :"+sessionCountValue);

            // Reset only once per launch; since the field is static, it is shared by all instances
            // and scenes after that.
            noOfTimesPlayedInSessionValue = 0;

			// Called only on the first Helper run of a launch, so later instances never resend the
			// user ID.
			FirebaseAnalytics.SetUserId(userIdValue);
			

		
		}
		else{
			
			// Reads back what the first run in this launch stored.
			userIdValue = PlayerPrefs.GetString("UserID");
			sessionIdValue = PlayerPrefs.GetString("SessionID");
			sessionCountValue = PlayerPrefs.GetInt("SessionCount");

		
		}
	
	}



	// Update is called once per frame
	void Update () {
	
	}


    /// <summary>
    /// Builds the ID by joining the hour, the minute, a random letter slice, a random 1–99, the
    /// second, a random 500–599 and a second letter slice. Random.Range with ints excludes its max,
    /// so slices are 2–4 letters starting at index 1–17, which stays inside the 26 letters. For
    /// example, at 9:05:07 with slices (3,3) and (10,2) and randoms 42 and 531, the result is
    /// "95gik427531uw". Numbers carry no zero padding.
    /// </summary>
    public string CreateUserID()
    {

        string hours;
        string minutes;
        string seconds;
        string smallRandom;
        string largeRandom;
        string firstSlice;
        string secondSlice;
        int firstSliceLength;
        int secondSliceLength;
        int firstSliceStart;
        int secondSliceStart;
        string stringToUse = "acegikmoqsuwybdfhjlnprtvxz";

        firstSliceLength = UnityEngine.Random.Range(2, 5);
        firstSliceStart = UnityEngine.Random.Range(1, 18);

        firstSlice = stringToUse.Substring(firstSliceStart, firstSliceLength);

        secondSliceLength = UnityEngine.Random.Range(2, 5);
        secondSliceStart = UnityEngine.Random.Range(1, 18);

        secondSlice = stringToUse.Substring(secondSliceStart, secondSliceLength);
        hours = System.DateTime.Now.TimeOfDay.Hours.ToString();
        minutes = System.DateTime.Now.TimeOfDay.Minutes.ToString();
        seconds = System.DateTime.Now.TimeOfDay.Seconds.ToString();
        smallRandom = UnityEngine.Random.Range(1, 100).ToString();
        largeRandom = UnityEngine.Random.Range(500, 600).ToString();
        return hours + minutes + firstSlice + smallRandom + seconds + largeRandom + secondSlice;
    }

    /// <summary>
    /// Joins a random 1–99, the current hour and a random 500–599; for example, 42, 9 and 531 give
    /// "429531".
    /// </summary>
    public string CreateSessionID()
    {

        string hours;
        string smallRandom;
        string largeRandom;


        smallRandom = UnityEngine.Random.Range(1, 100).ToString();
        largeRandom = UnityEngine.Random.Range(500, 600).ToString();
        hours = System.DateTime.Now.TimeOfDay.Hours.ToString();
        return smallRandom + hours + largeRandom;
    }
	

	
}
