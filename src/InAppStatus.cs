/*
 * Keeps one InAppStatus across scene loads and destroys later copies, so the purchase-status key
 * name stays reachable.
 */
using UnityEngine;

public class InAppStatus : MonoBehaviour {

	[HideInInspector]
	public string inAppPurchaseStatus = "InAppPurchaseStatus";

	public static InAppStatus playerPrefInstance;

	// Use this for initialization
	void Awake () {
		
		if (playerPrefInstance == null) {

			playerPrefInstance = this;
		} else {

			Destroy (gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);
	}
	


}
