/*
 * Works as a chase camera. Each LateUpdate it eases its yaw and height toward the target's, then
 * places itself distance units behind the target along the eased yaw. Running in LateUpdate means
 * it follows the position the target reached this frame.
 */
using UnityEngine;

public class MySmoothFollow : MonoBehaviour {

	public Transform target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	
	
	[AddComponentMenu("Camera-Control/My Smooth Follow")]
	
	void LateUpdate () {
		
		
		
		if (!target)
		{
			 return;
		}
		
		
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		
		// Only yaw is used, so the target's pitch and roll never tilt the offset.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,
		                                 currentHeight,
		                                 transform.position.z);
	}
}
