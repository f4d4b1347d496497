/*
 * Runs a store panel with three tabbed sub-windows, a coin balance readout and a shop that sells
 * power-ups for coins. Tab clicks recolour the three tab buttons and show one window. Power-up
 * purchases and bonus additions write the new balance to PlayerPrefs under "gems" straight away,
 * then iTween animates the shown number from the old balance to the new one through UpdateScore.
 * OnEnable stops any running tween and shows the stored balance, and CloseWindow plays a sound,
 * logs an analytics event and hides the panel. Click sounds come from playerSelect in scene 1 and
 * from gameOver in scene 3.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase;
using Firebase.Analytics;

public class InAppPurchaseWindowManager : MonoBehaviour {

	public Sprite getCoinsButtonClicked;
	public Sprite getCoinsButtonUnclicked;
	public Sprite removeAdsButtonClicked;
	public Sprite removeAdsButtonUnclicked;
	public GameObject getCoinsWindow;
	public GameObject removeAdsWindow;
	public GameObject powerupsWindow;
	public GameObject getCoinsButton;
	public GameObject removeAdsButton;
	public GameObject powerupsButton;
	/// <summary>
	/// Indices 0 to 4 hold the Nitro, 2XCoins, Magnet, Star and Clock counts, so the array needs at
	/// least five entries, and the parent of each entry needs an Animator for purchases.
	/// </summary>
	public Text[] powerUpsTextCount;
	public playerSelect refForPlayerSelectScript;
	public gameOver refForGameOverScript;
	public Text totalCoinText;
	/// <summary>
	/// A purchase needs a balance strictly greater than this price, so with a price of 100 a
	/// balance of exactly 100 is refused.
	/// </summary>
	public int requiredCoinsForPowerupsPurchase;

	/// <summary>
	/// Set in Start from hex strings and used to tint the selected tab button and the unselected
	/// ones.
	/// </summary>
	Color clickColor;
	Color unclickColor;

	// Use this for initialization
	void Start () {
		ColorUtility.TryParseHtmlString("#0F66BBFF", out clickColor);
		ColorUtility.TryParseHtmlString("#898989FF", out unclickColor);

		// A key that was never saved reads as 0, so a new player sees all counts at 0.
		powerUpsTextCount[0].text = PlayerPrefs.GetInt("LocalStoreNitroCount").ToString();
		powerUpsTextCount[1].text = PlayerPrefs.GetInt("LocalStore2XCoinsCount").ToString();
		powerUpsTextCount[2].text = PlayerPrefs.GetInt("LocalStoreMagnetCount").ToString();
		powerUpsTextCount[3].text = PlayerPrefs.GetInt("LocalStoreStarCount").ToString();
		powerUpsTextCount[4].text = PlayerPrefs.GetInt("LocalStoreClockCount").ToString();
	}

	void OnEnable()
	{
		// Stops a coin tween left over from a previous opening so that its UpdateScore calls can't
		// overwrite the balance set on the next line.
		iTween.Stop(this.gameObject);
		totalCoinText.text = PlayerPrefs.GetInt("gems").ToString("#,##0");
	}
	 
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Value 1 selects the coins tab, 2 the remove-ads tab and 3 the power-ups tab. Any other value
	/// only plays the click sound.
	/// </summary>
	public void ButtonClickForWindows(int value)
	{
		// The sound reference is used only in scene 1 or scene 3, so in other scenes the other
		// reference can stay unassigned and no sound plays.
		if(Application.loadedLevel == 1)
		{
			refForPlayerSelectScript.gameObject.GetComponent<AudioSource>().PlayOneShot(refForPlayerSelectScript.buttonClicked);
		}
		else if(Application.loadedLevel == 3)
		{
			refForGameOverScript.gameObject.GetComponent<AudioSource>().PlayOneShot(refForGameOverScript.buttonClicked);
		}
		if(value == 1)
		{
			getCoinsButton.GetComponent<Image>().color = clickColor;
			removeAdsButton.GetComponent<Image>().color = unclickColor;
			powerupsButton.GetComponent<Image>().color = unclickColor;

			getCoinsWindow.SetActive(true);
			removeAdsWindow.SetActive(false);
			powerupsWindow.SetActive(false);
		}
		else if(value == 2)
		{
			getCoinsButton.GetComponent<Image>().color = unclickColor;
			removeAdsButton.GetComponent<Image>().color = clickColor;
			powerupsButton.GetComponent<Image>().color = unclickColor;
			
			removeAdsWindow.SetActive(true);
			getCoinsWindow.SetActive(false);
			powerupsWindow.SetActive(false);
		}
		else if(value == 3)
		{
			getCoinsButton.GetComponent<Image>().color = unclickColor;
			removeAdsButton.GetComponent<Image>().color = unclickColor;
			powerupsButton.GetComponent<Image>().color = clickColor;

			powerupsWindow.SetActive(true);
			removeAdsWindow.SetActive(false);
			getCoinsWindow.SetActive(false);
		}
	}

	public void CloseWindow()
	{
		if(Application.loadedLevel == 1)
		{
			refForPlayerSelectScript.gameObject.GetComponent<AudioSource>().PlayOneShot(refForPlayerSelectScript.closeButton);
		}
		else if(Application.loadedLevel == 3)
		{
			refForGameOverScript.gameObject.GetComponent<AudioSource>().PlayOneShot(refForGameOverScript.closeButton);
		}

		// Reads its values from the FirebaseEventDecider singleton, so that instance must exist
		// before the panel is closed.
		Parameter[] scene_parameters = {
            new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
            new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
            new Parameter(FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue)
		};
		FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.storeCloseButtonClicked, scene_parameters);

		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// The stored balance changes at once, and only the display is animated over one second. For
	/// example, a balance of 1200 plus 50 stores 1250, and the text counts from 1,200 up to 1,250.
	/// </summary>
	public void AddDailyBonusToFinalCoins(int sum)
	{
		int initialCoin = PlayerPrefs.GetInt("gems");
		
		int finalCoin = initialCoin + sum;
		
		PlayerPrefs.SetInt("gems" , finalCoin);

		// iTween finds UpdateScore and OnCompleteAnimation by their string names, so renaming
		// either method silently stops the callbacks.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", initialCoin, "to", finalCoin, "time", 1f, "oncomplete", "OnCompleteAnimation", "onupdatetarget", this.gameObject, "OnCompleteTarget", this.gameObject, "onupdate", "UpdateScore", "easetype", iTween.EaseType.linear));
		
	}

	void UpdateScore(int value){
		
		// The format adds group separators, so 1250 shows as "1,250" and 0 shows as "0".
		totalCoinText.text = value.ToString("#,##0");
		
	}

	void OnCompleteAnimation(){
		
		Debug.Log ("CoinAddingAnimationCompleted");
		
	}

	/// <summary>
	/// Values 1 to 5 buy Nitro, 2XCoins, Magnet, Star and Clock. The balance is read before any
	/// deduction so the final tween starts from the old amount.
	/// </summary>
	public void LocalPurchaseOfPowerUps(int value)
	{
		int initialCoin = PlayerPrefs.GetInt("gems");
		if(value == 1){
			if(PlayerPrefs.GetInt("gems") > requiredCoinsForPowerupsPurchase)
			{
				PlayerPrefs.SetInt("gems", (PlayerPrefs.GetInt("gems") - requiredCoinsForPowerupsPurchase));
				PlayerPrefs.SetInt("LocalStoreNitroCount", (PlayerPrefs.GetInt("LocalStoreNitroCount") + 1));
				powerUpsTextCount[0].text = PlayerPrefs.GetInt("LocalStoreNitroCount").ToString();
				// Plays a highlight on the count's parent when the count goes up.
				powerUpsTextCount[0].transform.parent.GetComponent<Animator>().Play("Count_AnimationInLocalstore");
			}
			else
			{
				// On a refused purchase, nothing in PlayerPrefs changes.
				MNUseExample.instance.NotEnoughCoins();
			}
		}
		else if(value == 2){
			if(PlayerPrefs.GetInt("gems") > requiredCoinsForPowerupsPurchase)
			{
				PlayerPrefs.SetInt("gems", (PlayerPrefs.GetInt("gems") - requiredCoinsForPowerupsPurchase));
				PlayerPrefs.SetInt("LocalStore2XCoinsCount", (PlayerPrefs.GetInt("LocalStore2XCoinsCount") + 1));
				powerUpsTextCount[1].text = PlayerPrefs.GetInt("LocalStore2XCoinsCount").ToString();
				powerUpsTextCount[1].transform.parent.GetComponent<Animator>().Play("Count_AnimationInLocalstore");
			}
			else
			{
				MNUseExample.instance.NotEnoughCoins();
			}
		}
		else if(value == 3){
			if(PlayerPrefs.GetInt("gems") > requiredCoinsForPowerupsPurchase)
			{
				PlayerPrefs.SetInt("gems", (PlayerPrefs.GetInt("gems") - requiredCoinsForPowerupsPurchase));
				PlayerPrefs.SetInt("LocalStoreMagnetCount", (PlayerPrefs.GetInt("LocalStoreMagnetCount") + 1));
				powerUpsTextCount[2].text = PlayerPrefs.GetInt("LocalStoreMagnetCount").ToString();
				powerUpsTextCount[2].transform.parent.GetComponent<Animator>().Play("Count_AnimationInLocalstore");
			}
			else
			{
				MNUseExample.instance.NotEnoughCoins();
			}
		}
		else if(value == 4){
			if(PlayerPrefs.GetInt("gems") > requiredCoinsForPowerupsPurchase)
			{
				PlayerPrefs.SetInt("gems", (PlayerPrefs.GetInt("gems") - requiredCoinsForPowerupsPurchase));
				PlayerPrefs.SetInt("LocalStoreStarCount", (PlayerPrefs.GetInt("LocalStoreStarCount") + 1));
				powerUpsTextCount[3].text = PlayerPrefs.GetInt("LocalStoreStarCount").ToString();
				powerUpsTextCount[3].transform.parent.GetComponent<Animator>().Play("Count_AnimationInLocalstore");
			}
			else
			{
				MNUseExample.instance.NotEnoughCoins();
			}
		}
		else if(value == 5){
			if(PlayerPrefs.GetInt("gems") > requiredCoinsForPowerupsPurchase)
			{
				PlayerPrefs.SetInt("gems", (PlayerPrefs.GetInt("gems") - requiredCoinsForPowerupsPurchase));
				PlayerPrefs.SetInt("LocalStoreClockCount", (PlayerPrefs.GetInt("LocalStoreClockCount") + 1));
				powerUpsTextCount[4].text = PlayerPrefs.GetInt("LocalStoreClockCount").ToString();
				powerUpsTextCount[4].transform.parent.GetComponent<Animator>().Play("Count_AnimationInLocalstore");
			}
			else
			{
				MNUseExample.instance.NotEnoughCoins();
			}
		}
		// Also runs after a refusal or an unknown value, when from and to are equal. Example: a
		// balance of 500 with a price of 100 for a magnet stores 400, and the text counts down
		// from 500 to 400.
		iTween.ValueTo(this.gameObject, iTween.Hash("from", initialCoin, "to", PlayerPrefs.GetInt("gems"), "time", 1f, "oncomplete", "OnCompleteAnimation", "onupdatetarget", this.gameObject, "OnCompleteTarget", this.gameObject, "onupdate", "UpdateScore", "easetype", iTween.EaseType.linear));
	}
}
