/*
 * Stand-in for the engine's immediate-mode GUI. Nothing is drawn: each OnGUI pass numbers the
 * buttons in the order they are drawn, and GUI.Button returns true for the one the host clicked;
 * TextField returns what the host typed; Window calls its function at once.
 */
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyle { }
    public class GUISkin : Object { }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;
        static int counter, click;
        static string typed;
        static List<string> drawing = new List<string>();

        /// <summary>What the last OnGUI pass drew: numbered buttons, labels and fields.</summary>
        public static IReadOnlyList<string> LastPass { get; private set; } = new List<string>();

        /// <summary>Host: the N-th button (from 1) drawn in the next pass returns true.</summary>
        public static void Click(int n) => click = n;
        /// <summary>Host: the next TextField drawn returns this text.</summary>
        public static void Type(string text) => typed = text;

        internal static void BeginPass() { counter = 0; drawing = new List<string>(); }
        internal static void EndPass() { click = 0; LastPass = drawing; }
        internal static void Clear() { click = 0; typed = null; LastPass = new List<string>(); color = Color.white; }

        public static bool Button(Rect r, string text) => Button(r, text, null);
        public static bool Button(Rect r, string text, GUIStyle style)
        {
            counter++;
            drawing.Add("gui " + counter + ": button \"" + text + "\"");
            if (counter != click) return false;
            click = 0;
            return true;
        }
        public static void Label(Rect r, string text) { if (!string.IsNullOrWhiteSpace(text)) drawing.Add("label \"" + text.Trim() + "\""); }
        public static void Box(Rect r, string text, GUIStyle style) => Label(r, text);
        public static void Box(Rect r, Texture image, GUIStyle style) { }
        public static void DrawTexture(Rect r, Texture image) { }
        public static string TextField(Rect r, string text)
        {
            if (typed != null) { text = typed; typed = null; }
            drawing.Add("field \"" + text + "\"");
            return text;
        }
        public delegate void WindowFunction(int id);
        public static Rect Window(int id, Rect r, WindowFunction func, string title)
        {
            drawing.Add("window \"" + title + "\"");
            func(id);
            return r;
        }
    }
}
