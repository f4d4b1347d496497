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
            // The shared music is started before the scene's objects are built.
            Startup.Music();
            var canvas = Example.Build.Object("Canvas");
            // "SCRIPT" holds both the gameOver component and an AudioSource. The two clips
            // assigned below are for that source.
            var script = Example.Build.Object("SCRIPT");
            script.AddComponent<AudioSource>();
            var over = script.AddComponent<gameOver>();
            over.buttonClicked = Example.Build.Clip("buttonClicked");
            over.closeButton = Example.Build.Clip("closeButton");
            over.CoinsText = Example.Build.Text("Coins", canvas);
            over.ScoreText = Example.Build.Text("Score", canvas);
            over.HighScoreText = Example.Build.Text("HighScore", canvas);

            // Each button calls a gameOver method directly. No handler needs an argument.
            Example.Build.Button("RaceAgain", canvas, over.RaceAgainButton);
            Example.Build.Button("MainMenu", canvas, over.MainMenuButton);
            Example.Build.Button("ChooseRider", canvas, over.PlayerSelectionScene);
            Example.Build.Button("MoreGames", canvas, over.MoreGamesButton);
            Example.Build.Button("Share", canvas, over.SaveScreenshot);
            Example.Build.Button("Store", canvas, over.EnableStoreWindow);
            // The leaderboard button is created without a handler because its handler belongs to
            // the component that Startup.Leaderboards builds on the button's own object. The
            // listener is added once that component exists.
            var leaderboard = Example.Build.Button("Leaderboard", canvas, null);
            leaderboard.onClick.AddListener(Startup.Leaderboards(leaderboard.gameObject).ShowLeaderBoard);

            // The store window receives gameOver's purchase handlers. It gets a reference back to
            // gameOver, and gameOver keeps the window's object so it can show or hide it.
            var store = StoreWindow.Build(canvas, over.BuyCoins, over.RemoveAds, over.RestoreAds);
            store.refForGameOverScript = over;
            over.storeWindow = store.gameObject;
        }
    }
}
