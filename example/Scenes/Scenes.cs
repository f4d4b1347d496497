/*
 * Registers the scenes in build order, which the game's build indexes fix: 0 mainMenu,
 * 1 playerSelect, 2 gamePlay, 3 gameOver, then startup and credits.
 */
using UnityEngine;

namespace Example
{
    public static class Scenes
    {
        public static void Register()
        {
            if (Engine.SceneNames.Count > 0) return;
            Engine.RegisterScene("mainMenu", MainMenu.Build);
            Engine.RegisterScene("playerSelect", PlayerSelect.Build);
            Engine.RegisterScene("gamePlay", GamePlay.Build);
            Engine.RegisterScene("gameOver", GameOver.Build);
            Engine.RegisterScene("startup", Startup.Build);
            Engine.RegisterScene("credits", Credits.Build);
        }

        /// <summary>A fresh start of the game: clean engine, the save folder, and the startup scene.</summary>
        public static void Start(string saveFolder, int seed)
        {
            Register();
            Engine.Reset();
            Application.persistentDataPath = saveFolder;
            Random.InitState(seed);
            Engine.LoadSceneNow("startup");
        }
    }
}
