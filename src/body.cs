/*
 * Turns off gravity on this rigidbody once it touches the object named road.
 */
using UnityEngine;

public class body : MonoBehaviour {

	void OnCollisionEnter(Collision obj) {
		if (obj.gameObject.name == "road") {
			GetComponent<Rigidbody> ().useGravity = false;
		}
	}
}
