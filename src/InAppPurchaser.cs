/*
 * Sells coin packs and an ad-removal unlock through Unity IAP, and logs Firebase Analytics events
 * for clicks and completed purchases. Start connects the store once, and OnInitialized stores the
 * static controller and extensions that IsInitialized and BuyProductID require. BuyConsumable and
 * RemoveAdvertisement turn a button into a product id, and the store replies through
 * ProcessPurchase or OnPurchaseFailed. For the unlock, ProcessPurchase saves "True" under the key
 * held by InAppStatus, which RemoveAdvertisement, RestorePurchases and OnInitialized read back.
 * The restoreButtonClicked flag tells ProcessPurchase whether the unlock came from a restore or a
 * new purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.EventSystems;
using Firebase.Analytics;

public class InAppPurchaser : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Static, so the store connection outlives this component when it is recreated on a scene
	/// load; Start skips initialization while this is set.
	/// </summary>
	private static IStoreController m_StoreController;     
	private static IExtensionProvider m_StoreExtensionProvider;

	/// <summary>
	/// Product id of the ad-removal unlock; ProcessPurchase compares it ordinally, so it must match
	/// the store entry exactly, including case.
	/// </summary>
	private static string removeAdvertisementNonConsumbale = "wrongwayracing.nonconsumable.removeads";
	/// <summary>
	/// Coin pack ids: BuyConsumable index n buys element n-1, and ProcessPurchase grants 2000,
	/// 6000, 12500, 30000, 85000 or 200000 coins for elements 0 to 5, so the order matters in both
	/// places.
	/// </summary>
	private static string[] consumableProductIds =
		new string[] { "wrongwayracing.consumable.1.99", "wrongwayracing.consumable.4.99", "wrongwayracing.consumable.9.99","wrongwayracing.consumable.19.99",  "wrongwayracing.consumable.49.99", "wrongwayracing.consumable.99.99"};
	/// <summary>
	/// Set true when the unlock is processed; its ToString value, "True", is what gets saved as the
	/// purchase status.
	/// </summary>
	public static bool checkAdDisplayed;

	/// <summary>
	/// Holds the first instance to run Awake; later instances leave it unchanged.
	/// </summary>
	public static InAppPurchaser purchaserInstance;
	/// <summary>
	/// Coin amount of the purchase being processed; ProcessPurchase sets it per pack, hands it on,
	/// then resets it, so non-coin products pass 0.
	/// </summary>
	int currentCoinsCount;

	/// <summary>
	/// True after Restore is pressed and false after Remove Ads is pressed; ProcessPurchase reads
	/// it to log the unlock as a restore or as a new purchase.
	/// </summary>
	bool restoreButtonClicked;


	void Start (){
		
		// The store connection is static, so a later instance does not register the products
		// again.
		restoreButtonClicked = false;
		if (m_StoreController == null)
		{
			InitializePurchasing();
		}

	}
	/// <summary>
	/// Keeps the first instance; unlike InAppStatus, this neither destroys duplicates nor persists
	/// across scenes.
	/// </summary>
	void Awake(){

		if (purchaserInstance == null) {
			
			purchaserInstance = this;
		}
	}
	/// <summary>
	/// Registers the six coin packs as consumables and the unlock as non-consumable, then starts
	/// asynchronous initialization with this object as listener; the result arrives in
	/// OnInitialized or OnInitializeFailed.
	/// </summary>
	public void InitializePurchasing() 
	{
		
		// Returns early once connected so products are not registered twice.
		if (IsInitialized())
		{
			return;
		}

		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		builder.AddProduct (consumableProductIds [0], ProductType.Consumable);
		builder.AddProduct (consumableProductIds [1], ProductType.Consumable);
		builder.AddProduct (consumableProductIds [2], ProductType.Consumable);
		builder.AddProduct (consumableProductIds [3], ProductType.Consumable);
		builder.AddProduct (consumableProductIds [4], ProductType.Consumable);
		builder.AddProduct (consumableProductIds [5], ProductType.Consumable);
		builder.AddProduct(removeAdvertisementNonConsumbale, ProductType.NonConsumable);

		UnityPurchasing.Initialize(this, builder);
	}


	/// <summary>
	/// OnInitialized writes both values together, so either being null means the store is not
	/// ready.
	/// </summary>
	private bool IsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}


	/// <summary>
	/// Maps button index 1 to 6 onto consumableProductIds[0] to [5], logging a click event with
	/// user id, session id and session count before buying; an index outside 1..6 matches no
	/// branch, so nothing is logged or bought.
	/// </summary>
	public void BuyConsumable(int PurchseIndex){

		Debug.Log ( "*****BuyConsumable");
			// When offline it shows the network dialog and stops before the preloader appears.
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				Debug.Log ("Internet Not Available &&&&&&&&&&&&&&&");
				MNUseExample.instance.DialogForNetworkConnection ();
				return;
			}
				Debug.Log ("Internet Available &&&&&&&&&&&&&&&");


		// Shown before buying; BuyProductID or OnPurchaseFailed hides it later.
		MNUseExample.instance.ShowPreloader ();
		if (PurchseIndex == 1){

			Parameter[] _2000CoinsButtonClicked = {
				
				new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
				new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
				new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
				
			};
			FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance._2000CoinsButtonClicked, _2000CoinsButtonClicked);

			BuyProductID (consumableProductIds[0]);

		}else if (PurchseIndex == 2){

			Parameter[] _6000CoinsButtonClicked = {
				
				new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
				new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
				new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
				
			};
			FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance._6000CoinsButtonClicked, _6000CoinsButtonClicked);
			BuyProductID (consumableProductIds[1]);
		}else if (PurchseIndex == 3){

			Parameter[] _12500CoinsButtonClicked = {
				
				new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
				new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
				new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
				
			};
			FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance._12500CoinsButtonClicked, _12500CoinsButtonClicked);
			BuyProductID (consumableProductIds[2]);
		}else if (PurchseIndex == 4){

			Parameter[] _30000CoinsButtonClicked = {
				
				new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
				new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
				new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
				
			};
			FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance._30000CoinsButtonClicked, _30000CoinsButtonClicked);
			BuyProductID (consumableProductIds[3]);
		}else if (PurchseIndex == 5){
			
			Parameter[] _85000CoinsButtonClicked = {
				
				new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
				new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
				new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
				
			};
			FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance._85000CoinsButtonClicked, _85000CoinsButtonClicked);
			BuyProductID (consumableProductIds[4]);
		}else if (PurchseIndex == 6){
			
			Parameter[] _200000CoinsButtonClicked = {
				
				new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
				new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
				new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
				
			};
			FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance._200000CoinsButtonClicked, _200000CoinsButtonClicked);
			BuyProductID (consumableProductIds[5]);
		}

	}



	/// <summary>
	/// Logs the click and clears the restore flag so a later ProcessPurchase counts as a new
	/// purchase; it then shows the network dialog, shows the success dialog if a status is saved,
	/// or buys the unlock.
	/// </summary>
	public void RemoveAdvertisement(){

		Parameter[] removeAdsClicked = {
			new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
			new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
			new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
			
		};

		FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance.removeAdsClicked, removeAdsClicked);

		restoreButtonClicked = false;
		Debug.Log ("RemoveAdvertisement");

		if (Application.internetReachability == NetworkReachability.NotReachable) {
			Debug.Log ("Internet Not Available &&&&&&&&&&&&&&&");
				MNUseExample.instance.DialogForNetworkConnection ();
			return;
		} else if(PlayerPrefs.HasKey(InAppStatus.playerPrefInstance.inAppPurchaseStatus)){
			Debug.Log (" playerpref present ");
			MNUseExample.instance.DialogForInAppPurchaseSuceess ();
		} else {
				BuyProductID (removeAdvertisementNonConsumbale);
		}
	}


	/// <summary>
	/// Looks up a product registered in InitializePurchasing and starts the purchase if the store
	/// lists it as available; the outcome comes back later through ProcessPurchase or
	/// OnPurchaseFailed.
	/// </summary>
	void BuyProductID(string productId)
	{
		// If Purchasing has been initialized ...
		if (IsInitialized())
		{
			// ... look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = m_StoreController.products.WithID(productId);

			// If the look up found a product for this device's store and that product is ready to be sold ... 

				if (product != null && product.availableToPurchase) {
					Debug.Log (string.Format ("****Purchasing product asychronously: '{0}'", product.definition.id));
					// ... buy the product. Expect a response either through ProcessPurchase or OnPurchaseFailed 
					// asynchronously.
					MNUseExample.instance.HidePreloader ();
					m_StoreController.InitiatePurchase (product);
				} else {
					Debug.Log ("****BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}

		}
		else
		{
			// Not connected yet, so the preloader is hidden here because no store callback will
			// follow.
			MNUseExample.instance.HidePreloader ();
			// ... report that purchasing is not initialized
			Debug.Log("****BuyProductID FAIL. Not initialized.");
		}
	}


	/// <summary>
	/// Logs the click and sets restoreButtonClicked so that an unlock replayed into ProcessPurchase
	/// is logged as a restore.
	/// </summary>
	public void RestorePurchases(){

		Parameter[] restoreInAppClicked = {
			new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
			new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
			new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
			
		};

		FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance.restoreInAppClicked, restoreInAppClicked);

		restoreButtonClicked = true;
		Debug.Log ( "*****RestorePurchases");
				
				
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			Debug.Log ("Internet Not Available &&&&&&&&&&&&&&&");
				MNUseExample.instance.DialogForNetworkConnection ();
						
			return;
		}
			
		// The Apple branch needs the extension provider from OnInitialized, so the method stops
		// here before showing the preloader.
		if (!IsInitialized())
		{
			// ... report the situation and stop restoring. Consider either waiting longer, or retrying initialization.
			Debug.Log("******RestorePurchases FAIL. Not initialized.");
				return;
		}

		Debug.Log ("******RestorePurchases initialized.");
		MNUseExample.instance.ShowPreloader ();
			// If we are running on an Apple device ... 
			if (Application.platform == RuntimePlatform.IPhonePlayer || 
			    Application.platform == RuntimePlatform.OSXPlayer)
			{
					Debug.Log("RestorePurchases started ...");
					Debug.Log("Internet Is Available &&&&&&&&&&&&&&&");
					// On iPhone and macOS players the store is asked to replay past transactions,
					// and restored products arrive through ProcessPurchase.
					IAppleExtensions apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
					// The callback hides the preloader and chooses a dialog from the saved status
					// string: "True" shows the restored dialog, and anything else, including a
					// missing key read as an empty string, shows the start dialog.
					apple.RestoreTransactions((result) => {
						Debug.Log ("*****RestorePurchases_InsideResult");
						MNUseExample.instance.HidePreloader ();
					
							Debug.Log("Internet Available **************");
					
							if (PlayerPrefs.GetString(InAppStatus.playerPrefInstance.inAppPurchaseStatus) == "True") { 
									Debug.Log ("checkAdDisplayed +++++++++++++ Inside" + PlayerPrefs.GetString(InAppStatus.playerPrefInstance.inAppPurchaseStatus));
									MNUseExample.instance.DialogForInAppPurchaseRestored ();
							} else {
									MNUseExample.instance.DialogForInAppPurchaseStart ();
							}
						
						// The first phase of restoration. If no more responses are received on ProcessPurchase then 
						// no purchases are available to be restored.
					});

			}


			else if (Application.internetReachability == NetworkReachability.NotReachable) {
				Debug.Log ("Internet Not Available &&&&&&&&&&&&&&&");
				MNUseExample.instance.DialogForNetworkConnection ();
				
				return;
			}
			else {
				
					// Other platforms make no store call here; the dialog depends only on the
					// status already saved on this device.
					Debug.Log ("checkAdDisplayed +++++++++++++" + PlayerPrefs.GetString(InAppStatus.playerPrefInstance.inAppPurchaseStatus));
					if (PlayerPrefs.GetString(InAppStatus.playerPrefInstance.inAppPurchaseStatus) == "True") { 
						Debug.Log ("checkAdDisplayed +++++++++++++ Inside" + PlayerPrefs.GetString(InAppStatus.playerPrefInstance.inAppPurchaseStatus));
							MNUseExample.instance.DialogForInAppPurchaseRestored ();
					} else {
							Debug.Log ("checkAdDisplayed +++++++++++++ else part" + PlayerPrefs.GetString(InAppStatus.playerPrefInstance.inAppPurchaseStatus));
							MNUseExample.instance.DialogForInAppPurchaseStart ();
					}
			}
	}
			

	/// <summary>
	/// Stores the controller and extensions that IsInitialized checks. If no purchase status is
	/// saved and an object named AdmobPlugins exists, it starts a banner and hides it at once, so
	/// the banner is loaded but not shown.
	/// </summary>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Debug.Log("****OnInitialized: PASS");
			m_StoreController = controller;
		m_StoreExtensionProvider = extensions;

			if (!PlayerPrefs.HasKey(InAppStatus.playerPrefInstance.inAppPurchaseStatus)) {
				if (GameObject.Find ("AdmobPlugins") != null) {
					
					NewAdmob.Admob.BannerStart ("YOUR_ADMOB_BANNER_AD_UNIT_ID");
					NewAdmob.Admob.HideBanner ();
					Debug.Log ("***************** AdMob Requetsed ******************");
				}

			Debug.Log ("*******Ad generated %%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%% ");


		}
	}


	/// <summary>
	/// Only logs the reason; the controller stays null, so buy and restore calls report not
	/// initialized, and a later Start will try to initialize again.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.Log ("****OnInitializeFailed InitializationFailureReason:" + error);
	}


	/// <summary>
	/// Unity IAP calls this for each purchased or replayed product. A coin pack sets
	/// currentCoinsCount and logs a bought event; the unlock saves the status and removes the ad.
	/// The amount then goes to the purchase window in scenes 0, 1 and 3. Returning Complete tells
	/// the store the purchase is handled, so it is not delivered again.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
			MNUseExample.instance.HidePreloader ();

		// The stored balance is read only to build the Current_Coins event value; this method
		// never writes gems itself.
		int currentCoin = PlayerPrefs.GetInt ("gems");
					if (string.Equals(args.purchasedProduct.definition.id, consumableProductIds[0], System.StringComparison.Ordinal))
					{
						Debug.Log("*******ADDED 2000 coins");
							currentCoinsCount = 2000;

						// Current_Coins reports the balance after the pack; for example, 500
						// stored gems plus 2000 gives 2500.
						Parameter[] _2000CoinsBought = {
							new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
							new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
							new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
							new Parameter ("Current_Coins", currentCoin + currentCoinsCount),
							
						};

						FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance._2000CoinsBought , _2000CoinsBought);

					}
					else  if (string.Equals(args.purchasedProduct.definition.id, consumableProductIds[1], System.StringComparison.Ordinal))
					{
						Debug.Log("*******ADDED 6000 coins");
						currentCoinsCount = 6000;

						Parameter[] _6000CoinsBought = {
							new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
							new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
							new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
							new Parameter ("Current_Coins", currentCoin + currentCoinsCount),
							
						};

						FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance._6000CoinsBought , _6000CoinsBought);



					}
					else  if (string.Equals(args.purchasedProduct.definition.id, consumableProductIds[2], System.StringComparison.Ordinal))
				{
								Debug.Log("*******ADDED 12500 coins");
					currentCoinsCount = 12500;

					Parameter[] _12500CoinsBought = {
						new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
						new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
						new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
						new Parameter ("Current_Coins", currentCoin + currentCoinsCount),
						
					};

					FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance._12500CoinsBought , _12500CoinsBought);

					}
					else  if (string.Equals(args.purchasedProduct.definition.id, consumableProductIds[3], System.StringComparison.Ordinal))
					{
								currentCoinsCount = 30000;

								Debug.Log("*******ADDED 30000 coins");
					
					Parameter[] _30000CoinsBought = {
						new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
						new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
						new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
						new Parameter ("Current_Coins", currentCoin + currentCoinsCount),
						
					};

					FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance._30000CoinsBought , _30000CoinsBought);

					}
					else  if (string.Equals(args.purchasedProduct.definition.id, consumableProductIds[4], System.StringComparison.Ordinal))
					{
								currentCoinsCount = 85000;

								Debug.Log("*******ADDED 85000 coins");
					
					Parameter[] _85000CoinsBought = {
						new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
						new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
						new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
						new Parameter ("Current_Coins", currentCoin + currentCoinsCount),
						
					};

					FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance._85000CoinsBought , _85000CoinsBought);

					}
					else  if (string.Equals(args.purchasedProduct.definition.id, consumableProductIds[5], System.StringComparison.Ordinal))
					{

								currentCoinsCount = 200000;

								Debug.Log("*******ADDED 200000 coins");
					

					Parameter[] _200000CoinsBought = {
						new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
						new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
						new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
						new Parameter ("Current_Coins", currentCoin + currentCoinsCount),
						
					};

					FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance._200000CoinsBought , _200000CoinsBought);
					}
					else if (string.Equals(args.purchasedProduct.definition.id, removeAdvertisementNonConsumbale, System.StringComparison.Ordinal))
					{
						Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));

						// Its ToString gives "True", the exact value that RestorePurchases
						// compares against.
						checkAdDisplayed = true;
			Debug.Log ("*********** Remove ads purchased ***********");

						// Tells a replay started by RestorePurchases apart from a purchase started
						// by RemoveAdvertisement.
						if (restoreButtonClicked) {
							
							Parameter[] restoreInAppSuccessful = {
								new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
								new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
								new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),
								
							};

							FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance.restoreInAppSuccessful, restoreInAppSuccessful);
					
						} else {
							Parameter[] removeAdsPurchased = {
								new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId, FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
								new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId, FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
								new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount, FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue),

							};

							FirebaseAnalytics.LogEvent (FirebaseEventDecider.firebaseEventDeciderInstance.removeAdsPurchased, removeAdsPurchased);
					
						}
			// Writes the status only if it is not already "True"; after that the key exists, so
			// RemoveAdvertisement skips the store and OnInitialized loads no banner.
			if(PlayerPrefs.GetString (InAppStatus.playerPrefInstance.inAppPurchaseStatus) != "True"){
			
				PlayerPrefs.SetString (InAppStatus.playerPrefInstance.inAppPurchaseStatus ,checkAdDisplayed.ToString());
			}

						// Removes the loaded ad once the unlock is owned, if the ad object exists.
						if(NewAdmob.Admob != null)
		NewAdmob.Admob.DestroyAd();
						
					}
					else 
					{
					// An unrecognized id grants nothing, since currentCoinsCount stays 0, but
					// still returns Complete below.
					Debug.Log(string.Format("****ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
					}


		// Only scenes 0, 1 and 3 are handled, and each passes the amount to the
		// InAppPurchaseWindow manager (0 for the unlock). Scene 3 also passes the stored gems to
		// gameOver.AddCoins, while any other scene passes nothing on.
		if (Application.loadedLevel == 0) {
			GameObject.Find ("InAppPurchaseWindow").GetComponent <InAppPurchaseWindowManager> ().AddDailyBonusToFinalCoins (currentCoinsCount);
		}else if (Application.loadedLevel == 1) {
			GameObject.Find ("InAppPurchaseWindow").GetComponent <InAppPurchaseWindowManager> ().AddDailyBonusToFinalCoins (currentCoinsCount);
		}else if (Application.loadedLevel == 3) {
			GameObject.Find ("InAppPurchaseWindow").GetComponent <InAppPurchaseWindowManager> ().AddDailyBonusToFinalCoins (currentCoinsCount);
			GameObject.Find ("SCRIPT").GetComponent <gameOver> ().AddCoins (PlayerPrefs.GetInt("gems"));
		}

		// Reset so the next purchase, including a non-coin one, starts from 0.
		currentCoinsCount = 0;
		return PurchaseProcessingResult.Complete;
	}
			
			
	/// <summary>
	/// Only logs the reason and hides the preloader; no coins or status change when a purchase
	/// fails.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log("****OnPurchaseFailed" + string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
		MNUseExample.instance.HidePreloader ();

	}
}
