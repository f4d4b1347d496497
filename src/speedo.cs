/*
 * Points the needle transform at the angle for the current speed, recalculated on every GUI event.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
public class speedo : MonoBehaviour
{
	public Texture2D dialTex,needleTex;
	public Vector2 dialPos,dialSize;
	public float topSpeed,stopAngle,topSpeedAngle;
	public Transform needle;
	public float speed;

    void OnGUI()
    {
		float ww = Screen.width;
		float wh = Screen.height;
		dialSize=new Vector2(ww/4.3f, wh/2.9f);
		dialPos = new Vector2((ww/1.4f), wh/1.68f);
		float nSpeed = speed / topSpeed;
   
		// Lerp clamps speed over topSpeed to the range 0 to 1. Example: 100 of 200 with angles 0
		// and 240 gives 120, which is applied as a Z rotation of -120.
		float nAngle = Mathf.Lerp(stopAngle,topSpeedAngle,nSpeed);
		needle.eulerAngles = new Vector3(0f,0f,-nAngle);
    }
	void Update(){
    }
}
