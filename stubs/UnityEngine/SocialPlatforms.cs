/*
 * Stand-in for the engine's social API (UnityEngine.SocialPlatforms and Social): every call goes
 * to the active platform, which Google Play Games' Activate sets.
 */
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; }
        double percentCompleted { get; }
        bool completed { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void LoadAchievements(Action<IAchievement[]> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// Null until Activate assigns a platform, so each call below throws before then; Unity
        /// starts with a built-in local platform.
        /// </summary>
        public static SocialPlatforms.ISocialPlatform Active { get; set; }
        public static SocialPlatforms.ILocalUser localUser => Active.localUser;
        public static void ReportProgress(string id, double progress, Action<bool> callback) => Active.ReportProgress(id, progress, callback);
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void LoadAchievements(Action<SocialPlatforms.IAchievement[]> callback) => Active.LoadAchievements(callback);
    }
}
