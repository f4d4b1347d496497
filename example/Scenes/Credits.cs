/*
 * The "credits" scene: credits draws its background and the back button to the main menu.
 */
using UnityEngine;

namespace Example
{
    public static class Credits
    {
        public static void Build()
        {
            var credits = Example.Build.Object<credits>("Credits");
            credits.background = Example.Build.Texture("creditsBackground");
            credits.backButton = new GUIStyle();
        }
    }
}
