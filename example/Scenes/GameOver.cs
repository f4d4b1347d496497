/*
 * The "gameOver" scene (build index 3): the run's coins, score and high score, the buttons back into
 * the game, sharing and the leaderboard, and the store window "InAppPurchaseWindow".
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class GameOver
    {
        public static void Build()
        {
            Startup.Music();
            var canvas = Example.Build.Object("Canvas");
            var script = Example.Build.Object("SCRIPT");
            script.AddComponent<AudioSource>();
            var over = script.AddComponent<gameOver>();
            over.buttonClicked = Example.Build.Clip("buttonClicked");
            over.closeButton = Example.Build.Clip("closeButton");
            over.CoinsText = Example.Build.Text("Coins", canvas);
            over.ScoreText = Example.Build.Text("Score", canvas);
            over.HighScoreText = Example.Build.Text("HighScore", canvas);

            Example.Build.Button("RaceAgain", canvas, over.RaceAgainButton);
            Example.Build.Button("MainMenu", canvas, over.MainMenuButton);
            Example.Build.Button("ChooseRider", canvas, over.PlayerSelectionScene);
            Example.Build.Button("MoreGames", canvas, over.MoreGamesButton);
            Example.Build.Button("Share", canvas, over.SaveScreenshot);
            Example.Build.Button("Store", canvas, over.EnableStoreWindow);
            var leaderboard = Example.Build.Button("Leaderboard", canvas, null);
            var boards = leaderboard.gameObject.AddComponent<GameLeaderboard>();
            boards.beginnerBoard_Android = LeaderboardResources.leaderboard_beginner_timer_mode;
            boards.NoviceBoard_Android = LeaderboardResources.leaderboard_novice_timer_mode;
            boards.IntermediateBoard_Android = LeaderboardResources.leaderboard_intermediate_timer_mode;
            boards.ExpertBoard_Android = LeaderboardResources.leaderboard_expert_timer_mode;
            leaderboard.onClick.AddListener(boards.ShowLeaderBoard);

            over.storeWindow = StoreWindow(canvas, over);
        }

        /// <summary>The store window, closed until the Store button opens it: coin packs, remove ads and power-ups.</summary>
        static GameObject StoreWindow(GameObject canvas, gameOver over)
        {
            var window = Example.Build.Object("InAppPurchaseWindow", canvas, false);
            var store = window.AddComponent<InAppPurchaseWindowManager>();
            store.refForGameOverScript = over;
            store.requiredCoinsForPowerupsPurchase = 500;
            store.totalCoinText = Example.Build.Text("TotalCoins", window);
            store.getCoinsButton = Example.Build.Button("GetCoinsTab", window, () => store.ButtonClickForWindows(1)).gameObject;
            store.removeAdsButton = Example.Build.Button("RemoveAdsTab", window, () => store.ButtonClickForWindows(2)).gameObject;
            store.powerupsButton = Example.Build.Button("PowerupsTab", window, () => store.ButtonClickForWindows(3)).gameObject;
            Example.Build.Button("CloseStore", window, store.CloseWindow);

            store.getCoinsWindow = Example.Build.Object("GetCoinsWindow", window);
            int[] packs = { 2000, 6000, 12500, 30000, 85000, 200000 };
            for (int i = 0; i < packs.Length; i++)
            {
                int pack = i + 1;
                Example.Build.Button("Buy" + packs[i], store.getCoinsWindow, () => over.BuyCoins(pack));
            }
            store.removeAdsWindow = Example.Build.Object("RemoveAdsWindow", window, false);
            Example.Build.Button("RemoveAds", store.removeAdsWindow, over.RemoveAds);
            Example.Build.Button("RestorePurchase", store.removeAdsWindow, over.RestoreAds);

            store.powerupsWindow = Example.Build.Object("PowerupsWindow", window, false);
            string[] powerUps = { "Nitro", "2X", "Magnet", "Star", "Clock" };
            store.powerUpsTextCount = new Text[powerUps.Length];
            for (int i = 0; i < powerUps.Length; i++)
            {
                int powerUp = i + 1;
                var count = Example.Build.Object(powerUps[i] + "Count", store.powerupsWindow);
                count.AddComponent<Animator>();
                store.powerUpsTextCount[i] = Example.Build.Text(powerUps[i], count, "0");
                Example.Build.Button("Buy" + powerUps[i], store.powerupsWindow, () => store.LocalPurchaseOfPowerUps(powerUp));
            }
            return window;
        }
    }
}
