/*
 * Moves a traffic car along its local z axis in LateUpdate and handles how it reacts to the
 * player. Once a car is armed, Update watches its distance to the spawner's tracked player and
 * starts one random lane change when the player gets close. A lane change pairs an iTween move
 * with Animator clips: ChangeLane plays the start clip and stores the end state, and Completed
 * plays that end state when the tween finishes. Hits from missiles or "dead" objects destroy the
 * car. The player passing through its trigger counts as a close call, at most once per car, and
 * feeds the spawner, the time-mode clock, nitro and achievements.
 */
using UnityEngine;

public class Traffic : MonoBehaviour {

	public enum CarsLane{
		Left,
		Center,
		Right
	}

	private Vector3 velocity;
	/// <summary>
	/// Local z speed. It is -3 by default and -10 when the loaded scene index is 0.
	/// </summary>
	private float speed = -3f;
	public AudioClip blastSound;
	int directionRotated;
	public GameObject blastEffect;
	public bool isCrashOccured;
	private string laneChangeEndState;
	bool isLaneChangable;
	float distance;
	public CarsLane lane;
	bool isCloseCallOccured;
	bool isContinousCallEnded;

	void Start () {



		if (Application.loadedLevel == 0) {
			speed = -10;
		} else {

		}
	
		velocity.z = speed;
	}

	void Update(){
		if (isLaneChangable) {
			distance = Vector3.Distance(gameObject.transform.position,spawner.instance.zPositionObject.position);
			// Starts the change within 12.5 units, or within 17.5 when the player's speed is
			// exactly 15. This is the full 3D distance.
			if (distance <= 12.5 && spawner.instance.zPositionObject.GetComponent<Player> ().speed != 15) {
				ReadyToChange ();
			}else if(distance <= 17.5 && spawner.instance.zPositionObject.GetComponent<Player> ().speed == 15){
				ReadyToChange ();
			}
		}
		// Once the car is more than 3 units behind the player, the car whose numeric name is
		// PresentCarValue + 1 reports the end of the close-call run, only once.
		if ((gameObject.transform.position.z - spawner.instance.zPositionObject.position.z < -3f) && !isContinousCallEnded) {
			if(gameObject.name == (spawner.instance.PresentCarValue+1).ToString()){
				isContinousCallEnded = true;
				spawner.instance.ContinousCallEnded (int.Parse(gameObject.name));
			}
		}

	}
		
	void LateUpdate()
	{
		if (!GM.pause && !GM.dead)
		{
			if (!GM.countDown)
			{
				transform.Translate(velocity * Time.deltaTime);
			}
		}
		else
		{
			// In scene 0, cars keep moving even while the game is paused or over.
			if (Application.loadedLevel == 0)
			{
				transform.Translate(velocity * Time.deltaTime);
			}
		}
	}

	void OnCollisionEnter(Collision col){
		if (col.gameObject.tag == "dead") {
			Destroy (gameObject);
		}

		// A missile is destroyed with the car, and the blast effect is cleaned up after 1.5 s.
		if (col.gameObject.tag == "missile") {
			Destroy (col.gameObject);
			AudioSource.PlayClipAtPoint (blastSound, transform.position);

			GameObject blastEff = Instantiate (blastEffect, transform.position, Quaternion.identity);
			Destroy (blastEff, 1.5f);
			Destroy (gameObject);
		}
	}

	void ReadyToChange(){
		// Clears the flag first so the proximity check starts only one lane change.
		isLaneChangable = false;
		StartChangeLaneProcess ();
	}

	/// <summary>
	/// Picks one of the other two lanes; Random.Range(0, 2) returns 0 or 1, so each has an even
	/// chance.
	/// </summary>
	public void StartChangeLaneProcess(){
		int rand = 0; 
		string to = null;
		if (lane == CarsLane.Left) {
			rand = Random.Range (0, 2);
			if (rand == 0) {
				to = "right";
			}else{
				to = "center";
			}
			ChangeLane ("left", to);
		}else if(lane == CarsLane.Right){
			rand = Random.Range (0, 2);
			if (rand == 0) {
				to = "left";
			}else{
				to = "center";
			}
			ChangeLane ("right", to);
		}else{
			rand = Random.Range (0, 2);
			if (rand == 0) {
				to = "right";
			}else{
				to = "left";
			}
			ChangeLane ("center", to);
		}
	}

	/// <summary>
	/// The target x is -0.85 for left, 0.9 for right and 0 for center, tweened in world space. A
	/// move to an adjacent lane takes 0.5 s, and a jump across two lanes takes 0.9 s.
	/// </summary>
	void ChangeLane(string from,string to){
		float value = 0;
		float time = 0;
		switch (to) {
		case "left": value = -0.85f;break;
		case "right": value = 0.9f;break;
		case "center": value = 0f;break;
		default:break;
		}
		if (from == "right") {
			laneChangeEndState = "LeftSide_End";
			GetComponent<Animator> ().Play ("LeftSide_Start");
			if (to == "center") {
				time = 0.5f;
			} else {
				time = 0.9f;
			}
		}else if(from == "left"){
			laneChangeEndState = "RightSide_End";
			GetComponent<Animator> ().Play ("RightSide_Start");
			if (to == "center") {
				time = 0.5f;
			} else {
				time = 0.9f;
			}
		} else {
			if (to == "left") {
				laneChangeEndState = "LeftSide_End";
				GetComponent<Animator> ().Play ("LeftSide_Start");
			} else {
				laneChangeEndState = "RightSide_End";
				GetComponent<Animator> ().Play ("RightSide_Start");
			}
			time = 0.5f;
		}
		iTween.MoveTo (gameObject, iTween.Hash ("position", new Vector3 (value, gameObject.transform.position.y, gameObject.transform.position.z), 
			"easetype", iTween.EaseType.linear, 
			"time", time, 
			"oncomplete", "Completed",
			"oncompletetarget", gameObject));
	}

	void Completed(){
		GetComponent<Animator> ().Play (laneChangeEndState);
	}
	/// <summary>
	/// Arms the proximity check in Update.
	/// </summary>
	public void InvokeLineChange(float speed){
		isLaneChangable = true;
	}

	/// <summary>
	/// Cancels every pending Invoke on this component.
	/// </summary>
	public void CancelInvokes(){
		CancelInvoke ();
	}

	void OnTriggerExit(Collider col){

		// Counts once per car, only for the collider named "player" and only while cheat is off.
		if (!isCloseCallOccured) {
			if (col.GetComponent<Collider> ().name == "player"&& !Player.instance.cheat) {
				CloseCallCountIncrement();
				isCloseCallOccured = true;
				GM.instance.totalCloseCalls++;
				if (LocalAchievements.instance.activeLocalAchievements [1]) {
					// The local achievement needs at least 5 close calls. The platform
					// achievements fire only at exactly 50, 100 or 200 and need a signed-in user.
					if (GM.instance.totalCloseCalls >= 5) {
						if (PlayerPrefs.GetInt (LocalAchievements.instance.completedStatusOfLocalAchievements [1]) == 0) {
							PlayerPrefs.SetInt (LocalAchievements.instance.completedStatusOfLocalAchievements [1], 1);
							LocalAchievements.instance.LocalAchievementUnlocked(1);
							GM.instance.IsAnyOneOfTheAchivementsUnlocked = true;
						}
					}
				}

				if (AchievementsHolder.instance.isAchievementsAreActive) {
					if (Social.localUser.authenticated) {
						if (GM.instance.totalCloseCalls == 50) {
							if (!AchievementsHolder.instance._Make50CloseCallsInSingleRun) { 
								AchievementsHolder.instance.UnlockNormalAchievement ("YOUR_ACHIEVEMENT_ID_50_CLOSE_CALLS");} 
						}
						else if (GM.instance.totalCloseCalls == 100) {
							if (!AchievementsHolder.instance._Make100CloseCallsInSingleRun) {
								AchievementsHolder.instance.UnlockNormalAchievement ("YOUR_ACHIEVEMENT_ID_100_CLOSE_CALLS");
							}
						}
						else if (GM.instance.totalCloseCalls == 200) {
							if (!AchievementsHolder.instance._Make200CloseCallsInSingleRun) {
								AchievementsHolder.instance.UnlockNormalAchievement ("YOUR_ACHIEVEMENT_ID_200_CLOSE_CALLS");
							}
						}
					}
				}
			}
		}
	}

	void CloseCallCountIncrement ()
	{
		// Ignored after death or after this car has crashed. Story mode updates the counter and
		// its UI; time mode passes the car's numeric name to the combo tracker and adds bonus
		// time.
		if (!GM.dead && !isCrashOccured) {
			NitroHandler.instance.gm.GetComponent<GM> ().PlayCloseCallSound ();
			if (GM.instance.gameMode == GM.GameMode.StoryMode) {
				spawner.instance.closeCallCount++;
				spawner.instance.closeCallParent.Play ("CloseCall");
				spawner.instance.closeCallCountText.text = spawner.instance.closeCallCount.ToString ();
			} else if (GM.instance.gameMode == GM.GameMode.TimeMode) {
				spawner.instance.CloseCallCountInRow (int.Parse(gameObject.name));
				GM.instance.GetComponent<TimeModeManager> ().GiveBonusTime ();
			}
			Camera.main.GetComponent<CameraShake> ().ShakeCamera (0.8f, 0.011f);
			spawner.instance.closeCallMiniAnimation.Play ("CloseCall_NearByANimation");
			NitroHandler.instance.IncreaseNitro ();
		}
	}

	void OnDisable(){
	}

}
