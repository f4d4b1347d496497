/*
 * Stand-in for the engine's player loop, and the host's handle on it. The host (the example, or a
 * test) registers scene builders in build order, loads a scene, and steps frames: Start, FixedUpdate
 * with box-overlap contacts, Update, Invokes, coroutines, LateUpdate, OnGUI, then destroys and a
 * pending scene load at the end of the frame. Time advances by a fixed 1/60 s step so runs repeat.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal double resumeAt = double.NegativeInfinity;
        internal int yieldedFrame;
        internal bool done;
    }

    public static class Engine
    {
        public const float FrameStep = 1f / 60f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour mb, string name, double due, float repeat)> invokes = new List<(MonoBehaviour, string, double, float)>();
        static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        static readonly List<Action> nextFrame = new List<Action>();
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static int pendingScene = -1;
        static bool building;

        /// <summary>Every line the game logged, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Exceptions thrown by the game's callbacks (logged, as the engine does, and kept going).</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Where log lines are printed; null prints nothing.</summary>
        public static TextWriter Output = Console.Out;
        public static int ActiveSceneIndex { get; private set; } = -1;
        public static string ActiveSceneName => ActiveSceneIndex < 0 ? "" : scenes[ActiveSceneIndex].name;
        public static bool QuitRequested { get; internal set; }
        internal static event Action ResetHooks;

        public static void Write(string line)
        {
            Log.Add(line);
            Output?.WriteLine(line);
        }

        // ---- host API ----

        public static void RegisterScene(string name, Action build) => scenes.Add((name, build));
        public static IReadOnlyList<string> SceneNames => scenes.Select(s => s.name).ToList();

        /// <summary>Loads a scene at once (the host's start); the game's own loads wait for the end of the frame.</summary>
        public static void LoadSceneNow(string name) => DoLoad(SceneIndex(name));

        public static void Step()
        {
            Time.Advance();
            Input.NextFrame();
            var due = nextFrame.ToList();
            nextFrame.Clear();
            foreach (var a in due) Guard(a);

            // Scripts enabled by another Start start in the same frame, before any Update.
            for (var pending = Live(); pending.Count > 0; pending = Live().Where(mb => !mb.started && mb.enabled).ToList())
                foreach (var mb in pending)
                    if (!mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
                    {
                        mb.started = true;
                        var m = FindMethod(mb.GetType(), "Start");
                        if (m != null) Guard(() => { var r = m.Invoke(mb, null); if (r is IEnumerator e) StartCoroutine(mb, e, "Start"); });
                    }
            if (Time.timeScale > 0f)
            {
                // Unity runs FixedUpdate and the physics step on their own fixed timestep
                // (Time.fixedDeltaTime), zero or more times per frame. Here they run exactly once
                // per frame while timeScale is above zero, followed by the contact messages.
                Broadcast("FixedUpdate");
                Physics.Step(contacts);
            }
            Broadcast("Update");
            RunInvokes();
            RunCoroutines();
            Broadcast("LateUpdate");
            GUI.BeginPass();
            // Unity calls OnGUI at least twice per frame, for a layout and a repaint event, and
            // again for each input event. Here it is called once per frame, inside a single GUI
            // pass.
            Broadcast("OnGUI");
            GUI.EndPass();
            RunDestroys();
            PlayerPrefs.Flush();
            if (pendingScene >= 0)
            {
                int s = pendingScene;
                pendingScene = -1;
                DoLoad(s);
            }
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameStep));
            for (int i = 0; i < frames && !QuitRequested; i++) Step();
        }

        /// <summary>Presses the active, interactable button of that name, as a tap would.</summary>
        public static bool Click(string name)
        {
            var button = LiveObjects().Where(g => g.name == name && g.activeInHierarchy)
                .Select(g => g.GetComponent<UI.Button>()).FirstOrDefault(b => b != null && b.interactable && b.enabled);
            if (button == null) return false;
            Guard(() => button.onClick.Invoke());
            return true;
        }

        public static void Focus(bool focused)
        {
            foreach (var mb in Live()) Call(mb, "OnApplicationFocus", new object[] { focused }, false);
        }

        /// <summary>Destroys every object and clears all engine and service state (tests start from here).</summary>
        public static void Reset()
        {
            foreach (var g in objects.ToList()) if (g.transform.parent is null) DestroyNow(g);
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear(); nextFrame.Clear();
            contacts.Clear(); Log.Clear(); Errors.Clear();
            pendingScene = -1; ActiveSceneIndex = -1; QuitRequested = false;
            Time.ResetClock(); Input.Clear(); GUI.Clear(); AudioListener.pause = false;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.platform = RuntimePlatform.Android;
            ResetHooks?.Invoke();
        }

        /// <summary>Marks a host-built template: it is kept out of the scene until instantiated.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        public static IEnumerable<GameObject> LiveObjects() =>
            objects.Where(g => !g.destroyed && !g.transform.root.gameObject.prefab).ToList();

        // ---- scheduling for the stand-ins ----

        internal static void NextFrame(Action a) => nextFrame.Add(a);

        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= scenes.Count) { Debug.LogError("Scene " + index + " couldn't be loaded"); return; }
            pendingScene = index;
        }
        internal static int SceneIndex(string name)
        {
            int i = scenes.FindIndex(s => s.name == name);
            if (i < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
            return i;
        }

        static void DoLoad(int index)
        {
            if (index < 0) return;
            foreach (var g in objects.ToList())
                if (!g.destroyed && g.transform.parent is null && !g.keptAcrossScenes) DestroyNow(g);
            destroys.RemoveAll(d => d.obj.destroyed);
            ActiveSceneIndex = index;
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            foreach (var g in LiveObjects().Where(g => g.activeInHierarchy)) Awaken(g);
            foreach (var mb in Live()) Call(mb, "OnLevelWasLoaded", new object[] { index }, false);
        }

        // ---- object lifecycle ----

        internal static void Register(GameObject g) => objects.Add(g);

        static bool InScene(GameObject g) => !g.destroyed && !g.transform.root.gameObject.prefab;

        static List<MonoBehaviour> Live() =>
            behaviours.Where(mb => !mb.destroyed && mb.awoken && mb.gameObject.activeInHierarchy && InScene(mb.gameObject)).ToList();

        static void Broadcast(string message)
        {
            foreach (var mb in Live())
                if (mb.enabled && mb.started && !mb.destroyed && mb.gameObject.activeInHierarchy)
                    Call(mb, message, null, false);
        }

        static void Awaken(GameObject g)
        {
            foreach (var c in g.components.ToList())
                if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed && g.activeInHierarchy)
                {
                    mb.awoken = true;
                    Call(mb, "Awake", null, false);
                    if (mb.enabled && !mb.destroyed && g.activeInHierarchy) Call(mb, "OnEnable", null, false);
                }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (!building && c.gameObject.activeInHierarchy && InScene(c.gameObject)) Awaken(c.gameObject);
        }

        internal static void ActiveChanged(GameObject g, bool active)
        {
            foreach (var t in g.transform.Walk())
            {
                var go = t.gameObject;
                if (go != g && !go.activeFlag) continue;
                if (go.activeInHierarchy != active) continue;
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (active && !building && InScene(go))
                    {
                        if (!mb.awoken) Awaken(go);
                        else if (mb.enabled) Call(mb, "OnEnable", null, false);
                    }
                    else if (!active && mb.awoken)
                    {
                        if (mb.enabled) Call(mb, "OnDisable", null, false);
                        StopCoroutines(mb, c => true);
                    }
                }
            }
        }

        internal static void EnabledChanged(Behaviour b, bool enabled)
        {
            if (b is MonoBehaviour mb && mb.awoken && !building && mb.gameObject.activeInHierarchy)
                Call(mb, enabled ? "OnEnable" : "OnDisable", null, false);
        }

        internal static void ScheduleDestroy(Object obj, float t) => destroys.Add((obj, Time.timeAsDouble + t));

        static void RunDestroys()
        {
            var due = destroys.Where(d => d.due <= Time.timeAsDouble + 1e-9).ToList();
            destroys.RemoveAll(d => d.due <= Time.timeAsDouble + 1e-9);
            foreach (var d in due) if (!d.obj.destroyed) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject g)
            {
                foreach (var t in g.transform.Walk().Reverse())
                    foreach (var c in t.gameObject.components.ToList()) DestroyComponent(c, false);
                foreach (var t in g.transform.Walk().Reverse()) t.gameObject.destroyed = true;
                g.transform.parent?.children.Remove(g.transform);
                foreach (var t in g.transform.Walk()) objects.Remove(t.gameObject);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform silently does nothing here. Unity also refuses it, but
                // logs an error.
                if (c is Transform) return;
                DestroyComponent(c, true);
            }
        }

        static void DestroyComponent(Component c, bool detach)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && mb.awoken)
            {
                if (mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable", null, false);
                Call(mb, "OnDestroy", null, false);
                StopCoroutines(mb, x => true);
                invokes.RemoveAll(i => i.mb == mb);
            }
            c.destroyed = true;
            if (c is MonoBehaviour m) behaviours.Remove(m);
            if (detach) c.gameObject.components.Remove(c);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? pos, Quaternion? rot, Transform parent, bool worldStays)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(src, map);
            copy.name = src.name + "(Clone)";
            copy.prefab = false;
            copy.keptAcrossScenes = false;
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    CopySerialized(from, (Component)pair.Value, map);
            if (parent != null) copy.transform.SetParent(parent, worldStays && pos == null);
            if (pos != null) copy.transform.position = pos.Value;
            if (rot != null) copy.transform.rotation = rot.Value;
            foreach (var c in map.Values.OfType<MonoBehaviour>()) behaviours.Add(c);
            if (!building && copy.activeInHierarchy)
                foreach (var t in copy.transform.Walk()) if (t.gameObject.activeInHierarchy) Awaken(t.gameObject);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, activeFlag = src.activeFlag };
            if (src.transform is RectTransform) g.AddComponent<RectTransform>();
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (var c in src.components.Skip(1))
            {
                if (c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObjectRef = g;
                if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabled;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (var child in src.transform.children)
            {
                var cc = CloneTree(child.gameObject, map);
                cc.transform.SetParent(g.transform, false);
            }
            return g;
        }

        static void CopySerialized(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
        }

        static object CopyValue(object v, Type type, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is string || type.IsPrimitive || type.IsEnum) return v;
            if (v is Array a)
            {
                var et = type.GetElementType() ?? a.GetType().GetElementType();
                var n = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), et, map), i);
                return n;
            }
            if (v is IList list && type.IsGenericType)
            {
                var et = type.GetGenericArguments()[0];
                var n = (IList)Activator.CreateInstance(type);
                foreach (var e in list) n.Add(CopyValue(e, et, map));
                return n;
            }
            if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
            {
                var n = Activator.CreateInstance(type, true);
                CopySerialized(v, n, map);
                return n;
            }
            return v;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) &&
                        (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        /// <summary>As the inspector does: null strings, arrays, lists and serializable classes get an empty value.</summary>
        internal static void FillInspectorDefaults(object target, int depth = 0)
        {
            if (depth > 4) return;
            foreach (var f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null) continue;
                var t = f.FieldType;
                object v = null;
                if (t == typeof(string)) v = "";
                else if (t.IsArray && Serializable(t.GetElementType())) v = Array.CreateInstance(t.GetElementType(), 0);
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0])) v = Activator.CreateInstance(t);
                else if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false))
                {
                    v = Activator.CreateInstance(t, true);
                    FillInspectorDefaults(v, depth + 1);
                }
                if (v != null) f.SetValue(target, v);
            }
        }

        static bool Serializable(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) ||
            (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsInterface);

        // ---- messages ----

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methodCache[(type, name)] = m;
        }

        internal static bool Call(MonoBehaviour mb, string name, object[] args, bool message)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] callArgs = ps.Length == 0 ? null : new[] { args != null && args.Length > 0 ? ConvertArg(args[0], ps[0].ParameterType) : (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
            Guard(() =>
            {
                var r = m.Invoke(mb, callArgs);
                if (r is IEnumerator e && message) StartCoroutine(mb, e, name);
            });
            return true;
        }

        internal static object ConvertArg(object v, Type t)
        {
            if (v == null || t.IsInstanceOfType(v)) return v;
            if (t == typeof(int) && v is float f) return (int)Math.Round(f);
            if (t == typeof(int) && v is double d) return (int)Math.Round(d);
            if (v is IConvertible && (t.IsPrimitive)) return Convert.ChangeType(v, t);
            return v;
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (TargetInvocationException e) when (e.InnerException != null) { Report(e.InnerException); }
            catch (Exception e) { Report(e); }
        }

        static void Report(Exception e)
        {
            Errors.Add(e);
            // Unity's console keeps the whole stack trace. Here the log line keeps the exception
            // type, its message and only the first four lines of the trace.
            Write(e.GetType().Name + ": " + e.Message + "\n" + string.Join("\n", (e.StackTrace ?? "").Split('\n').Take(4)));
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat) =>
            invokes.Add((mb, name, Time.timeAsDouble + time, repeat));
        internal static void CancelInvoke(MonoBehaviour mb, string name) => invokes.RemoveAll(i => i.mb == mb && (name == null || i.name == name));
        internal static bool IsInvoking(MonoBehaviour mb, string name) => invokes.Any(i => i.mb == mb && i.name == name);

        static void RunInvokes()
        {
            foreach (var inv in invokes.Where(i => i.due <= Time.timeAsDouble + 1e-9).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Remove(inv)) continue;
                if (inv.mb.destroyed) continue;
                if (inv.repeat > 0) invokes.Add((inv.mb, inv.name, inv.due + inv.repeat, inv.repeat));
                Call(inv.mb, inv.name, null, false);
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, routine = routine, methodName = name };
            if (routine == null) { c.done = true; return c; }
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(c => c.owner == owner && which(c)).ToList()) { c.done = true; coroutines.Remove(c); }
        }

        static void RunCoroutines()
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
                if (c.yieldedFrame == Time.frameCount) continue;
                if (Time.timeAsDouble + 1e-9 < c.resumeAt) continue;
                Advance(c);
            }
        }

        // Runs the routine to its next yield: WaitForSeconds waits in scaled time, anything else a frame.
        static void Advance(Coroutine c)
        {
            c.resumeAt = double.NegativeInfinity;
            bool more = false;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); }
            if (more)
            {
                c.yieldedFrame = Time.frameCount;
                // Unity resumes a WaitForEndOfFrame after rendering, a WaitForFixedUpdate after
                // the next fixed step, and a yielded Coroutine only when that coroutine finishes.
                // Here every yielded value other than WaitForSeconds, including a nested
                // Coroutine, resumes on the next frame.
                if (c.routine.Current is WaitForSeconds w) c.resumeAt = Time.timeAsDouble + w.seconds;
                return;
            }
            c.done = true;
            coroutines.Remove(c);
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
