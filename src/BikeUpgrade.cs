/*
 * Lets the player spend gems from preferences to raise the selected bike's power, handling and
 * nitro, changing the shared bike records held by BikeDetailsManager.instance.loadedData. Each
 * purchase first writes the new level count to preferences, then changes the bike record, then
 * writes the whole record set to the JSON file and redraws the panel. Awake uses those preference
 * counts to rebuild upgrades that the loaded JSON shows as zero, and Start and losing focus save
 * and redraw again. BikeDetailsManager must already have loaded its data before Awake runs, and
 * refForBikeSelectionScript.SelectedBike is a 1-based bike number throughout.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using UnityEngine.SocialPlatforms;
public class BikeUpgrade : MonoBehaviour
{
    [Header("Values for bike upgradable items ")]
    public float speed;
    public float handling;
    public float nitro;
    /// <summary>
    /// Added to the gem cost of an attribute after each level, so with a cost of 100 and an
    /// increment of 50 the next level costs 150.
    /// </summary>
    public int baseIncrementAfterUpgrade;
    [Header("Base Slider Value")]
    public float baseValue;
    /// <summary>
    /// Each filler's children are bar segment Images; FillTheBars fills them and BikeUpgradeValues
    /// clears them.
    /// </summary>
    public GameObject powerFiller;
    public GameObject handlingFiller;
    public GameObject nitroFiller;
    /// <summary>
    /// The parent of each cost text sits under the upgrade Button, whose child 1 is a "+5" label
    /// and child 2 is shown once the attribute is maxed.
    /// </summary>
    public Text powerValue;
    public Text handlingValue;
    public Text nitroValue;

    public Text powerValue_Coins;
    public Text handlingValue_Coins;
    public Text nitroValue_Coins;

    public playerSelect refForBikeSelectionScript;

    public Sprite upgradeFinished;
    public Sprite normalSprite;

    string filepath;
    string data;

    #region Singleton
    public static BikeUpgrade instance;
    #endregion

    private void Awake()
    {
        // Set on every Awake, so the most recently woken instance is the one other code reaches.
        instance = this;

        int savedCount = 0;

        // Index i is 0-based and is used both for bikeNames and loadedData.bikes, so the two
        // arrays must line up.
        for (int i = 0; i < BikeDetailsManager.instance.bikeNames.Length; i++)
        {

            // The preference key joins the bike name with BikeDetailsManager's powerUpgradedCount
            // field as it stands.
            if (PlayerPrefs.HasKey(BikeDetailsManager.instance.bikeNames[i] + BikeDetailsManager.instance.powerUpgradedCount))
            {

                Debug.Log("Bike Names " + BikeDetailsManager.instance.bikeNames[i]);
                savedCount = PlayerPrefs.GetInt(BikeDetailsManager.instance.bikeNames[i] + BikeDetailsManager.instance.powerUpgradedCount);

                // Replays only when the JSON count is zero and differs from the saved count; with
                // 2 saved and 0 loaded, UpdateTopSpeed runs twice, giving count 2, bar value +20
                // and cost raised twice. A nonzero JSON count always wins over preferences.
                if (savedCount != BikeDetailsManager.instance.loadedData.bikes[i].powerUpgradedCount && BikeDetailsManager.instance.loadedData.bikes[i].powerUpgradedCount == 0)
                    for (int j = 0; j < savedCount; j++)
                        UpdateTopSpeed(i);

            }


            if (PlayerPrefs.HasKey(BikeDetailsManager.instance.bikeNames[i] + BikeDetailsManager.instance.handlingUpgradedCount))
            {

                savedCount = PlayerPrefs.GetInt(BikeDetailsManager.instance.bikeNames[i] + BikeDetailsManager.instance.handlingUpgradedCount);

                if (savedCount != BikeDetailsManager.instance.loadedData.bikes[i].handlingUpgradedCount && BikeDetailsManager.instance.loadedData.bikes[i].handlingUpgradedCount == 0)
                    for (int j = 0; j < savedCount; j++)
                        UpdateHandling(i);

            }


            if (PlayerPrefs.HasKey(BikeDetailsManager.instance.bikeNames[i] + BikeDetailsManager.instance.nitroUpgradedCount))
            {

                savedCount = PlayerPrefs.GetInt(BikeDetailsManager.instance.bikeNames[i] + BikeDetailsManager.instance.nitroUpgradedCount);

                if (savedCount != BikeDetailsManager.instance.loadedData.bikes[i].nitroUpgradedCount && BikeDetailsManager.instance.loadedData.bikes[i].nitroUpgradedCount == 0)
                    for (int j = 0; j < savedCount; j++)
                        UpdateNitro(i);

            }


        }

    }

    void Start()
    {

        // filepath must be set before StoreUpgradedDataToJson writes to it, so this order is
        // needed.
        filepath = BikeDetailsManager.instance.FilePath;

        // Saves any upgrades Awake replayed and draws the panel for the bike selected at start.
        StoreUpgradedDataToJson();

    }

    void Update()
    {

    }

    void OnApplicationFocus(bool status)
    {
        // Saves only when focus is lost, not when it returns.
        if (!status)
        {
            StoreUpgradedDataToJson();
        }
    }

    /// <summary>
    /// value is the 1-based bike number, so every record is read at value - 1.
    /// </summary>
    public void BikeUpgradeValues(int value)
    {
        // Clears all segments before FillTheBars adds to them, since FillTheBars only adds fill.
        // The loop uses powerFiller's child count for all three bars, so the other two need at
        // least as many children.
        for (int i = 0; i < powerFiller.transform.childCount; i++)
        {
            powerFiller.transform.GetChild(i).GetComponent<Image>().fillAmount = 0;
            handlingFiller.transform.GetChild(i).GetComponent<Image>().fillAmount = 0;
            nitroFiller.transform.GetChild(i).GetComponent<Image>().fillAmount = 0;

        }
        // At three levels the cost is hidden, the button disabled and child 2 shown; this is what
        // keeps a bike from going past three levels, as the Change methods do not check the count.
        if (BikeDetailsManager.instance.loadedData.bikes[value - 1].powerUpgradedCount == 3)
        {
            powerValue_Coins.transform.parent.gameObject.SetActive(false);
            powerValue_Coins.transform.parent.parent.GetComponent<Button>().interactable = false;
            powerValue_Coins.transform.parent.parent.GetChild(2).gameObject.SetActive(true);

        }
        else
        {
            powerValue_Coins.text = BikeDetailsManager.instance.loadedData.bikes[value - 1].powerBaseCoins.ToString();

            powerValue_Coins.transform.parent.parent.GetChild(1).GetComponent<Text>().text = "+5";

            powerValue_Coins.transform.parent.parent.GetComponent<Button>().interactable = true;
            powerValue_Coins.transform.parent.parent.GetChild(2).gameObject.SetActive(false);
            powerValue_Coins.transform.parent.gameObject.SetActive(true);
        }

        if (BikeDetailsManager.instance.loadedData.bikes[value - 1].handlingUpgradedCount == 3)
        {
            handlingValue_Coins.transform.parent.gameObject.SetActive(false);
            handlingValue_Coins.transform.parent.parent.GetComponent<Button>().interactable = false;
            handlingValue_Coins.transform.parent.parent.GetChild(2).gameObject.SetActive(true);

        }
        else
        {
            handlingValue_Coins.text = BikeDetailsManager.instance.loadedData.bikes[value - 1].handlingBaseCoins.ToString();

            handlingValue_Coins.transform.parent.parent.GetChild(1).GetComponent<Text>().text = "+5";

            handlingValue_Coins.transform.parent.parent.GetComponent<Button>().interactable = true;
            handlingValue_Coins.transform.parent.parent.GetChild(2).gameObject.SetActive(false);
            handlingValue_Coins.transform.parent.gameObject.SetActive(true);
        }


        if (BikeDetailsManager.instance.loadedData.bikes[value - 1].nitroUpgradedCount == 3)
        {
            nitroValue_Coins.transform.parent.gameObject.SetActive(false);
            nitroValue_Coins.transform.parent.parent.GetComponent<Button>().interactable = false;
            nitroValue_Coins.transform.parent.parent.GetChild(2).gameObject.SetActive(true);
        }
        else
        {
            nitroValue_Coins.text = BikeDetailsManager.instance.loadedData.bikes[value - 1].nitroBaseCoins.ToString();

            nitroValue_Coins.transform.parent.parent.GetChild(1).GetComponent<Text>().text = "+5";

            nitroValue_Coins.transform.parent.parent.GetComponent<Button>().interactable = true;
            nitroValue_Coins.transform.parent.parent.GetChild(2).gameObject.SetActive(false);
            nitroValue_Coins.transform.parent.gameObject.SetActive(true);

        }

        // Fires only for bikes other than 1 and 2, with all three attributes at three levels,
        // achievements active, the local user signed in, this bike not yet marked as counted and
        // _Upgrade3Bikes still false.
        if (BikeDetailsManager.instance.loadedData.bikes[value - 1].nitroUpgradedCount == 3 && BikeDetailsManager.instance.loadedData.bikes[value - 1].handlingUpgradedCount == 3 && BikeDetailsManager.instance.loadedData.bikes[value - 1].powerUpgradedCount == 3 && AchievementsHolder.instance.isAchievementsAreActive && value != 1 && value != 2 && Social.localUser.authenticated && !BikeDetailsManager.instance.loadedData.bikes[value - 1].isAchievementUpdatedForTheBike && !AchievementsHolder.instance._Upgrade3Bikes)
        {
            AchievementsHolder.instance.UnlockIncrementalAchievements("ACHIEVEMENT_ID_PLACEHOLDER", 1, value);
        }

        // Bar values start from the record's base values and grow by 10 per level, so the number
        // of lit half-segments follows the level.
        FillTheBars(powerFiller, BikeDetailsManager.instance.loadedData.bikes[value - 1].basePowerValue);
        FillTheBars(handlingFiller, BikeDetailsManager.instance.loadedData.bikes[value - 1].baseHandlingValue);
        FillTheBars(nitroFiller, BikeDetailsManager.instance.loadedData.bikes[value - 1].baseNitroValue);

        // Writes the level as "n/3" into the Text two parents above the filler.
        powerFiller.transform.parent.parent.GetChild(1).GetComponent<Text>().text = BikeDetailsManager.instance.loadedData.bikes[value - 1].powerUpgradedCount.ToString() + "/3";

        handlingFiller.transform.parent.parent.GetChild(1).GetComponent<Text>().text = BikeDetailsManager.instance.loadedData.bikes[value - 1].handlingUpgradedCount.ToString() + "/3";

        nitroFiller.transform.parent.parent.GetChild(1).GetComponent<Text>().text = BikeDetailsManager.instance.loadedData.bikes[value - 1].nitroUpgradedCount.ToString() + "/3";


    }
    public void ChangeSpeed()
    {

        playerSelect.instance.GetComponent<AudioSource>().PlayOneShot(playerSelect.instance.buttonClicked);

        // The purchase needs strictly more gems than the cost, so 100 gems cannot buy a 100-gem
        // level.
        if (PlayerPrefs.GetInt("gems") > BikeDetailsManager.instance.loadedData.bikes[refForBikeSelectionScript.SelectedBike - 1].powerBaseCoins)
        {

            PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - BikeDetailsManager.instance.loadedData.bikes[refForBikeSelectionScript.SelectedBike - 1].powerBaseCoins);

            // UpgradeCount runs before UpdateTopSpeed because it stores the current count plus
            // one; calling it afterwards would save one level too many.
            UpgradeCount("TopSpeed");
            UpdateTopSpeed(refForBikeSelectionScript.SelectedBike - 1);
            StoreUpgradedDataToJson();
        }
        else
        {
            // With too few gems nothing is changed or saved.
            MNUseExample.instance.NotEnoughCoinsForBikeUpgrade();
        }
    }
    public void ChangeHandling()
    {
        playerSelect.instance.GetComponent<AudioSource>().PlayOneShot(playerSelect.instance.buttonClicked);

        if (PlayerPrefs.GetInt("gems") > BikeDetailsManager.instance.loadedData.bikes[refForBikeSelectionScript.SelectedBike - 1].handlingBaseCoins)
        {

            PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - BikeDetailsManager.instance.loadedData.bikes[refForBikeSelectionScript.SelectedBike - 1].handlingBaseCoins);

            UpgradeCount("Handling");
            UpdateHandling(refForBikeSelectionScript.SelectedBike - 1);
            StoreUpgradedDataToJson();
        }
        else
        {
            MNUseExample.instance.NotEnoughCoinsForBikeUpgrade();
        }
    }
    public void Changenitro()
    {
        playerSelect.instance.GetComponent<AudioSource>().PlayOneShot(playerSelect.instance.buttonClicked);
        if (PlayerPrefs.GetInt("gems") > BikeDetailsManager.instance.loadedData.bikes[refForBikeSelectionScript.SelectedBike - 1].nitroBaseCoins)
        {


            PlayerPrefs.SetInt("gems", PlayerPrefs.GetInt("gems") - BikeDetailsManager.instance.loadedData.bikes[refForBikeSelectionScript.SelectedBike - 1].nitroBaseCoins);

            UpgradeCount("Nitro");
            UpdateNitro(refForBikeSelectionScript.SelectedBike - 1);
            StoreUpgradedDataToJson();
        }
        else
        {
            MNUseExample.instance.NotEnoughCoinsForBikeUpgrade();
        }
    }

    void UpdateTopSpeed(int selectedBikeNum)
    {
        Debug.Log("UpdateTopSpeed " + selectedBikeNum);
        // The same steps are replayed from Awake, so they must stay free of side effects beyond
        // this record.
        BikeDetailsManager.instance.loadedData.bikes[selectedBikeNum].powerUpgradedCount++;
        BikeDetailsManager.instance.loadedData.bikes[selectedBikeNum].topSpeedVariable += speed;
        BikeDetailsManager.instance.loadedData.bikes[selectedBikeNum].basePowerValue += 10;
        // Only the power upgrade also raises topSpeed by a fixed 5, apart from the inspector
        // amount in speed.
        BikeDetailsManager.instance.loadedData.bikes[selectedBikeNum].topSpeed += 5;
        BikeDetailsManager.instance.loadedData.bikes[selectedBikeNum].powerBaseCoins += baseIncrementAfterUpgrade;
    }
    void UpdateHandling(int selectedBikeNum)
    {
        BikeDetailsManager.instance.loadedData.bikes[selectedBikeNum].handlingUpgradedCount++;
        BikeDetailsManager.instance.loadedData.bikes[selectedBikeNum].handling += handling;
        BikeDetailsManager.instance.loadedData.bikes[selectedBikeNum].baseHandlingValue += 10;
        BikeDetailsManager.instance.loadedData.bikes[selectedBikeNum].handlingBaseCoins += baseIncrementAfterUpgrade;
    }
    void UpdateNitro(int selectedBikeNum)
    {
        BikeDetailsManager.instance.loadedData.bikes[selectedBikeNum].nitroUpgradedCount++;
        BikeDetailsManager.instance.loadedData.bikes[selectedBikeNum].nitro += nitro;
        BikeDetailsManager.instance.loadedData.bikes[selectedBikeNum].baseNitroValue += 10;
        BikeDetailsManager.instance.loadedData.bikes[selectedBikeNum].nitroBaseCoins += baseIncrementAfterUpgrade;
    }

    /// <summary>
    /// Keeps preferences as a second store of level counts that Awake can use to rebuild levels
    /// when the JSON shows none. Any string other than the three names does nothing.
    /// </summary>
    void UpgradeCount(string upgradingAttribute)
    {

        if (upgradingAttribute == "TopSpeed")
        {

            // Stores the count the bike will have once the upgrade is applied, e.g. 1 when the
            // record still shows 0.
            PlayerPrefs.SetInt(BikeDetailsManager.instance.bikeNames[refForBikeSelectionScript.SelectedBike - 1] + BikeDetailsManager.instance.powerUpgradedCount, BikeDetailsManager.instance.loadedData.bikes[refForBikeSelectionScript.SelectedBike - 1].powerUpgradedCount + 1);

            Debug.Log("Value " + PlayerPrefs.GetInt(BikeDetailsManager.instance.bikeNames[refForBikeSelectionScript.SelectedBike - 1] + BikeDetailsManager.instance.powerUpgradedCount));
        }

        else if (upgradingAttribute == "Handling")
        {
            PlayerPrefs.SetInt(BikeDetailsManager.instance.bikeNames[refForBikeSelectionScript.SelectedBike - 1] + BikeDetailsManager.instance.handlingUpgradedCount, BikeDetailsManager.instance.loadedData.bikes[refForBikeSelectionScript.SelectedBike - 1].handlingUpgradedCount + 1);
        }

        else if (upgradingAttribute == "Nitro")
        {
            PlayerPrefs.SetInt(BikeDetailsManager.instance.bikeNames[refForBikeSelectionScript.SelectedBike - 1] + BikeDetailsManager.instance.nitroUpgradedCount, BikeDetailsManager.instance.loadedData.bikes[refForBikeSelectionScript.SelectedBike - 1].nitroUpgradedCount + 1);

        }

    }

    /// <summary>
    /// Serializes the whole loadedData, not just the selected bike, and replaces the file's
    /// contents each time.
    /// </summary>
    public void StoreUpgradedDataToJson()
    {
        data = JsonUtility.ToJson(BikeDetailsManager.instance.loadedData);
        File.WriteAllText(filepath, data);

        // Every save ends with a redraw, so each purchase refreshes costs, bars and level text
        // with no separate call.
        BikeUpgradeValues(refForBikeSelectionScript.SelectedBike);
    }
    void FillTheBars(GameObject _gameObject, float value)
    {
        // The float is cast to int before dividing, so 35.7 gives 3 steps.
        int count = (int)value / 10;
        int j = 0;

        // Each step adds half a fill to segment j, moving on after every second step; with value
        // 30 the steps give segment 0 a full fill and segment 1 a half fill.
        for (int i = 1; i <= count; i++)
        {

            _gameObject.transform.GetChild(j).GetComponent<Image>().fillAmount += 0.5f;

            if (i % 2 == 0)
                j++;

        }

    }

}
