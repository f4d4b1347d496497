/*
 * Drives the nitro meter image. IncreaseNitro tweens the fill upward, capped at the player's
 * permitted limit, and keeps a glow animator on while the tween runs. NitroCollected also advances
 * incremental achievements when the player is signed in, then fills the meter straight to the
 * limit. LateUpdate watches for the meter to empty, refill and empty again for local achievement
 * 6, and marks that achievement done only once per install.
 */
using UnityEngine;
using UnityEngine.UI;

public class NitroHandler : MonoBehaviour {

	public Animator nitroMeterGlow;
	public Image filler;
	public float nitroIncreaseAmount;
	/// <summary>
	/// Set by NitroCollected and cleared when the tween finishes; while it is true, IncreaseNitro
	/// targets the limit instead of adding the increase.
	/// </summary>
	public bool isCollected = false;
	public GameObject gm;

	public static NitroHandler instance;

	float finalValue, time;
	/// <summary>
	/// Step flags for achievement 6. They live on this instance and are never reset here, so the
	/// sequence is tracked once per object.
	/// </summary>
	bool isFirstTimeNitroDepleted = false;
	bool isSecondTimeNitroFilled = false;
	bool isSecondTimeNitroDepleted = false;

	void Awake(){

		instance = this;
	}
	// Use this for initialization
	void Start () {
		gm = GameObject.Find("GameManager");
	}
	
	void LateUpdate(){		

		// Checks the meter only while local achievement 6 is active, and the else-if chain
		// advances at most one step per frame.
		if(LocalAchievements.instance.activeLocalAchievements[6]){

		if(filler.fillAmount <= 0 && !isFirstTimeNitroDepleted){
			isFirstTimeNitroDepleted = true;
							
		}
		
		else if(filler.fillAmount >= Player.instance.NitroPermissibleLimit && !isSecondTimeNitroFilled && isFirstTimeNitroDepleted){
			
			
			isSecondTimeNitroFilled = true;

		}
		
		else if(filler.fillAmount <= 0 && !isSecondTimeNitroDepleted && isSecondTimeNitroFilled){
			isSecondTimeNitroDepleted = true;			
			// This achievement's PlayerPrefs key holds 1 once awarded, so the unlock and the
			// GameManager flag happen only on the first completion.
			if(PlayerPrefs.GetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[6]) == 0){

				PlayerPrefs.SetInt(LocalAchievements.instance.completedStatusOfLocalAchievements[6],1);
				LocalAchievements.instance.LocalAchievementUnlocked(6);				
				GM.instance.IsAnyOneOfTheAchivementsUnlocked = true;
			}
		}

		}



	}



	public void IncreaseNitro(){
				
		nitroMeterGlow.enabled = true;
				
		if(!isCollected){
			time = 1.0f;
			// For example, a fill of 0.5, an increase of 0.3 and a limit of 0.7 give 0.8, which is
			// capped to 0.7.
			finalValue = filler.fillAmount + nitroIncreaseAmount;
			
			if(finalValue > Player.instance.NitroPermissibleLimit){
				
				finalValue = Player.instance.NitroPermissibleLimit;
			}
		}
		
		else{
			
			time = 1.5f;
			finalValue = Player.instance.NitroPermissibleLimit;
		}
						
		// Stopping any running tween on this object first keeps two ValueTo tweens from writing
		// the fill at the same time.
		iTween.Stop(this.gameObject);	    
						
		// iTween finds tweenOnUpdateCallBack and OnCompleteAnimation by name on the target object,
		// so renaming either one silently stops the meter from updating or resetting.
		iTween.ValueTo(gameObject, 
		                         			iTween.Hash(
		                         				"from", filler.fillAmount,
		                         				"to", finalValue,
		                         				"time", time,
		                         				"onupdatetarget", gameObject,
		                          				"onupdate", "tweenOnUpdateCallBack",
		                         				"oncomplete", "OnCompleteAnimation",
		                    					"oncompletetarget", gameObject,
                       							"easetype", iTween.EaseType.linear
		                         			));		                      
		                       	    
	}
	
	
	void tweenOnUpdateCallBack(float newValue){
				
		filler.fillAmount = newValue;
	}

	/// <summary>
	/// Clearing the outline's effect colour to transparent black hides the glow edge along with the
	/// animator.
	/// </summary>
	void OnCompleteAnimation(){

		if(isCollected){
			isCollected = false;
		}
		nitroMeterGlow.enabled = false;

		nitroMeterGlow.GetComponent<Outline>().effectColor = Vector4.zero;
	}



	public void NitroCollected(){

		// Counts only when achievements are active and the local user is authenticated. Use-nitro
		// is advanced one step at a time, first the 10-times achievement and then the 50-times one
		// once the first flag is set. The powerup achievement counts separately.
		if(AchievementsHolder.instance.isAchievementsAreActive && Social.localUser.authenticated){
			
			if(!AchievementsHolder.instance._UseNitro10Times){
				AchievementsHolder.instance.UnlockIncrementalAchievements(AchievementsHolder._UseNitro10Times_id, 1);
			}
			
			else if(!AchievementsHolder.instance._UseNitro50Times){
				AchievementsHolder.instance.UnlockIncrementalAchievements(AchievementsHolder._UseNitro50Times_id, 1);
			}
			
			if(!AchievementsHolder.instance._Use100Powerups){			
				AchievementsHolder.instance.UnlockIncrementalAchievements(AchievementsHolder._Use100Powerups_id, 1);
			}
		}

		// Set before IncreaseNitro so this pickup fills the meter to the limit.
		isCollected = true;
		IncreaseNitro();
	}
	
}
