/*
 * Spins the object about the up axis, scaled by frame time.
 */
using UnityEngine;

public class objectsRotation : MonoBehaviour {

    public float speed;

	void Update () 
	{
        transform.RotateAround(Vector3.up,speed * Time.deltaTime);
	}
}
