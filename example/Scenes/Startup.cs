/*
 * The "startup" scene: StartupManager, and the objects kept across scenes. Those that do not keep
 * themselves sit on LocalizationManager's object, which does.
 */
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Builds the startup scene: a StartupManager object, and one object named LocalizationManager
    /// that carries localization, fading, analytics, UI, purchase, bike data, achievement and
    /// leaderboard components. It then adds the InAppStatus, AdmobPlugins, Test and Music objects.
    /// Leaderboards and Music are public, so other scenes can reuse them (PlayerSelect calls
    /// Music).
    /// </summary>
    public static class Startup
    {
        public static void Build()
        {
            Example.Build.Object<StartupManager>("StartupManager");

            var kept = Example.Build.Object("LocalizationManager");
            // Loads localization.json into LocalizationManager's jsonfile.
            kept.AddComponent<LocalizationManager>().jsonfile = Example.Build.Data("localization.json");
            kept.AddComponent<Fading>().fadeOutTexture = Example.Build.Texture("fadeBlack");
            kept.AddComponent<FirebaseEventDecider>();
            kept.AddComponent<UIHandler>();
            kept.AddComponent<InAppPurchaser>();
            kept.AddComponent<MNUseExample>();
            var bikes = kept.AddComponent<BikeDetailsManager>();
            // BikeDetailsManager reads its bike records from BikeDetails.json.
            bikes.jsonfile = Example.Build.Data("BikeDetails.json");
            var achievements = kept.AddComponent<AchievementsHolder>();
            achievements.isAchievementsAreActive = true;
            // The flag is set first. Disabling the component only stops Unity calling its update
            // callbacks, so the flag stays set.
            achievements.enabled = false;
            kept.AddComponent<AchievementsHolder_iOS>();
            kept.AddComponent<AuthenticationForLeaderboard>();
            // Adds the GameLeaderboard to the same object. The return value is not used here.
            Leaderboards(kept);

            Example.Build.Object<InAppStatus>("InAppStatus");
            Example.Build.Object<NewAdmob>("AdmobPlugins");
            // Gives Test a linear curve from (0,0) to (1,1), so a time of 0.5 gives 0.5.
            Example.Build.Object<Test>("Test").animatonCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
            Music();
        }

        /// <summary>A GameLeaderboard with the timed-mode board ids of LeaderboardResources.</summary>
        public static GameLeaderboard Leaderboards(GameObject go)
        {
            var boards = go.AddComponent<GameLeaderboard>();
            // Sets only the four Android board fields, one for each time sub-mode.
            boards.beginnerBoard_Android = LeaderboardResources.leaderboard_beginner_timer_mode;
            boards.NoviceBoard_Android = LeaderboardResources.leaderboard_novice_timer_mode;
            boards.IntermediateBoard_Android = LeaderboardResources.leaderboard_intermediate_timer_mode;
            boards.ExpertBoard_Android = LeaderboardResources.leaderboard_expert_timer_mode;
            return boards;
        }

        /// <summary>The music player; each scene holds one, and the copy in a later scene destroys itself.</summary>
        public static void Music()
        {
            var music = Example.Build.Object("Music");
            music.AddComponent<AudioSource>();
            // The AudioSource is added before MySingleton. The three clips go in the order menu,
            // bike select, race.
            music.AddComponent<MySingleton>().sceneBgms = new[]
            {
                Example.Build.Clip("menuMusic"), Example.Build.Clip("bikeSelectMusic"), Example.Build.Clip("raceMusic")
            };
        }
    }
}
