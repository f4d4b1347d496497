/*
 * Stand-in for the engine's static services: Time, Input, Application, Screen, PlayerPrefs (a JSON
 * file in persistentDataPath), Debug, JsonUtility (System.Text.Json over fields), TextAsset and the
 * inspector attributes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class Time
    {
        static double clock, real;
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time => (float)clock;
        internal static double timeAsDouble => clock;
        public static float realtimeSinceStartup => (float)real;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = Engine.FrameStep;
            deltaTime = Engine.FrameStep * timeScale;
            clock += deltaTime;
            real += unscaledDeltaTime;
        }
        internal static void ResetClock() { clock = real = 0; timeScale = 1f; frameCount = 0; deltaTime = unscaledDeltaTime = 0; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        static readonly List<KeyCode> queued = new List<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>Host: the key goes down on the next frame and up on the one after.</summary>
        public static void Press(KeyCode key) => queued.Add(key);
        /// <summary>Host: holds an axis at a value until set again.</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;

        internal static void NextFrame()
        {
            up = down;
            down = new HashSet<KeyCode>(queued);
            queued.Clear();
        }
        internal static void Clear() { queued.Clear(); down.Clear(); up.Clear(); axes.Clear(); }

        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
    }

    public enum RuntimePlatform { OSXPlayer, WindowsEditor, IPhonePlayer, Android }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>Set by the host; Android (the game's build target) by default.</summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        /// <summary>Set by the host; reachable by default.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        static string dataPath = Path.Combine(Path.GetTempPath(), "bike-racing-save");

        /// <summary>
        /// Unity has no setter. This one lets the host move the save folder: it creates the folder
        /// and reloads PlayerPrefs from the PlayerPrefs.json there, which drops any values not yet
        /// flushed.
        /// </summary>
        public static string persistentDataPath
        {
            get => dataPath;
            set { dataPath = value; Directory.CreateDirectory(value); PlayerPrefs.Load(); }
        }
        public static int loadedLevel => Engine.ActiveSceneIndex;
        public static void LoadLevel(int index) => Engine.RequestLoad(index);
        public static void LoadLevel(string name) => Engine.RequestLoad(Engine.SceneIndex(name));
        /// <summary>
        /// Only writes an output line; unlike Unity, it opens no browser or store page.
        /// </summary>
        public static void OpenURL(string url) => Engine.Write("OpenURL " + url);
        /// <summary>
        /// Only logs and sets Engine.QuitRequested; Unity closes the player instead.
        /// </summary>
        public static void Quit()
        {
            Engine.Write("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280, where Unity reports the real window or display size.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
        public static int sleepTimeout;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, JsonNode> values = new Dictionary<string, JsonNode>();
        static bool dirty;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Load()
        {
            values = new Dictionary<string, JsonNode>();
            if (File.Exists(FilePath) && JsonNode.Parse(File.ReadAllText(FilePath)) is JsonObject o)
                foreach (var kv in o) values[kv.Key] = kv.Value?.DeepClone();
            dirty = false;
        }
        internal static void Flush()
        {
            if (!dirty) return;
            Directory.CreateDirectory(Application.persistentDataPath);
            var o = new JsonObject();
            foreach (var kv in values) o[kv.Key] = kv.Value?.DeepClone();
            File.WriteAllText(FilePath, o.ToJsonString());
            dirty = false;
        }

        static void Set(string key, JsonNode v) { values[key] = v; dirty = true; }
        static T Get<T>(string key, T def)
        {
            if (values.TryGetValue(key, out var n) && n is JsonValue v && v.TryGetValue(out T r)) return r;
            return def;
        }

        public static void SetInt(string key, int value) => Set(key, JsonValue.Create(value));
        public static void SetFloat(string key, float value) => Set(key, JsonValue.Create((double)value));
        public static void SetString(string key, string value) => Set(key, JsonValue.Create(value ?? ""));
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) =>
            values.TryGetValue(key, out var n) && n is JsonValue v && v.GetValueKind() == JsonValueKind.Number && v.TryGetValue(out int r) ? r : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) =>
            values.TryGetValue(key, out var n) && n is JsonValue v && v.GetValueKind() == JsonValueKind.Number && v.TryGetValue(out double r) ? (float)r : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) =>
            values.TryGetValue(key, out var n) && n is JsonValue v && v.GetValueKind() == JsonValueKind.String ? v.GetValue<string>() : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) { if (values.Remove(key)) dirty = true; }
        public static void DeleteAll() { values.Clear(); dirty = true; }
        public static void Save() => Flush();
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Write(Format(message));
        public static void LogError(object message) => Engine.Write("Error: " + Format(message));
        static string Format(object m) => m == null ? "Null" : m is Array ? m.GetType().FullName : m.ToString();
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => ToNode(obj).ToJsonString();
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            var o = Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, o);
            return o;
        }

        /// <summary>Fields named in the text are overwritten; the others keep their values.</summary>
        public static void FromJsonOverwrite(string json, object target)
        {
            if (JsonNode.Parse(json) is not JsonObject o) return;
            foreach (var f in Engine.SerializedFields(target.GetType()))
                if (o.TryGetPropertyValue(f.Name, out var n))
                    f.SetValue(target, n == null ? null : n.Deserialize(f.FieldType, options));
        }

        static JsonNode ToNode(object obj)
        {
            var o = new JsonObject();
            foreach (var f in Engine.SerializedFields(obj.GetType()))
                o[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(obj), f.FieldType, options);
            return o;
        }
    }

    /// <summary>A text resource; the host loads its contents from src/Data.</summary>
    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text ?? ""; }
        public override string ToString() => text;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
}
