/*
 * Draws an animated icon with a text value beneath it, using immediate-mode GUI at one of six
 * screen anchors. Update chooses the texture frame from the clock, and OnGUI draws both boxes on
 * each GUI pass. currentValue is shown as it stands, so callers change it to update the number.
 */
using UnityEngine;
using UnityEngine.UI;

public class CountingGUI : MonoBehaviour {


    public Texture[] textures;
    public GUIStyle emptyStyle,UiBox, IntBox;
    Texture currentTexture;
    public Text NewUIText;
    public positions Positions = positions.Right_100;
    public bool showLogo = true;
    public Vector2 size = new Vector2(60, 60);
    public Vector2 offset = new Vector2(0, 0);

    public bool isAinmate = true;
    public float framesPerSecond = 5.0f;
    public string currentValue = "0";

    public enum positions
    {
        Left_100,
        Right_100,
        TopRight,
        TopLeft,
        BottomRight,
        BottomLeft
    }
    void Start () {
    }

    // Update is called once per frame
    void Update () {

        if (isAinmate == true)
        {
            // The frame comes from elapsed time, not from frame count. With framesPerSecond 5 and
            // 4 textures, Time.time 2.3 gives 11.5, which modulo 4 is 3.5, so textures[3] is
            // shown. textures needs at least one entry.
            float index = Time.time * framesPerSecond;
            index = index % textures.Length;
            currentTexture = textures[Mathf.FloorToInt(index)];
        }
        else
        {
            currentTexture = textures[0];
        }
    }
    void OnGUI()
    {
        if (showLogo)
        {
            // Right anchors sit size.x plus 10 px in from the right edge: with a width of 1080 and
            // size 60, x is 1010. The value box is half the icon's height and starts just below
            // it, for example the icon at y 80 and the value at y 140 with height 30.
            if (Positions == positions.Right_100)
            {
                GUI.Box(new Rect(Screen.width - size.x + offset.x - 10, 80 + offset.y, size.x, size.y), currentTexture, UiBox);
                GUI.Box(new Rect((Screen.width - size.x + offset.x - 10)  , size.y + 80  + offset.y, size.x, size.y / 2), (currentValue).ToString(), IntBox);
            }
            else if (Positions == positions.TopRight)
            {
                GUI.Box(new Rect(Screen.width - size.x + offset.x - 10, 10 + offset.y, size.x, size.y), currentTexture, UiBox);
                GUI.Box(new Rect(Screen.width - size.x + offset.x - 10 , (size.y + offset.y)+10 , size.x, size.y / 2), (currentValue).ToString(), IntBox);
            }
            else if (Positions == positions.TopLeft)
            {
                GUI.Box(new Rect(10 + offset.x, 10 + offset.y, size.x, size.y), currentTexture, UiBox);
                GUI.Box(new Rect( 10 + offset.x , (size.y + offset.y)+10 , size.x, size.y / 2), (currentValue).ToString(), IntBox);
            }
            else if (Positions == positions.BottomRight)
            {
                // Bottom anchors place the icon 1.5 icon heights plus 10 px above the bottom, so
                // the value box ends 10 px above the screen's bottom edge.
                GUI.Box(new Rect(Screen.width - size.x + offset.x - 10, Screen.height - size.y * 1.5f + offset.y - 10, size.x, size.y), currentTexture, UiBox);
                GUI.Box(new Rect(Screen.width - size.x + offset.x - 10, Screen.height - size.y / 2 + offset.y - 10, size.x, size.y / 2), (currentValue).ToString(), IntBox);
            }
            else if (Positions == positions.BottomLeft)
            {
                GUI.Box(new Rect(10 + offset.x, Screen.height - size.y * 1.5f + offset.y - 10, size.x, size.y), currentTexture, UiBox);
                GUI.Box(new Rect(10 + offset.x, Screen.height - size.y / 2 + offset.y - 10, size.x, size.y / 2), (currentValue).ToString(), IntBox);
            }
            else
            {
                // Left_100 has no branch of its own and lands here, mirroring Right_100 on the
                // left edge.
                GUI.Box(new Rect(10 + offset.x , 80 + offset.y, size.x, size.y), currentTexture, UiBox);
                GUI.Box(new Rect(10 + offset.x , size.y + 80+offset.y, size.x, size.y / 2), (currentValue).ToString(), IntBox);
            }
        }
    }

}
