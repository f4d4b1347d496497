/*
 * The "mainMenu" scene (build index 0).
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class MainMenu
    {
        public static void Build()
        {
            Startup.Music();
            var canvas = Example.Build.Object("Canvas");
            var menu = Example.Build.Object<mainMenu>("SCRIPT");
            menu.buttonSound = Example.Build.Clip("buttonSound");
            menu.bonusClaimed = Example.Build.Clip("bonusClaimed");
            menu.closeWindow = Example.Build.Clip("closeWindow");
            menu.titleSceneTexture = Example.Build.Texture("titleScene");
            Example.Build.Text("Title", canvas, "", "gametitle");
            menu.totalCoinText = Example.Build.Text("TotalCoins", canvas, "0");
            Example.Build.Button("Play", canvas, menu.PlayerButton);
        }
    }
}
