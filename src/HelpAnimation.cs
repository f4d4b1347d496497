/*
 * Shows the help object only on first run, recording that in PlayerPrefs.
 */
using UnityEngine;

public class HelpAnimation : MonoBehaviour {

	public GameObject helpObject;

	void Start () {

		if (!PlayerPrefs.HasKey ("helpAnimation")) {
			
			helpObject.SetActive (true);
			PlayerPrefs.SetInt ("helpAnimation", 1);
		
		}
	}
	void Update () {
		
	}
}
