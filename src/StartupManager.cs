/*
 * Polls every frame until LocalizationManager has loaded its text, then loads mainMenu, so menus
 * never read translations early.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartupManager : MonoBehaviour
{
    // Start is called before the first frame update
    IEnumerator Start()
    {
        while (!LocalizationManager.instance.GetIsReady())
        {
            yield return null;
        }

        SceneManager.LoadScene("mainMenu");
    }

}
