/*
 * Draws a full-screen background and a styled button sized as fractions of the screen; pressing
 * the button loads build scene 0.
 */
using UnityEngine;

public class credits : MonoBehaviour {

	public float x = 0, y = 0, w = 0, h = 0;
	public GUIStyle backButton;
	public Texture background;

	// Use this for initialization
	void Start () {
	
	}

    private void OnGUI()
    {
        float h = Screen.height;
        float w = Screen.width;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), background);
        // On a 1080x1920 screen the button spans about 587x177 pixels.
        if (GUI.Button(new Rect((w / 4.29f), h / 1.17f, w / 1.84f, h / 10.83f), "", backButton))
        {
            Application.LoadLevel(0);
        }
    }
}
