/*
 * Draws a full-screen texture through IMGUI, moving its alpha toward 0 or 1 at fadeSpeed per
 * unscaled second. Alpha starts at 1 and falls, and each level load sets the direction back to
 * falling.
 */
using UnityEngine;

public class Fading : MonoBehaviour
{
    public Texture2D fadeOutTexture;
    public float fadeSpeed = 0.8f;
    int drawDepth = -1000;
    float alpha = 1.0f;
    int fadeDir = -1;        

    void Awake()
    {
        Debug.Log(3);
    }

    void OnGUI()
    {
        // At 0.8, a full fade takes 1.25 seconds regardless of Time.timeScale.
        alpha += fadeDir * fadeSpeed * Time.unscaledDeltaTime;
        alpha = Mathf.Clamp01(alpha);
        GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
        GUI.depth = drawDepth;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
    }

    public float BeginFade(int direction)
    {
        fadeDir = direction;
        return (fadeSpeed);
    }

    void OnLevelWasLoaded()
    {
        BeginFade(-1);
    }
}
