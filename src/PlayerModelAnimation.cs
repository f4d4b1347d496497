/*
 * Plays one rider pose when the object starts. In scene index 1 the pose is chosen by the parent's
 * name; in scene index 2 it is chosen by the saved "playerNum" and GM.dead. Other scenes or
 * unmatched values leave the Animator as it is.
 */
using UnityEngine;

public class PlayerModelAnimation : MonoBehaviour {
	
	void Start ()
	{
		// The parent's name selects the pose, not this object's own name.
		PlayerAnimation (gameObject.transform.parent.name);
	}
	
	void PlayerAnimation (string name)
	{
		if (Application.loadedLevel == 1) {
			//Name of Gameobject is same as number of animation we need to play
			if (name == "Player3") {
				gameObject.GetComponent <Animator>().Play ("RoyalBikeStand");
			} else if (name == "Player4") {
				gameObject.GetComponent <Animator>().Play ("RacebikeStand");
			} else if (name == "Player5") {
				gameObject.GetComponent <Animator>().Play ("HarleyRiderSit");
			}
		} else if (Application.loadedLevel == 2) {
			// A missing key reads as 0, which matches no branch.
			int playerNum = PlayerPrefs.GetInt ("playerNum");
			if (playerNum == 3) {
				// GM.dead is read only here at Start, so a later death does not switch the pose.
				if (!GM.dead) {
					gameObject.GetComponent <Animator>().SetBool ("Royal", true);
					gameObject.GetComponent <Animator>().Play ("RoyalBikeStand");
				} else {
					gameObject.GetComponent <Animator>().Play ("RoyalBikeSit");
				}
			} else if (playerNum == 4) {
				if (!GM.dead) {
					gameObject.GetComponent <Animator>().SetBool ("Racebike", true);
					gameObject.GetComponent <Animator>().Play ("RacebikeStand");
				} else {
					gameObject.GetComponent <Animator>().Play ("RacebikeSit");
				}
			} else if (playerNum == 5) {
				if (!GM.dead) {
					gameObject.GetComponent <Animator>().SetBool ("Harley", true);
					gameObject.GetComponent <Animator>().Play ("HarleyRiderStand");
				} else {
					gameObject.GetComponent <Animator>().Play ("HarleyRiderSit");
				}
			}
		}
	}
}
