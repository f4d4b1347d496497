/*
 * The "mainMenu" scene (build index 0): mainMenu on "SCRIPT" and its buttons, the store window,
 * the daily bonus window under its DailyBonusScript parent, the daily tasks window with
 * LocalAchievements, the sound, leaderboard and achievements buttons, secretBox, and the
 * background traffic (spawner, "car 1", "DestoryPos").
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class MainMenu
    {
        /// <summary>The thirteen daily tasks, by the task ids the game's scripts check.</summary>
        public static readonly string[] Tasks =
        {
            "Escape the cop car", "Make 5 close calls", "Collect 2 power-ups", "Score 2000 points",
            "Reach 100 km/h", "Overtake 50 vehicles", "Use up the nitro twice", "Play endless mode 5 times",
            "Play time mode 5 times", "Crash 10 times in time mode", "Finish a lap in time mode",
            "Ride for 5 minutes", "Use 2 power-ups"
        };

        public static void Build()
        {
            // The shared music starts before the menu objects are built.
            Startup.Music();
            var canvas = Example.Build.Object("Canvas");
            // mainMenu sits on a root "SCRIPT" object outside the canvas.
            var menu = Example.Build.Object<mainMenu>("SCRIPT");
            menu.buttonSound = Example.Build.Clip("buttonSound");
            menu.bonusClaimed = Example.Build.Clip("bonusClaimed");
            menu.closeWindow = Example.Build.Clip("closeWindow");
            menu.titleSceneTexture = Example.Build.Texture("titleScene");
            menu.moreGamesURL = "https://example.com/more-games";
            Example.Build.Text("Title", canvas, "", "gametitle");
            // One Text serves as the coin total for the menu, the store window and the daily
            // bonus, so all three update the same label.
            var coins = menu.totalCoinText = Example.Build.Text("TotalCoins", canvas, "0");

            Example.Build.Button("Play", canvas, menu.PlayerButton);
            Example.Build.Button("MoreGames", canvas, menu.MoreGamesButton);
            Example.Build.Button("RateUs", canvas, menu.RateUS);
            Example.Build.Button("Exit", canvas, menu.ExitButton);
            Example.Build.Button("Store", canvas, menu.EnableStoreWindow);
            // The bonus button's object is kept so the alert icon can be placed under it.
            var bonusButton = Example.Build.Button("DailyBonus", canvas, menu.EnableDailyBonusWindow).gameObject;
            Example.Build.Button("DailyTasks", canvas, menu.EnableDailyAchievementsWindow);
            Example.Build.Button("FreeCoins", canvas, menu.GetFreeCoins);

            // The sound button starts without a handler because its handler belongs to
            // MuteButtonScript, added to the same object just after it.
            var sound = Example.Build.Button("Sound", canvas, null);
            var mute = sound.gameObject.AddComponent<MuteButtonScript>();
            mute.button = sound;
            // Sprite index 0 is the "off" picture and index 1 the "on" picture.
            mute.volumeButtons = new[] { Example.Build.Sprite("soundOff"), Example.Build.Sprite("soundOn") };
            sound.onClick.AddListener(mute.MuteButton);

            // The leaderboard component lives on its own object here, while the game over scene
            // puts it on the button.
            var boards = Startup.Leaderboards(Example.Build.Object("GameLeaderboard"));
            Example.Build.Button("Leaderboard", canvas, boards.ShowLeaderBoard);
            Example.Build.Button("Achievements", canvas, boards.ShowAchievements);

            // The menu's store window also receives the shared coin text, which the game over
            // store does not get.
            menu.storeWindow = StoreWindow.Build(canvas, menu.BuyCoins, menu.RemoveAds, menu.RestoreAds, coins).gameObject;
            // Both windows are returned inactive and kept by mainMenu so it can open them.
            menu.dailyBonusWindow = DailyBonus(canvas, menu, coins, bonusButton);
            menu.dailyAchievementsWindow = DailyTasks(canvas, menu);

            // secretBox is given a blank GUIStyle.
            Example.Build.Object<secretBox>("SecretBox").secretStyle = new GUIStyle();
            Traffic();
        }

        static GameObject DailyBonus(GameObject canvas, mainMenu menu, Text coins, GameObject bonusButton)
        {
            // The holder with DailyBonusScript stays active while its window starts hidden.
            var holder = Example.Build.Object("DailyBonusHolder", canvas);
            var bonus = holder.AddComponent<DailyBonusScript>();
            var window = Example.Build.Object("DailyBonusWindow", holder, false);
            bonus.buttonSound = Example.Build.Clip("buttonSound");
            bonus.refForMainmenu = menu;
            bonus.totalCoinText = coins;
            bonus.alertIcon = Example.Build.Image("AlertIcon", bonusButton).gameObject;
            bonus.buttons = new GameObject[5];
            bonus.coinsDispensedAnimation = new GameObject[5];
            // The amounts only label the five "+N" texts: "+50" for day 1 up to "+200" for day 5.
            int[] amounts = { 50, 75, 100, 125, 200 };
            for (int i = 0; i < 5; i++)
            {
                var day = Example.Build.Button("Day" + (i + 1), window, null);
                // Every day button starts non-interactable.
                day.interactable = false;
                // day is declared inside the loop, so each lambda passes its own button's object.
                day.onClick.AddListener(() => bonus.DailyBonusDispensed(day.gameObject));
                Example.Build.Image("BonusAvailable", day.gameObject, false);
                Example.Build.Image("BonusDispensed", day.gameObject, false);
                bonus.buttons[i] = day.gameObject;
                // Each "+N" text starts inactive.
                bonus.coinsDispensedAnimation[i] = Example.Build.Text("CoinsAdded" + (i + 1), window, "+" + amounts[i]).gameObject;
                bonus.coinsDispensedAnimation[i].SetActive(false);
            }
            bonus.todayText = Example.Build.Text("Today", window, "", "dailybonustoday");
            bonus.tommorowText = Example.Build.Text("Tomorrow", window, "", "dailybonustomorrow");
            bonus.BonusAvailableText = Example.Build.Text("BonusAvailableText", window, "", "dailybonusavailable").gameObject;
            bonus.CountDownTimer = Example.Build.Object("CountDownTimer", window);
            Example.Build.Text("NextBonus", bonus.CountDownTimer, "", "dailybonusnext");
            bonus.timer = Example.Build.Text("Timer", bonus.CountDownTimer);
            // Closing runs three steps in order: close the window, turn off the coin animations,
            // then play mainMenu's close sound.
            Example.Build.Button("CloseDailyBonus", window, () =>
            {
                bonus.CloseDailyBonusWindow();
                bonus.DisablingAllCoinDispensingAnimations();
                menu.PlayCloseClaimedSound();
            });
            return window;
        }

        static GameObject DailyTasks(GameObject canvas, mainMenu menu)
        {
            // The tasks holder is under the canvas here, unlike the root object in the game play
            // scene.
            var holder = Example.Build.Object("LocalAchievements", canvas);
            var tasks = holder.AddComponent<LocalAchievements>();
            // The copy keeps writes to this component's array from reaching the shared Tasks.
            tasks.localAchievementsData = (string[])Tasks.Clone();
            var window = Example.Build.Object("DailyTasksWindow", holder, false);
            Example.Build.Text("DailyTasksTitle", window, "", "dailytaskstitle");
            tasks.localAchievementsTasks = Example.Build.Object("Tasks", window);
            // Five rows with a hidden check-mark image and a label each.
            for (int i = 0; i < 5; i++)
            {
                var row = Example.Build.Object("Task" + (i + 1), tasks.localAchievementsTasks);
                Example.Build.Image("CheckMark", row, false);
                Example.Build.Text("Label", row);
            }
            Example.Build.Button("CloseDailyTasks", window, menu.CloseDailyAchievementsWindow);

            // The unlock banner is active under the canvas, outside the hidden tasks window.
            tasks.AchievementUnlocked = Example.Build.Object("AchievementUnlocked", canvas);
            tasks.AchievementUnlocked.AddComponent<Animator>();
            Example.Build.Image("Badge", tasks.AchievementUnlocked);
            Example.Build.Text("Heading", tasks.AchievementUnlocked);
            Example.Build.Text("TaskName", tasks.AchievementUnlocked);
            return window;
        }

        /// <summary>Cars spawned 55 ahead of "car 1" drive toward the camera and are removed past "DestoryPos".</summary>
        static void Traffic()
        {
            // "car 1" stays at the origin and serves as the z reference for spawning.
            var car = Example.Build.Object("car 1");
            // The removal point is set 10 units behind the origin.
            Example.Build.Object("DestoryPos").transform.position = new Vector3(0f, 0f, -10f);
            var road = Example.Build.Object("Traffic");
            var spawn = Example.Build.Object<spawner>("Spawner");
            // The x bounds are the outer lanes used in the game play scene.
            spawn.waitTime = 1.5f;
            spawn.xMinusPosition = -0.85f;
            spawn.xPlusPosition = 0.9f;
            spawn.zPositionObject = car.transform;
            spawn.parentTransform = road.transform;
            // Two blank car templates, each with Traffic and DestroyObjects.
            spawn.objects = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                var prefab = Example.Build.Prefab("TrafficCar" + (i + 1));
                prefab.AddComponent<Traffic>();
                prefab.AddComponent<DestroyObjects>();
                spawn.objects[i] = prefab;
            }
        }
    }
}
