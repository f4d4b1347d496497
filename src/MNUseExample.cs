/*
 * Shows pop-up dialogs for purchases, restores, coin shortfalls, unlocks, rewards and
 * connectivity, plus a loading preloader. Each dialog method first hides the preloader, then
 * builds an MNPopup with a title and a message. Most texts are looked up by key through
 * LocalizationManager, while the sub-mode, progress and reward dialogs use fixed English text. The
 * method then adds actions and a dismiss listener and shows the popup. Most callbacks only log.
 * Two act: the not-enough-coins Ok restarts the continue timer in scene 2, and the bike-upgrade
 * dialog can open the store. A static instance, set by the first Awake, lets other scripts reach
 * these methods.
 */
using UnityEngine;


public class MNUseExample : MNFeaturePreview{
	
	
	
	/// <summary>
	/// Set only when empty, so the first instance to wake stays the access point.
	/// </summary>
	public static MNUseExample instance;
	void Awake(){
		if(instance == null){
			instance = this;
		}
	}



	public void DialogForInAppPurchaseSuceess () {
		
		// Hiding first means a flow that showed the preloader for a purchase or network call does
		// not leave it on screen behind the dialog.
		HidePreloader();
		
		// Keys come in title and message pairs, and every dialog also depends on
		// LocalizationManager.instance being set.
		var popup = new MNPopup (LocalizationManager.instance.GetLocalizedValue("inappsuccesstitle"),
		                         LocalizationManager.instance.GetLocalizedValue("inappsuccessmessage"));
		popup.AddAction ("Ok", () => { Debug.Log ("Ok action callback");});
		popup.AddDismissListener( () => { Debug.Log("dismiss listener");} );
		popup.Show();
		
		
	}


	public void DialogForInAppPurchaseRestored () {
		
		HidePreloader();
		
		var popup = new MNPopup (LocalizationManager.instance.GetLocalizedValue("inapprestoredtitle"),
		                         LocalizationManager.instance.GetLocalizedValue("inapprestoredmessage"));
		popup.AddAction ("Ok", () => { Debug.Log ("Ok action callback");});
		popup.AddDismissListener( () => { Debug.Log("dismiss listener");} );
		popup.Show();
		
		
	}



	
	
	public void DialogForInAppPurchaseStart () {

		Debug.Log ("DialogForInAppPurchaseStart +++++++++++++");
		HidePreloader();
		
		var popup = new MNPopup (LocalizationManager.instance.GetLocalizedValue("inappstarttitle"),
		                         LocalizationManager.instance.GetLocalizedValue("inappstartmessage"));
		popup.AddAction ("Ok", () => { Debug.Log ("Ok action callback");});
		popup.AddDismissListener( () => { Debug.Log("dismiss listener");} );
		popup.Show();
		
		
	}


	
	
	public void DialogForNetworkConnection () {
		
		HidePreloader();
		
		var popup = new MNPopup (LocalizationManager.instance.GetLocalizedValue("nointernetconnectiontitle"),
		                         LocalizationManager.instance.GetLocalizedValue("nointernetconnectionmessage"));
		popup.AddAction ("Ok", () => { Debug.Log ("Ok action callback");});
		popup.AddDismissListener( () => { Debug.Log("dismiss listener");} );
		popup.Show();
		
		
	}

	
	
	public void NotEnoughCoins () {
		
		HidePreloader();
		
		var popup = new MNPopup (LocalizationManager.instance.GetLocalizedValue("notenoughcoinstitle"),
		                         LocalizationManager.instance.GetLocalizedValue("notenoughcoinsmessage"));
		// Only the Ok action resumes the continue countdown; the dismiss listener only logs.
		popup.AddAction ("Ok", () => { 
			Debug.Log ("Ok action callback");
			
			
			// Find and FindGameObjectWithTag return null when nothing matches, so these lookups
			// are limited to build index 2.
			if(Application.loadedLevel == 2){
				GameObject.Find("Continue_Bg").GetComponent<ContinueTimer>().isContinueTimerStarted = true;
				
				// UnscaledTime lets the timer animation run even while Time.timeScale is 0.
				GameObject.FindGameObjectWithTag("timer").GetComponent<Animator>().updateMode = AnimatorUpdateMode.UnscaledTime;
			}			
			
		});



        popup.AddDismissListener(() => { 
			Debug.Log("dismiss listener");} );
		popup.Show();
		
		
	}


	
	
	public void NotEnoughCoinsForBikeUpgrade () {
		
		HidePreloader();
		
		var popup = new MNPopup (LocalizationManager.instance.GetLocalizedValue("notenoughcoinstitle"),
		                         LocalizationManager.instance.GetLocalizedValue("notenoughcoinsmessage"));
		popup.AddAction ("Ok", () => { Debug.Log ("Ok action callback");});
		// This action opens the store through playerSelect's static instance, so it needs that
		// object to be present.
		popup.AddAction ("Go to Store", () => { playerSelect.instance.EnableStoreWindow();});
		popup.AddDismissListener( () => { Debug.Log("dismiss listener");} );
		popup.Show();
		
		
	}







	
	
	public void BikeBought () {
		
		HidePreloader();
		
		var popup = new MNPopup (LocalizationManager.instance.GetLocalizedValue("bikeboughttitle"),
		                         LocalizationManager.instance.GetLocalizedValue("bikeboughtmessage"));
		popup.AddAction ("Ok", () => { Debug.Log ("Ok action callback");});
		popup.AddDismissListener( () => { Debug.Log("dismiss listener");} );
		popup.Show();
		
		
	}




	

	public void UnlockTheBike () {
		
		HidePreloader();
		
		var popup = new MNPopup (LocalizationManager.instance.GetLocalizedValue("unlockbiketitle"),
		                         LocalizationManager.instance.GetLocalizedValue("unlockbikemessage"));
		popup.AddAction ("Ok", () => { Debug.Log ("Ok action callback");});
		popup.AddDismissListener( () => { Debug.Log("dismiss listener");} );
		popup.Show();
		
		
	}



    /// <summary>
    /// value is the mode being requested: 2 names beginner as the mode to finish, 3 names novice
    /// and 4 names intermediate.
    /// </summary>
    public void UnlockTheSubmode(int value)
    {

        HidePreloader();

        MNPopup popup = null;
        if (value == 2)
        {
            popup = new MNPopup("Complete the beginner mode",
                                     "Finish the beginner mode to unlock novice mode");
        }
        else if (value == 3)
        {
            popup = new MNPopup("Complete the novice mode",
                                     "Finish the novice mode to unlock intermediate mode");
        }
        else if (value == 4)
        {

            popup = new MNPopup("Complete the intermediate mode",
                                     "Finish the intermediate mode to unlock expert mode");
        }
        
		popup.AddAction ("Ok", () => { Debug.Log ("Ok action callback");});
		popup.AddDismissListener( () => { Debug.Log("dismiss listener");} );
		popup.Show();
		
		
	}


	public void NoRewardVideosAvailable () {
		
		HidePreloader();
		
		var popup = new MNPopup (LocalizationManager.instance.GetLocalizedValue("norewardvideostitle"),
		                         LocalizationManager.instance.GetLocalizedValue("norewardvideosmessage"));
		popup.AddAction ("Ok", () => { Debug.Log ("Ok action callback");});
		popup.AddDismissListener( () => { Debug.Log("dismiss listener");} );
		popup.Show();
		
		
	}

	public void TimeModeInProgress() {

		HidePreloader();

		var popup = new MNPopup ("IN PROGRESS",
		                         "Time mode is in development");
		popup.AddAction ("Ok", () => { Debug.Log ("Ok action callback");});
		popup.AddDismissListener( () => { Debug.Log("dismiss listener");} );
		popup.Show();
		
		
	}


	/// <summary>
	/// The message states a coin reward, but this method only shows it and adds no coins.
	/// </summary>
	public void DailyAchievementsCompleted () {
		
		HidePreloader();
		
		var popup = new MNPopup ("Congrats! On Completing the daily tasks",
		                         "500 coins were added.");
		popup.AddAction ("Ok", () => { Debug.Log ("Ok action callback");});
		popup.AddDismissListener( () => { Debug.Log("dismiss listener");} );
		popup.Show();
		
		
	}



	public void FreeCoinsAddedSuccessfully () {
		
		HidePreloader();
		
		var popup = new MNPopup ("Coins Added",
		                         "20 coins were added.");
		popup.AddAction ("Ok", () => { Debug.Log ("Ok action callback");});
		popup.AddDismissListener( () => { Debug.Log("dismiss listener");} );
		popup.Show();
		
		
	}
    
    



	
	
	/// <summary>
	/// Works with HidePreloader, which every dialog method calls before its popup appears.
	/// </summary>
	public void ShowPreloader () {
		
		Debug.Log("<<<<<<<<<<<< show  >>>>>>>>>>>>>>>>");	
		MNP.ShowPreloader(LocalizationManager.instance.GetLocalizedValue("showpreloadertitle"),
		                  LocalizationManager.instance.GetLocalizedValue("showpreloadermessage"));
	}
	
	public void HidePreloader () {
		
		MNP.HidePreloader();
	}
	
	
	private void OnMessageClose() {
	}
	
}
