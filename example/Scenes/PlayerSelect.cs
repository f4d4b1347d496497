/*
 * The "playerSelect" scene (build index 1): the five bikes with their riders, the unlock panel, the
 * upgrade bars and buttons (BikeUpgrade), the game mode window with the endless and time sub-modes,
 * the window transition Animator and the store window, each button wired to its handler.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the bike selection scene at runtime by creating a SCRIPT object that carries a
    /// playerSelect component and filling that component's fields with clips, scene objects, texts
    /// and buttons, each button wired to a handler on playerSelect or on BikeUpgrade. playerSelect
    /// and BikeUpgrade are given references to each other. Bar and Cost build each upgrade bar and
    /// button in a fixed child order, and Sprites loads the four default or clicked sprites of a
    /// sub-mode set by name. The store window is built last and linked back to the scene script.
    /// </summary>
    public static class PlayerSelect
    {
        /// <summary>
        /// The length of this array sets how many time sub-mode buttons are built, and each
        /// position becomes that button's number, from 1 to 4.
        /// </summary>
        static readonly string[] timeSubModes = { "Beginner", "Novice", "Intermediate", "Expert" };

        public static void Build()
        {
            // Adds this scene's own Music object through the same helper that the startup scene
            // uses.
            Startup.Music();
            var script = Example.Build.Object("SCRIPT");
            script.AddComponent<AudioSource>();
            // The AudioSource is added before playerSelect so the component already has one on its
            // object.
            var select = script.AddComponent<playerSelect>();
            select.buttonClicked = Example.Build.Clip("buttonClicked");
            select.closeButton = Example.Build.Clip("closeButton");
            select.bonusClaimed = Example.Build.Clip("bonusClaimed");
            select.transistionOfWindows = Example.Build.Object<Animator>("Transition");
            select.platform = Example.Build.Object("Platform");

            select.playersParent = Example.Build.Object("Players");
            // Builds Player1 to Player5 under Players, each with a Rider child that holds the
            // Animator and PlayerModelAnimation.
            for (int i = 1; i <= 5; i++)
            {
                var rider = Example.Build.Object("Rider", Example.Build.Object("Player" + i, select.playersParent));
                rider.AddComponent<Animator>();
                rider.AddComponent<PlayerModelAnimation>();
            }

            var canvas = Example.Build.Object("Canvas");
            select.totalCoinText = Example.Build.Text("TotalCoins", canvas, "0");
            Example.Build.Button("Back", canvas, select.BackButton);
            Example.Build.Button("Store", canvas, select.EnableStoreWindow);
            select.prevOfBikeSelection = Example.Build.Button("Previous", canvas, select.PreviousButton);
            select.nextOfBikeSelection = Example.Build.Button("Next", canvas, select.NextButton);
            // The Select button goes under the platform object, not the canvas.
            Example.Build.Button("Select", select.platform, select.NextButtonClicked);

            select.unlockBG = Example.Build.Object("UnlockBG", canvas, false);
            Example.Build.Text("Locked", select.unlockBG, "Locked");
            // The Price text is created as a child of the Unlock button's object, not of the
            // unlock panel.
            Example.Build.Text("Price", Example.Build.Button("Unlock", select.unlockBG, select.UnlockBikesPressed).gameObject);

            var upgrade = Example.Build.Object<BikeUpgrade>("BikeUpgrade", canvas);
            // Each script gets a reference to the other, so the two can call each other.
            select.refForBikeUpgradeScript = upgrade;
            upgrade.refForBikeSelectionScript = select;
            upgrade.speed = 2f;
            upgrade.handling = 1f;
            upgrade.nitro = 0.05f;
            upgrade.baseIncrementAfterUpgrade = 500;
            upgrade.baseValue = 20f;
            select.UpgradeBars = Example.Build.Object("UpgradeBars", canvas);
            // Bar returns the filler, not the bar, so powerFiller points at the object that holds
            // the five segments.
            upgrade.powerFiller = Bar("Power", select.UpgradeBars);
            upgrade.handlingFiller = Bar("Handling", select.UpgradeBars);
            upgrade.nitroFiller = Bar("Nitro", select.UpgradeBars);
            select.UpgradeButtons = Example.Build.Object("UpgradeButtons", canvas);
            // Cost returns the coin Text inside the button, and the button itself calls
            // ChangeSpeed.
            upgrade.powerValue_Coins = Cost("Power", select.UpgradeButtons, upgrade.ChangeSpeed);
            upgrade.handlingValue_Coins = Cost("Handling", select.UpgradeButtons, upgrade.ChangeHandling);
            upgrade.nitroValue_Coins = Cost("Nitro", select.UpgradeButtons, upgrade.Changenitro);

            var modes = Example.Build.Object("GameModeWindow", canvas);
            // Each mode button sits under its glow Image. Its Image is kept for the sprite swap,
            // and a click passes 0 for endless or 1 for time.
            select.endLessModeImage = Example.Build.Button("EndlessMode", Example.Build.Image("EndlessModeGlow", modes).gameObject, () => select.GameModeImagesClicked(0)).GetComponent<Image>();
            select.timeModeImage = Example.Build.Button("TimeMode", Example.Build.Image("TimeModeGlow", modes).gameObject, () => select.GameModeImagesClicked(1)).GetComponent<Image>();
            Example.Build.Button("BackGameMode", modes, select.BackButtonClickedInGameModeWindow);
            select.nextButtonGameMode = Example.Build.Button("NextGameMode", modes, select.NextButtonInGameModeClicked).gameObject;
            select.playButtonGameMode = Example.Build.Button("PlayGameMode", modes, select.RaceButton).gameObject;

            var subModes = Example.Build.Object("SubModeWindow", canvas);
            select.subMenuParent = subModes.transform;
            select.EndlessMode_SubModeScreen = Example.Build.Object("EndlessSubModes", subModes);
            // The four slots line up with the sprite arrays built below. Only slots 0 and 3 are
            // buttons, passing 1 and 4. Slots 1 and 2 are images built with the flag false and
            // have no click handler.
            select.subModes_EndlessMode = new[]
            {
                Example.Build.Button("EndlessPlain", select.EndlessMode_SubModeScreen, () => select.ChangeSubModeSpritesforEndlessMode(1)).GetComponent<Image>(),
                Example.Build.Image("EndlessSubMode2", select.EndlessMode_SubModeScreen, false),
                Example.Build.Image("EndlessSubMode3", select.EndlessMode_SubModeScreen, false),
                Example.Build.Button("EndlessCopCar", select.EndlessMode_SubModeScreen, () => select.ChangeSubModeSpritesforEndlessMode(4)).GetComponent<Image>()
            };
            // Loads endlessSubMode1 to endlessSubMode4, indexed like subModes_EndlessMode.
            select.defaultImagesOfSubModes_EndlessMode = Sprites("endless", "");
            select.clickedImagesOfSubModes_EndlessMode = Sprites("endless", "Clicked");
            select.TimerMode_SubModeScreen = Example.Build.Object("TimeSubModes", subModes);
            select.subModes = new Image[timeSubModes.Length];
            for (int i = 0; i < timeSubModes.Length; i++)
            {
                // Copies i inside the loop so each lambda captures its own number. A lambda that
                // captured i itself would see its final value. For example, "Intermediate" (i = 2)
                // calls SubMenuOfTimeModeClicked(3).
                int value = i + 1;
                select.subModes[i] = Example.Build.Button(timeSubModes[i], select.TimerMode_SubModeScreen, () => select.SubMenuOfTimeModeClicked(value)).GetComponent<Image>();
                // The flag is i > 0, so Beginner's Lock image differs from the locks on the other
                // three.
                Example.Build.Image("Lock", select.subModes[i].gameObject, i > 0);
            }
            select.defaultImagesOfSubModes = Sprites("time", "");
            select.clickedImagesOfSubModes = Sprites("time", "Clicked");
            Example.Build.Button("BackSubMode", subModes, select.BackButtonInSubModeClicked);
            // Race calls the same RaceButton handler as PlayGameMode in the game mode window.
            select.raceButton = Example.Build.Button("Race", subModes, select.RaceButton);

            // No coin Text is passed, so the store builds its own StoreCoins text, separate from
            // totalCoinText.
            var store = StoreWindow.Build(canvas, select.BuyCoins, select.RemoveAds, select.RestoreAds);
            store.refForPlayerSelectScript = select;
            select.storeWindow = store.gameObject;
        }

        /// <summary>An upgrade bar: the filler's segments two levels under the bar, whose child 1 is the "n/3" Text.</summary>
        static GameObject Bar(string name, GameObject parent)
        {
            var bar = Example.Build.Object(name + "Bar", parent);
            // Nests Filler inside Frame inside the bar, so the segments sit two levels under the
            // bar.
            var filler = Example.Build.Object(name + "Filler", Example.Build.Object(name + "Frame", bar));
            // Created after Frame, so the level Text is the bar's child 1.
            Example.Build.Text(name + "Level", bar, "0/3");
            // All five segments start with fillAmount 0.
            for (int i = 1; i <= 5; i++) Example.Build.Image("Segment" + i, filler).fillAmount = 0;
            return filler;
        }

        /// <summary>An upgrade button: child 0 holds the cost Text, child 1 the "+5" label, child 2 the maxed mark.</summary>
        static Text Cost(string name, GameObject parent, System.Action handler)
        {
            var button = Example.Build.Button("Upgrade" + name, parent, handler).gameObject;
            // The creation order fixes the children: the Cost object is child 0, Plus is child 1
            // and Maxed is child 2.
            var cost = Example.Build.Text(name + "Coins", Example.Build.Object(name + "Cost", button));
            Example.Build.Text(name + "Plus", button, "+5");
            // The Maxed label starts inactive.
            Example.Build.Text(name + "Maxed", button, "Maxed").gameObject.SetActive(false);
            return cost;
        }

        /// <summary>
        /// Builds sprite names as mode + "SubMode" + number + state, e.g. ("time", "Clicked") at
        /// index 0 loads "timeSubMode1Clicked".
        /// </summary>
        static Sprite[] Sprites(string mode, string state)
        {
            var sprites = new Sprite[4];
            for (int i = 0; i < 4; i++) sprites[i] = Example.Build.Sprite(mode + "SubMode" + (i + 1) + state);
            return sprites;
        }
    }
}
