/*
 * Keeps one background-music player alive across scene loads and picks its clip from the build
 * index of the loaded scene. A copy created when a scene reloads destroys itself, so the first
 * player and its music continue.
 */
using UnityEngine;

public class MySingleton : MonoBehaviour {
	
	public AudioClip[] sceneBgms;
	
	// Use this for initialization
	void Awake ()
	{
		// The copy must return before DontDestroyOnLoad, or the object being destroyed would be
		// marked persistent.
		if (Instance != null && Instance != this)
		{
			Destroy (this.gameObject);
			return;
		} 
		else
		{
			instance = this;
		}
		DontDestroyOnLoad(this.gameObject);
	}
	
	private static MySingleton instance = null;
	public static MySingleton Instance
	{
		get { return instance; }
	} 	
	
	/// <summary>
	/// sceneBgms needs at least three clips. Scene 1 plays index 1, scene 2 plays index 2 at volume
	/// 0.3, and every other scene plays index 0. Volume is reset to 1 first so the lowered value
	/// does not carry into the next scene.
	/// </summary>
	public void PlayBGMBasedOnScenes(){

				
		gameObject.GetComponent<AudioSource>().volume = 1;
		
		if(Application.loadedLevel == 1){
			GetComponent<AudioSource>().clip = sceneBgms[1];
			GetComponent<AudioSource>().Play();
		}
		else if(Application.loadedLevel == 2){
			
			gameObject.GetComponent<AudioSource>().volume = 0.3f;
			GetComponent<AudioSource>().clip = sceneBgms[2];
			
			GetComponent<AudioSource>().Play();
			
		}
		else
		{
			GetComponent<AudioSource>().clip = sceneBgms[0];
			GetComponent<AudioSource>().Play();
		}
	}
}
