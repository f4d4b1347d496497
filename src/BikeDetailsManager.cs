/*
 * Loads per-bike stats and upgrade data from a JSON file in persistent storage and exposes it as
 * loadedData on the static instance. On first run the bundled jsonfile asset is copied to that
 * file. On later runs the asset's values are laid over loadedData and written back, and only then
 * is the file read. Bike and BikeDetails are the serializable shapes that JsonUtility maps the
 * JSON onto.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System;
using UnityEngine.UI;

[Serializable]
public class BikeDetails
{
    public List<Bike> bikes = new List<Bike>();

    
}

[Serializable]
public class Bike
{
    public int normalSpeed, accelerationSpeed, topSpeed;
    public float normalSpeedVariable, accelerationSpeedVariable, topSpeedVariable;
    public float handling, nitro;
    public float basePowerValue, baseHandlingValue, baseNitroValue;
    public int powerBaseCoins, handlingBaseCoins, nitroBaseCoins;
    public int powerUpgradedCount, handlingUpgradedCount, nitroUpgradedCount;
    /// <summary>
    /// AchievementsHolder_iOS sets this to true after an upgrade increment succeeds for this bike,
    /// and it is saved with the rest of the data.
    /// </summary>
    public bool isAchievementUpdatedForTheBike;
}

public class BikeDetailsManager : MonoBehaviour
{
    public string[] bikeNames = {"Bike1", "Bike2", "Bike3", "Bike4", "Bike5"};

    public TextAsset jsonfile;
    private string filepath;
    [HideInInspector]
    public BikeDetails loadedData;
    public static BikeDetailsManager instance;

    [HideInInspector]
    public string powerUpgradedCount = "PowerUpgradedCount";
    [HideInInspector]
    public string handlingUpgradedCount = "HandlingUpgradedCount";
    [HideInInspector]
    public string nitroUpgradedCount = "NitroUpgradedCount";

    private void Awake()
    {
        Debug.Log("1");
        // Keeps the first instance; any later copy still computes filepath but cannot be reached
        // through instance.
        if(instance == null)
        {
            instance = this;
        }

        filepath = System.IO.Path.Combine(Application.persistentDataPath, "BikeDetails.json");
        Debug.Log("filepath " + filepath);
    }

    // Start is called before the first frame update
    void Start()
    {
        this.GetComponent<AchievementsHolder>().enabled = true;
        
        // The PlayerPrefs key BikeDetails records that the default file was written once.
        // FetchData runs after either branch so that loadedData reflects the file.
        if(!PlayerPrefs.HasKey("BikeDetails"))
        {
           StoreDefaultBikeDetails(); 
           PlayerPrefs.SetInt("BikeDetails",1);
           FetchData();
        }
        else
        {
            OverRideTheJson();
            FetchData();
        }
    }

    public void StoreDefaultBikeDetails()
    {
        File.WriteAllText(filepath,jsonfile.ToString());
    }

    private void FetchData()
    {
        loadedData = JsonUtility.FromJson<BikeDetails>(File.ReadAllText(filepath));
        
    }

    /// <summary>
    /// The file is not read first: every field present in the asset overwrites the matching field
    /// of loadedData in memory, and the result replaces the file.
    /// </summary>
    private void OverRideTheJson()
    {
        JsonUtility.FromJsonOverwrite(jsonfile.ToString(),loadedData);
        File.WriteAllText(filepath,JsonUtility.ToJson(loadedData));
    }

    public string FilePath{ get{ return filepath; } }


}
