/*
 * Turns the object every frame by a fixed per-frame Euler step.
 */
using UnityEngine;
public class rotatObject : MonoBehaviour {
	public Vector3 speedDirections;

	void LateUpdate ()
	{
		gameObject.transform.Rotate(speedDirections);
	}

}
