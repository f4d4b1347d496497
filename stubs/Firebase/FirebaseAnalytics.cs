/*
 * Stand-in for Firebase (Firebase and Firebase.Analytics): the dependencies are available, and
 * every analytics call is printed as one line of the engine's log.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public class FirebaseApp
    {
        /// <summary>
        /// The real SDK checks the device's Google Play services and can report them missing or out
        /// of date. Here both calls answer Available at once, and FixDependenciesAsync gives an
        /// already-completed task.
        /// </summary>
        public static DependencyStatus CheckDependencies() => DependencyStatus.Available;
        public static Task<DependencyStatus> FixDependenciesAsync() => Task.FromResult(DependencyStatus.Available);
    }
}

namespace Firebase.Analytics
{
    public class Parameter
    {
        public string Name { get; }
        public object Value { get; }
        public Parameter(string name, string value) { Name = name; Value = value; }
        public Parameter(string name, long value) { Name = name; Value = value; }
        public Parameter(string name, double value) { Name = name; Value = value; }
        public override string ToString() => Name + "=" + Value;
    }

    public static class FirebaseAnalytics
    {
        public const string EventLogin = "login";
        public const string EventPostScore = "post_score";
        public const string EventJoinGroup = "join_group";
        public const string EventLevelUp = "level_up";
        public const string ParameterScore = "score";
        public const string ParameterGroupId = "group_id";
        public const string ParameterLevel = "level";
        public const string ParameterCharacter = "character";

        static void Record(string line) => Engine.Write("Analytics " + line);

        public static void LogEvent(string name) => Record("event " + name);
        public static void LogEvent(string name, string parameterName, string value) => LogEvent(name, new Parameter(parameterName, value));
        public static void LogEvent(string name, string parameterName, int value) => LogEvent(name, new Parameter(parameterName, value));
        public static void LogEvent(string name, string parameterName, double value) => LogEvent(name, new Parameter(parameterName, value));
        public static void LogEvent(string name, params Parameter[] parameters) =>
            Record("event " + name + string.Concat(parameters.Select(p => " " + p)));
        public static void SetCurrentScreen(string screenName, string screenClass) => Record("screen " + screenName);
        public static void SetUserId(string id) => Record("user " + id);
        public static void SetAnalyticsCollectionEnabled(bool enabled) => Record("collection " + (enabled ? "enabled" : "disabled"));
    }
}
