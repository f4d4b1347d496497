/*
 * Stand-in for the Google Play Games plugin (GooglePlayGames and its BasicApi, OurUtils and
 * Native.PInvoke namespaces) and the Play services types the game's interfaces name
 * (Com.Google.Android.Gms). Sign-in succeeds when the host says the network is reachable;
 * achievements (progress, increments, completion) and leaderboards (best score each) are kept in
 * memory, and the leaderboard and achievement screens print what they hold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public void Authenticate(Action<bool> callback)
            {
                // The real plugin signs in through the Play Games service, which can show its own
                // screens and fail for reasons other than the network. Here network reachability
                // alone decides, and the callback runs before Authenticate returns.
                authenticated = Application.internetReachability != NetworkReachability.NotReachable;
                Engine.Write("PlayGames sign-in " + (authenticated ? "succeeded" : "failed"));
                callback?.Invoke(authenticated);
            }
        }

        class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
            public int steps;
            public bool completed => percentCompleted >= 100.0;
        }

        static PlayGamesPlatform instance;
        readonly LocalUser user = new LocalUser();
        readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();
        readonly Dictionary<string, long> boards = new Dictionary<string, long>();

        static PlayGamesPlatform() { Engine.ResetHooks += () => { instance = null; Social.Active = null; }; }

        public static bool DebugLogEnabled { get; set; }
        public static PlayGamesPlatform Instance => instance ??= new PlayGamesPlatform();
        public static PlayGamesPlatform Activate() => (PlayGamesPlatform)(Social.Active = Instance);

        public ILocalUser localUser => user;

        Achievement Get(string id) => achievements.TryGetValue(id, out var a) ? a : achievements[id] = new Achievement { id = id };

        public void ReportProgress(string id, double progress, Action<bool> callback)
        {
            if (user.authenticated) Get(id).percentCompleted = Math.Max(Get(id).percentCompleted, progress);
            Engine.Write("PlayGames achievement " + id + " " + progress + "%" + (user.authenticated ? "" : " refused: not signed in"));
            callback?.Invoke(user.authenticated);
        }

        public void IncrementAchievement(string id, int steps, Action<bool> callback)
        {
            // Here steps only add up and never complete the achievement, so ShowAchievementsUI
            // lists it as done only after ReportProgress reaches 100. The real service unlocks an
            // incremental achievement once its total steps are reached.
            if (user.authenticated) Get(id).steps += steps;
            Engine.Write("PlayGames achievement " + id + " +" + steps + (user.authenticated ? "" : " refused: not signed in"));
            callback?.Invoke(user.authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated) boards[board] = boards.TryGetValue(board, out var best) ? Math.Max(best, score) : score;
            Engine.Write("PlayGames score " + score + " to " + board + (user.authenticated ? "" : " refused: not signed in"));
            callback?.Invoke(user.authenticated);
        }

        public void LoadAchievements(Action<IAchievement[]> callback) =>
            callback?.Invoke(user.authenticated ? achievements.Values.Cast<IAchievement>().ToArray() : new IAchievement[0]);

        public void ShowLeaderboardUI() => ShowLeaderboardUI(null);
        /// <summary>
        /// The real call opens the native leaderboard screen. Here it only prints the best score
        /// kept for each board.
        /// </summary>
        public void ShowLeaderboardUI(string board)
        {
            Engine.Write("PlayGames leaderboards" + (board == null ? "" : " " + board) + ":" +
                string.Concat(boards.Where(b => board == null || b.Key == board).Select(b => " " + b.Key + "=" + b.Value)));
        }

        public void ShowAchievementsUI()
        {
            Engine.Write("PlayGames achievements:" +
                string.Concat(achievements.Values.Select(a => " " + a.id + (a.completed ? " done" : " " + a.steps + " steps"))));
        }
    }

    public interface TokenClient { }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration { }
    public class PlayerStats { }
    public enum CommonStatusCodes { }
    public enum Gravity { }
}

namespace GooglePlayGames.OurUtils
{
    public static class Logger { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }
    public interface GoogleApiClient { }
    public interface PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public interface PlayerStats { }
    public class Stats_LoadPlayerStatsResultObject { }
}
