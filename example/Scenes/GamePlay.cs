/*
 * The "gamePlay" scene (build index 2): the GameManager, the player's bike with its level
 * generators, the camera, the HUD, the countdown, the spawners with their car, coin and power-up
 * templates, five tracks with their triggers, the cop car, the daily tasks popup, the continue
 * window and the time-mode UI. Positions are in the road's units: lanes at x -0.85, 0 and 0.9.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    public static class GamePlay
    {
        public static void Build()
        {
            // The shared music starts first. The daily tasks popup is built before the player, so
            // it exists when the countdown is set up.
            Startup.Music();
            var canvas = Object("Canvas");
            DailyTasks(canvas);

            // The player's bike.
            var playerObject = Object("player");
            playerObject.tag = "Player";
            playerObject.AddComponent<AudioSource>();
            var body = playerObject.AddComponent<Rigidbody>();
            // Gravity is off, so the Rigidbody does not pull the bike below the height it is
            // placed at.
            body.useGravity = false;
            var box = playerObject.AddComponent<BoxCollider>();
            // The player's box is 0.3 wide, narrower than the 0.4 body box of each car template.
            box.size = new Vector3(0.3f, 0.5f, 0.6f);
            playerObject.AddComponent<NavMeshObstacle>();
            var player = playerObject.AddComponent<Player>();
            // Both level generators sit on the player and start disabled. This builder enables
            // neither of them.
            var levels = playerObject.AddComponent<levelGenerator>();
            levels.enabled = false;
            var timeLevels = playerObject.AddComponent<levelGeneratorTimerMode>();
            timeLevels.enabled = false;
            // The bike starts in the middle lane (x 0) at z 1.29.
            playerObject.transform.position = new Vector3(0, 0, 1.29f);
            var model = Object("bikeModel", playerObject);
            // "body" is two levels below "player", so Show prints "player" and "bikeModel" but not
            // "body".
            player.body = Object("body", model);
            var switcher = playerObject.AddComponent<playerSwitcher>();
            switcher.bodyMaterial = new Material("riderBody");
            switcher.bikeMaterial = new Material("bike");
            // Rider and bike textures are indexed 0 to 2, with three of each.
            switcher.bodyTextures = new Texture[] { Texture("rider0"), Texture("rider1"), Texture("rider2") };
            switcher.bikeTextures = new Texture[] { Texture("bike0"), Texture("bike1"), Texture("bike2") };
            // The four alternative bike models start inactive under "bikeModel".
            switcher.bike1_2 = Object("bike1_2", model, false);
            switcher.bike3 = Object("bike3", model, false);
            switcher.bike4 = Object("bike4", model, false);
            switcher.bike5 = Object("bike5", model, false);
            player.rockets = Object("rockets", playerObject, false);
            player.continuePopUp = Clip("continuePopUp");
            player.buttonClicked = Clip("buttonClicked");
            player.bikeIdleSound = Clip("bikeIdle");

            var camera = Object("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            // The camera follows the player's transform from 3 units back and 1 unit up.
            var follow = camera.AddComponent<MySmoothFollow>();
            follow.target = playerObject.transform;
            follow.distance = 3f;
            follow.height = 1f;
            camera.AddComponent<CameraShake>();

            // The GameManager.
            var gmObject = Object("GameManager");
            var gm = gmObject.AddComponent<GM>();
            var timeMode = gmObject.AddComponent<TimeModeManager>();
            // The time-mode manager starts disabled next to the GM, just like the timer-mode level
            // generator.
            timeMode.enabled = false;
            gmObject.AddComponent<AudioSource>();
            gm.player = playerObject;
            gm.gemsSound = Clip("gemsSound");
            gm.powerupsSound = Clip("powerupsSound");
            gm.closeCallSound = Clip("closeCallSound");
            gm.fireworks = Prefab("CoinEffect");
            // The 200 coins for a continue matches the fixed "200" label in the continue window.
            // The label is not read from this field, so changing one does not change the other.
            gm.coinsForContinue = 200;
            gm.refForRoadCurves = Object<RoadCurves>("RoadCurves");
            gm.fader = Object("fader");
            // The fader carries a GUITexture and no UI Image, so it is not part of the canvas.
            gm.fader.AddComponent<GUITexture>();

            // The HUD.
            var hud = Object("HUD", canvas);
            // The pause button's handler is GM's own method. GM keeps the button's GameObject, not
            // the Button component.
            gm.pauseButton = Button("Pause", hud, gm.PauseButtonClicked).gameObject;
            Button("NitroButton", hud, player.NitroButton);
            gm.gemsGUI = Counter("CoinsCounter", hud);
            gm.scoreGUI = Counter("ScoreCounter", hud);
            gm.distanceTravelled = Text("Distance", hud, "0");
            // The coin pickup UI starts hidden, and GM holds it twice: as the object and as its
            // transform.
            gm.coinUI = Object("CoinUI", hud, false);
            gm.CoinCollectorUI = gm.coinUI.transform;
            Text("Coins", gm.coinUI, "", "hudcoins");
            gm.closeCallText = Text("closeCallText", hud).gameObject;
            var speedo = Object<speedo_Digital>("Speedometer", hud);
            speedo.speedText = Text("Speed", speedo.gameObject, "0");
            gm.refForSpeedo_Digital = speedo;
            var nitro = Object<NitroHandler>("NitroMeter", hud);
            // Fill starts at 0, the empty end of the Image's 0 to 1 fill range.
            nitro.filler = Image("NitroFiller", nitro.gameObject);
            nitro.filler.fillAmount = 0f;
            var glow = Object("NitroGlow", nitro.gameObject);
            glow.AddComponent<Outline>();
            nitro.nitroMeterGlow = glow.AddComponent<Animator>();
            // The glow's Animator starts disabled.
            nitro.nitroMeterGlow.enabled = false;
            nitro.nitroIncreaseAmount = 0.1f;
            // The nitro meter is given the GameManager's GameObject, not the GM component.
            nitro.gm = gmObject;

            // The pause menu starts hidden. Its three buttons call GM's own handlers.
            gm.PauseUI = Object("PauseUI", canvas, false);
            Text("Paused", gm.PauseUI, "", "paused");
            Button("Resume", gm.PauseUI, gm.ResumeBtn);
            Button("Restart", gm.PauseUI, gm.RestartBtn);
            Button("MainMenu", gm.PauseUI, gm.MenuBtn);

            // The countdown, started by the daily tasks check.
            var countDown = Object("oneTwoThree", canvas, false);
            // The GUIText sits on the same inactive object as oneTwoThree. The player keeps that
            // object, not the component.
            var counter = countDown.AddComponent<oneTwoThree>();
            counter.guiT = countDown.AddComponent<GUIText>();
            player.countDown = countDown;

            // The overlay and the help object start inactive.
            player.overlayForChartboostIniOS = Object("Overlay", canvas, false);
            var help = Object<HelpAnimation>("HelpAnimation", canvas);
            help.helpObject = Object("Help", canvas, false);
            Text("HelpText", help.helpObject, "", "helptext");

            // Order matters here. PowerUps reads gm.scoreGUI, which is set above. TimeModeUI needs
            // the countdown component. Tracks needs both level generators and the time-mode
            // manager.
            ContinueWindow(gm, canvas);
            TimeModeUI(gm, timeMode, timeLevels, canvas, counter);
            PowerUps(gm, canvas, playerObject.transform, levels);
            Spawners(gm, canvas, playerObject.transform, timeMode);
            Tracks(levels, timeLevels, timeMode);
        }

        /// <summary>
        /// Builds a counter with two textures named after it and a text child. For example,
        /// "CoinsCounter" gets "CoinsCounter0", "CoinsCounter1" and the text "CoinsCounterText",
        /// which starts at "0".
        /// </summary>
        static CountingGUI Counter(string name, GameObject parent)
        {
            var counter = Object<CountingGUI>(name, parent);
            counter.textures = new Texture[] { Texture(name + "0"), Texture(name + "1") };
            counter.showLogo = false;
            counter.NewUIText = Text(name + "Text", counter.gameObject, "0");
            return counter;
        }

        static void ContinueWindow(GM gm, GameObject canvas)
        {
            // The continue window starts inactive. Everything inside it hangs under "Continue_Bg",
            // which carries the ContinueTimer.
            gm.continueWindow = Object("ContinueWindow", canvas, false);
            var background = Object("Continue_Bg", gm.continueWindow);
            var timer = background.AddComponent<ContinueTimer>();
            Text("ContinueTitle", background, "", "continuetitle");
            var timerObject = Object("timer", background);
            // The timer object is tagged "timer". Its Animator and Text share the object.
            timerObject.tag = "timer";
            timer.timerAnimator = timerObject.AddComponent<Animator>();
            // Unscaled time keeps the timer animation running even when Time.timeScale is 0.
            timer.timerAnimator.updateMode = AnimatorUpdateMode.UnscaledTime;
            timer.timerText = timerObject.AddComponent<Text>();
            Text("ContinueCoinsCost", background, "200");
            // Both continue buttons call the ContinueTimer built above, not GM.
            Button("ContinueForCoins", background, timer.ContinueForCoins);
            Button("ContinueForVideo", background, timer.ContinueForVideo);
        }

        /// <summary>The time-mode UI: timer, lap rows, lap-finished window, minimap, point system, combo.</summary>
        static void TimeModeUI(GM gm, TimeModeManager timeMode, levelGeneratorTimerMode timeLevels, GameObject canvas, oneTwoThree countDown)
        {
            // The time-mode numbers are set here, on the disabled manager: 80 starting seconds, 30
            // more after a lap, and 10 for a continue.
            timeMode.defaultTime = 80f;
            timeMode.AdditionalTimeAfterLap = 30f;
            timeMode.bonusTime = 1f;
            timeMode.continueTime = 10f;
            timeMode.carsChangeReductionAmount = 1;
            timeMode.carsLaneChangeBaseValue = 2;
            timeMode.carsLanelineChangeBaseValue = 4;
            timeMode.tickSound = Clip("tick");
            timeMode.timeUP = Clip("timeUp");

            gm.timeUI = Object("TimeUI", canvas, false);
            timeMode.timerText = Text("TimerTitle", gm.timeUI, "", "timeleft");
            timeMode.seconds = Text("Seconds", gm.timeUI);
            // The Animators on the seconds and milliseconds texts start disabled.
            timeMode.seconds.gameObject.AddComponent<Animator>().enabled = false;
            timeMode.milliSeconds = Text("MilliSeconds", gm.timeUI);
            timeMode.milliSeconds.gameObject.AddComponent<Animator>().enabled = false;
            timeMode.AddtionalTimeAnimator = Object<Animator>("AdditionalTime", gm.timeUI);
            timeMode.AddtionalTimeAnimator.gameObject.AddComponent<Text>();
            timeMode.comboGameObject_Value = Object("Combo", gm.timeUI, false);
            // The combo object starts hidden and holds four empty texts.
            foreach (var part in new[] { "ComboTitle", "ComboValue", "ComboIcon", "ComboName" }) Text(part, timeMode.comboGameObject_Value);
            timeMode.comboGameObject_Animation = Object("ComboTime", gm.timeUI);
            timeMode.comboGameObject_Animation.AddComponent<Text>();
            timeMode.comboGameObject_Animation.AddComponent<Animator>();

            timeMode.miniMap = Object("MiniMap", gm.timeUI, false);
            timeMode.flagOfMiniMap = Object("Flag", timeMode.miniMap, false);
            // The minimap, its flag and the undone flag all start inactive. The filler and the
            // bike marker go to the timer-mode level generator, not the manager.
            timeMode.flagOfMiniMap_UnDone = Image("FlagUnDone", timeMode.miniMap, false).gameObject;
            timeLevels.filler = Image("MiniMapFiller", timeMode.miniMap);
            // A RectTransform is added to the plain marker object and placed at (-12.6, -150).
            timeLevels.bikeMinimap = Object("BikeMarker", timeMode.miniMap).AddComponent<RectTransform>();
            timeLevels.bikeMinimap.localPosition = new Vector3(-12.6f, -150f, 0);
            // The cop car flag is set only on the timer-mode generator.
            timeLevels.copCarStatus = true;

            // GM and the time-mode manager hold the same lap-finished window object.
            gm.finishWindow = timeMode.LapFinishedWindow = Object("LapFinishedWindow", canvas, false);
            Text("LapFinishedTitle", gm.finishWindow, "", "racefinished");
            timeMode.lapsTimeText = new Text[4];
            // Four lap rows start hidden. lapsTimeText[i] is the text in row "Lap" + (i + 1); for
            // example, index 0 is in Lap1's LapTimeBox.
            for (int i = 0; i < 4; i++)
            {
                var row = Object("Lap" + (i + 1), gm.finishWindow, false);
                Text("LapName", row, "Lap " + (i + 1));
                timeMode.lapsTimeText[i] = Text("LapTime", Object("LapTimeBox", row));
            }
            timeMode.totalCoins = Text("TotalCoins", gm.finishWindow);
            timeMode.additinalCoins = Object("AdditionalCoins", gm.finishWindow, false);
            // The "+200 Coins" label is fixed text inside a hidden object.
            Text("AdditionalCoinsText", timeMode.additinalCoins, "+200 Coins");
            timeMode.additinalCoins_TimeSaved = Object("TimeSavedCoins", gm.finishWindow, false);
            timeMode.additinalCoins_TimeSaved.AddComponent<Text>();
            Button("ContinueAfterRace", gm.finishWindow, timeMode.LoadNextLevelAfterTimeModeFinished);

            gm.timerModePointSystemWindow = Object("PointSystemWindow", canvas, false);
            Text("PointSystemText", gm.timerModePointSystemWindow, "", "pointsystem");
            // The OK button calls the countdown's method, tying the point system window to the
            // oneTwoThree passed in.
            Button("PointSystemOk", gm.timerModePointSystemWindow, countDown.DisablePointSystemWindow);
        }

        static void PowerUps(GM gm, GameObject canvas, Transform player, levelGenerator levels)
        {
            var spawnerObject = Object("PowerUpSpwaner");
            var powerUps = spawnerObject.AddComponent<PowerUpSpwaner>();
            // Coins are collected within 0.3 units. The x bounds match the outer lanes at -0.85
            // and 0.9.
            powerUps.coinCollectionDistanceRange = 0.3f;
            powerUps.powerUp_DefaultTime = 10f;
            powerUps.baseValueForNitro = 300;
            powerUps.xMinusPosition = -0.85f;
            powerUps.xPlusPosition = 0.9f;
            powerUps.zPositionObject = player;
            powerUps.parentTransform = Object("PowerUps").transform;
            powerUps.scoreGUI = gm.scoreGUI;
            powerUps.levelGeneratorRef = levels;
            powerUps.singlePowerupSpriteChange = Sprite("singlePowerup");

            // The power-up on the HUD: child 1 the timer filler, child 2 the icons.
            powerUps.powerUp_UI = Object("PowerUpUI", canvas, false);
            // Creation order sets the sibling index: background 0, filler 1, icons 2. Adding a
            // child before these shifts the indices the comment names.
            Image("PowerUpBackground", powerUps.powerUp_UI);
            Image("PowerUpFiller", powerUps.powerUp_UI);
            var icons = Object("PowerUpIcons", powerUps.powerUp_UI);
            // The four icons are created inactive as children 0 to 3, in the order 2X, Clock,
            // Magnet, Star.
            foreach (var icon in new[] { "2X", "Clock", "Magnet", "Star" }) Object(icon, icons, false);
            powerUps.parentOfTimer = Object("ClockTimer", canvas);
            powerUps.parentOfTimer.AddComponent<Animator>();

            // The stored power-ups: child 0 and 1 the arrows, 2 the count, 3 the power-ups.
            powerUps.powerupContainer = Object("PowerUpContainer", canvas);
            powerUps.powerupContainer.AddComponent<Image>();
            // The arrows move the selection by -1 and +1. They must stay the first two children,
            // ahead of the count and the stored power-ups.
            powerUps.leftButton_PowerupContainer = Button("PowerUpLeft", powerUps.powerupContainer, () => powerUps.PowerupSelection(-1));
            powerUps.rightButton_PowerupContainer = Button("PowerUpRight", powerUps.powerupContainer, () => powerUps.PowerupSelection(1));
            powerUps.countOfIndividualPowerups = Text("PowerUpCount", powerUps.powerupContainer, "0");
            powerUps.powerupParent = Object("StoredPowerUps", powerUps.powerupContainer);
            powerUps.unnecessaryPowerups = Object("UnusedPowerUps", canvas, false);
            string[] names = { "2X", "Star", "Clock", "Magnet", "Nitro" };
            powerUps.countOfPowerUps = new GameObject[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                // value is a fresh variable in each pass, so every lambda keeps its own number.
                // "2X" calls PowerUpClicked(1), "Star" 2, "Clock" 3, "Magnet" 4 and "Nitro" 5.
                // This order differs from the icon order above.
                int value = i + 1;
                var button = Button(names[i], powerUps.powerupParent, () => powerUps.PowerUpClicked(value));
                powerUps.countOfPowerUps[i] = Object("Badge", button.gameObject);
                Text("Count", powerUps.countOfPowerUps[i], "0");
            }

            // Each call makes a new template, so the two modes share no template objects. Nitro is
            // first in both lists.
            powerUps.objects_EndlessMode = new[] { NitroPrefab(), PowerUpPrefab("2X Model"), PowerUpPrefab("Star Model"), PowerUpPrefab("Magnet Model") };
            powerUps.objects_TimerMode = new[] { NitroPrefab(), PowerUpPrefab("Star Model"), PowerUpPrefab("Clock Model") };
        }

        static GameObject NitroPrefab()
        {
            var prefab = Prefab("Nitro Parent");
            prefab.AddComponent<DestroyObjects>();
            // The nitro template puts collectCoin on its child "nitro model", while the other
            // power-up templates put it on the root.
            Object<collectCoin>("nitro model", prefab);
            return prefab;
        }

        static GameObject PowerUpPrefab(string name)
        {
            var prefab = Prefab(name);
            prefab.AddComponent<collectCoin>();
            prefab.AddComponent<DestroyObjects>();
            return prefab;
        }

        static void Spawners(GM gm, GameObject canvas, Transform player, TimeModeManager timeMode)
        {
            float[] lanes = { -0.85f, 0f, 0.9f };
            var closeCall = Object("CloseCall", canvas);
            // One Animator serves as both the close call mini animation and the close call parent.
            var closeCallAnimator = closeCall.AddComponent<Animator>();

            // Both spawners start inactive at the scene root, outside the canvas.
            gm.trafficSpwaner = Object("spawner", null, false);
            var traffic = gm.trafficSpwaner.AddComponent<spawner>();
            traffic.isInLine = true;
            traffic.autoZ = false;
            traffic.xPositions = lanes;
            // Traffic spawns every 1.5 at 40 ahead of the player. Coins spawn every 2 at 50 ahead,
            // both across the same three lanes.
            traffic.waitTime = 1.5f;
            traffic.distanceFromPlayer = 40f;
            traffic.zPositionObject = player;
            traffic.parentTransform = Object("Traffic").transform;
            traffic.refForTimeModeManager = timeMode;
            traffic.closeCallMiniAnimation = closeCallAnimator;
            traffic.closeCallParent = closeCallAnimator;
            traffic.closeCallCountText = Text("CloseCallCount", closeCall, "0");
            traffic.lineChangeBaseValue = 5;
            traffic.reductionAmount = 1;
            traffic.baseValue = 2;
            traffic.objects = new[] { CarPrefab("car_red"), CarPrefab("car_blue"), CarPrefab("truck") };

            gm.coinSpwaner = Object("spawnerCoins", null, false);
            var coins = gm.coinSpwaner.AddComponent<spawnerCoins>();
            coins.isInLine = true;
            coins.autoZ = false;
            coins.xPositions = lanes;
            coins.waitTime = 2f;
            coins.distanceFromPlayer = 50f;
            coins.zPositionObject = player;
            coins.parentTransform = Object("Coins").transform;
            coins.objects = new[] { CoinSetPrefab() };
        }

        /// <summary>A car: its first box is the body a crash hits, its second the wider close-call zone.</summary>
        public static GameObject CarPrefab(string name)
        {
            var car = Prefab(name);
            car.AddComponent<Animator>();
            car.AddComponent<Traffic>().blastSound = Clip("blast");
            // Both boxes share one center. The 1.2 by 1.2 trigger reaches (1.2 - 0.4) / 2 = 0.4
            // past the 0.4 wide body on each side, and (1.2 - 0.9) / 2 = 0.15 past each end.
            car.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.5f, 0.9f);
            var zone = car.AddComponent<BoxCollider>();
            zone.isTrigger = true;
            zone.size = new Vector3(1.2f, 0.5f, 1.2f);
            car.AddComponent<NavMeshObstacle>();
            car.AddComponent<DestroyObjects>();
            return car;
        }

        /// <summary>A row of coins; each coin is collected by distance, so its box stays off.</summary>
        static GameObject CoinSetPrefab()
        {
            var set = Prefab("coinSet");
            set.AddComponent<Animator>();
            set.AddComponent<Traffic>();
            set.AddComponent<DestroyObjects>();
            // Five coins are spaced 1.5 apart at z 0, 1.5, 3, 4.5 and 6, so a set spans 6 units.
            for (int i = 0; i < 5; i++)
            {
                var coin = Object("gray diamond", set);
                coin.transform.localPosition = new Vector3(0, 0, i * 1.5f);
                coin.AddComponent<BoxCollider>().enabled = false;
                coin.AddComponent<collectCoin>();
            }
            return set;
        }

        static void Tracks(levelGenerator levels, levelGeneratorTimerMode timeLevels, TimeModeManager timeMode)
        {
            var tracks = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                // Every track starts inactive with a NavMeshSurface and a "road" child.
                tracks[i] = Object("track" + (i + 1), null, false);
                tracks[i].AddComponent<NavMeshSurface>();
                Object("road", tracks[i]);
                // The triggers sit at local z 20 and 180. The finish plane at z 1 starts inactive.
                Trigger("deActiveTrigger", tracks[i], 20f);
                Trigger("activeTrigger", tracks[i], 180f);
                var finish = Trigger("Finish_Plane", tracks[i], 1f);
                finish.SetActive(false);
            }
            // Both generators share the same five tracks, weather objects and cop car.
            levels.levels = tracks;
            levels.track1 = timeLevels.track1 = tracks[0];
            levels.track2 = timeLevels.track2 = tracks[1];
            levels.track3 = timeLevels.track3 = tracks[2];
            levels.track4 = timeLevels.track4 = tracks[3];
            levels.track5 = timeLevels.track5 = tracks[4];
            levels.snow = timeLevels.snow = Object("snow", null, false);
            levels.rain = timeLevels.rain = Object("rain", null, false);

            var cop = Object("Interceptor");
            cop.AddComponent<AudioSource>();
            // The cop car's box matches a car template's body box.
            cop.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.5f, 0.9f);
            cop.AddComponent<NavMeshAgent>();
            var copCar = cop.AddComponent<CopCar>();
            copCar.Siren2 = Clip("siren");
            copCar.red_Light = Object("redLight", cop, false);
            copCar.blue_Light = Object("blueLight", cop, false);
            // The CopCar component goes to the endless generator and the time-mode manager, not to
            // the timer-mode generator.
            levels.Interceptor = timeLevels.Interceptor = cop;
            levels.refForCopCar = copCar;
            timeMode.refForCopCar = copCar;
        }

        static GameObject Trigger(string name, GameObject track, float z)
        {
            var trigger = Object(name, track);
            // The position is local to the track. The 4 wide box spans x -2 to 2 and covers all
            // three lanes.
            trigger.transform.localPosition = new Vector3(0, 0, z);
            var box = trigger.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(4f, 2f, 0.5f);
            return trigger;
        }

        /// <summary>The daily tasks: the popup (tasks at children 0 to 4) and the unlock banner.</summary>
        static void DailyTasks(GameObject canvas)
        {
            // LocalAchievements is built at the scene root here, not under the canvas.
            var tasks = Object<LocalAchievements>("LocalAchievements");
            // The copy gives this component its own array, so writing to it leaves MainMenu.Tasks
            // unchanged.
            tasks.localAchievementsData = (string[])MainMenu.Tasks.Clone();
            var popup = Object("DailyTasksPopup", canvas, false);
            tasks.localAchievementsTasks = Object("Tasks", popup);
            // Only five rows exist for the thirteen tasks. Each row's check mark starts hidden.
            for (int i = 0; i < 5; i++)
            {
                var row = Object("Task" + (i + 1), tasks.localAchievementsTasks);
                Object("CheckMark", row, false);
                Text("TaskText", row);
            }
            Button("CloseDailyTasks", popup, tasks.CloseLocalAchievementsWindow);
            // The unlock banner is created active, directly under the canvas, outside the popup.
            tasks.AchievementUnlocked = Object("AchievementUnlocked", canvas);
            tasks.AchievementUnlocked.AddComponent<Animator>();
            Image("UnlockedBackground", tasks.AchievementUnlocked);
            Image("UnlockedIcon", tasks.AchievementUnlocked);
            Text("UnlockedTask", tasks.AchievementUnlocked);
        }
    }
}
