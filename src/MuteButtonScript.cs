/*
 * Mirrors a saved sound setting onto the global audio pause and the button sprite, and flips the
 * setting on each press. The PlayerPrefs key audioLis stores 1 for sound on and 0 for muted, and
 * it defaults to 1 on first run. InitSound reads the key back after every change, which keeps the
 * key, the field, the sprite and AudioListener.pause in step. Each press also logs an analytics
 * event.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase;
using Firebase.Analytics;

public class MuteButtonScript : MonoBehaviour
{
    private int audioLis;

    public Button button;
    /// <summary>
    /// Indexed by audioLis: element 0 is shown when muted and element 1 when sound is on, so the
    /// array needs at least two sprites.
    /// </summary>
    public Sprite[] volumeButtons;

    private void Awake()
    {
        if (!PlayerPrefs.HasKey("audioLis"))
        {
            PlayerPrefs.SetInt("audioLis", 1);
            
        }
        InitSound();
    }
    private void InitSound()
    {
        audioLis = PlayerPrefs.GetInt("audioLis");
        button.gameObject.GetComponent<Image>().sprite = volumeButtons[audioLis];
        if (isMute())
        {
            AudioListener.pause = true;
        }
        else
        {
            AudioListener.pause = false;
        }
    }
    /// <summary>
    /// Any stored value other than 1 counts as muted.
    /// </summary>
    private bool isMute()
    {
        bool check = false;
        if (audioLis == 1)
        {
            check = false;
        }
        else
        {
            check = true;
        }
        return check;
    }
    public void MuteButton()
    {
        
        // When currently muted, this logs soundoffButtonClicked and stores 1 (sound on). Otherwise
        // it logs soundOnButtonClicked and stores 0.
        if (isMute())
        {
            Parameter[] Items_Parameters = new Parameter[] {

            new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId ,FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
            new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId ,FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
            new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount ,FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue)
            };

            FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.soundoffButtonClicked, parameters: Items_Parameters);
            PlayerPrefs.SetInt("audioLis", 1);
        }
        else
        {


            Parameter[] Items_Parameters = new Parameter[] {

            new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.userId ,FirebaseEventDecider.firebaseEventDeciderInstance.userIdValue),
            new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionId ,FirebaseEventDecider.firebaseEventDeciderInstance.sessionIdValue),
            new Parameter (FirebaseEventDecider.firebaseEventDeciderInstance.sessionCount ,FirebaseEventDecider.firebaseEventDeciderInstance.sessionCountValue)
            };

            FirebaseAnalytics.LogEvent(FirebaseEventDecider.firebaseEventDeciderInstance.soundOnButtonClicked, parameters: Items_Parameters);
            PlayerPrefs.SetInt("audioLis", 0);
        }

        // Reapplies the new value. Without this call, the pause flag and the sprite would keep
        // showing the old state.
        InitSound();
    }


    
}
