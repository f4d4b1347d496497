/*
 * Keeps one instance across scenes that reads the assigned JSON text asset into a key-to-text
 * dictionary at Start and answers lookups from it. isReady becomes true once loading finishes, and
 * StartupManager polls it before leaving the first scene. Any duplicate instance destroys its own
 * GameObject in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager : MonoBehaviour
{
    public static LocalizationManager instance;

    public TextAsset jsonfile;

    private Dictionary<string, string> localizedText;
    private bool isReady = false;
    private string missingTextString = "Localized text not found";

    private void Awake()
    {
        Debug.Log(2);
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        LoadLocalizedText();
    }
    public void LoadLocalizedText()
    {
        localizedText = new Dictionary<string, string>();

        string dataAsJson = jsonfile.ToString();
        LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(dataAsJson);

        for (int i = 0; i < loadedData.items.Length; i++)
        {
            // Dictionary.Add throws on a repeated key, so each key must appear only once in the
            // JSON.
            localizedText.Add(loadedData.items[i].key, loadedData.items[i].value);
        }

        isReady = true;
    }
    public string GetLocalizedValue(string key)
    {
        string result = missingTextString;
        // Call this only after loading, when GetIsReady returns true. Before that the dictionary
        // is null.
        if (localizedText.ContainsKey(key))
        {
            result = localizedText[key];
        }

        return result;
    }

    public bool GetIsReady()
    {
        return isReady;
    }
}
