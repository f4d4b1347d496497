/*
 * Draws a label-less 400-by-400 button, styled by secretStyle, that opens a code entry window
 * after repeated taps. Six taps open it, counting from zero each time, because the count is held
 * at zero while the window is showing. One code sets the saved coins, another deletes all saved
 * data, and anything else shows an error heading.
 */
using UnityEngine;
public class secretBox : MonoBehaviour
{
	private int turn;
	private bool showBox;
	public GUIStyle secretStyle;

    string openSecretCode = "OPEN_CODE_PLACEHOLDER";
    string heading = string.Empty;
    string text = string.Empty;

    Rect windowRect;
    string lockSecretCode = "RESET_CODE_PLACEHOLDER";
    void Awake()
    {
        windowRect = new Rect(Screen.width / 2 - 200, Screen.height / 2 - 200, 400, 200);
    }
	void OnGUI ()
	{
        if (showBox)
        {
            windowRect = GUI.Window(0, windowRect, dataWindow, "Put Code Here");
            turn = 0;
        }

        if (GUI.Button(new Rect((Screen.width / 2) - 200, 100, 400, 400), "", secretStyle))
        {
            if (turn < 5)
            {
                turn = turn + 1;
            }
            else
            {
                showBox = true;
            }
        }
	}

    void dataWindow(int windowsID)
    {
        if (GUI.Button(new Rect(windowRect.width - 45, 5, 40, 40), "X"))
        {
            showBox = false;
        }

        GUI.Label(new Rect(0, 20, windowRect.width, 30), " Please Put Secret Code ");
        GUI.Label(new Rect(0, 40, windowRect.width, 30), heading);
        text = GUI.TextField(new Rect((windowRect.width / 2) - 150, 60, 300, 40), text);

        if (GUI.Button(new Rect((windowRect.width / 2) - 100, windowRect.height - 65, 200, 60), "OK"))
        {
            if (text == openSecretCode)
            {
                // Overwrites the saved coin total rather than adding to it.
                PlayerPrefs.SetInt("coins", 50000);
                showBox = false;
                turn = 0;
            }
            else if (text == lockSecretCode)
            {
                // Removes every PlayerPrefs key, including the coins and playerNum values that
                // other scripts read.
                PlayerPrefs.DeleteAll();
                showBox = false;
                turn = 0;
            }
            else
            {
                // The typed text is kept, so the player can edit it and try again.
                heading = " Please Provide A Legel Code";
            }
        }

    }
}
