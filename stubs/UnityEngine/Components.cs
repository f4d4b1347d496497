/*
 * Stand-in for the engine's built-in components and assets: audio (records what plays), Animator
 * (records the played state, no motion), Renderer, Material, textures (PNG through the
 * StbImageWriteSharp and StbImageSharp packages), Camera, and the physics pieces (BoxCollider,
 * Rigidbody) whose axis-aligned boxes are tested in pairs each FixedUpdate; as in the engine, the
 * contact messages reach disabled scripts too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A sound asset; art and sound are blank placeholders here.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        bool playing;
        /// <summary>As in the engine, a source without a clip plays nothing.</summary>
        public bool isPlaying => playing && clip != null;
        /// <summary>Every clip this source started, in order.</summary>
        public readonly List<string> Played = new List<string>();

        public void Play() { playing = clip != null; Played.Add(clip?.name); }
        public void PlayOneShot(AudioClip c) => Played.Add(c?.name);
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) => Engine.Write("Sound " + (c?.name ?? "null"));
    }

    public enum AnimatorUpdateMode { Normal, UnscaledTime }

    public class Animator : Behaviour
    {
        public AnimatorUpdateMode updateMode;
        public string State { get; private set; } = "";

        public void Play(string stateName) => State = stateName;
        /// <summary>
        /// The value is dropped here, whereas Unity stores the parameter and it can drive state
        /// transitions. Only Play changes State.
        /// </summary>
        public void SetBool(string n, bool v) { }
    }

    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        byte[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 4];
        }

        public byte[] EncodeToPNG()
        {
            using var ms = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(pixels, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
            return ms.ToArray();
        }

        public bool LoadImage(byte[] data)
        {
            try
            {
                var img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
                width = img.Width; height = img.Height; pixels = img.Data;
                return true;
            }
            catch (Exception) { return false; }
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public Material material = new Material("Default-Material");
    }

    public class Camera : Behaviour
    {
        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    [Flags]
    public enum RigidbodyConstraints { FreezeAll = 126 }

    public class Rigidbody : Component
    {
        /// <summary>
        /// These are stored but nothing reads them here: no body falls or moves. Unity integrates
        /// velocity and gravity and applies the constraints each physics step.
        /// </summary>
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        /// <summary>
        /// Unity's Collision also carries contact points, relative velocity and impulse. Here only
        /// the other collider, and its GameObject, are available.
        /// </summary>
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics
    {
        /// <summary>
        /// The box uses only position, lossy scale and size, so rotation is ignored. A cube rotated
        /// 45 degrees keeps its unrotated extent here, unlike Unity, which tests oriented boxes.
        /// Only BoxColliders take part in the test.
        /// </summary>
        static (Vector3 min, Vector3 max) Box(BoxCollider b)
        {
            Vector3 c = b.transform.position;
            Vector3 s = Vector3.Scale(b.transform.lossyScale, b.size) * 0.5f;
            s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            return (c - s, c + s);
        }

        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y && a.min.z <= b.max.z && a.max.z >= b.min.z;

        internal static void Step(HashSet<(Collider, Collider)> contacts)
        {
            var boxes = Engine.LiveObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<BoxCollider>()).Where(b => b.enabled && !b.destroyed)
                .Select(b => (col: b, box: Box(b), body: b.attachedRigidbody)).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var a = boxes[i]; var b = boxes[j];
                    if (a.body == null && b.body == null) continue;
                    if (a.body != null && a.body == b.body) continue;
                    if (Overlap(a.box, b.box)) now.Add((a.col, b.col));
                }
            foreach (var pair in now.Where(p => !contacts.Contains(p)).ToList()) Send(pair, "Enter");
            foreach (var pair in contacts.Where(p => !now.Contains(p)).ToList())
                if (pair.Item1 && pair.Item2) Send(pair, "Exit");
            contacts.Clear();
            foreach (var p in now) contacts.Add(p);
        }

        static void Send((Collider a, Collider b) pair, string phase)
        {
            bool trigger = pair.a.isTrigger || pair.b.isTrigger;
            Deliver(pair.a, pair.b, trigger, phase);
            Deliver(pair.b, pair.a, trigger, phase);
        }

        static void Deliver(Collider self, Collider other, bool trigger, string phase)
        {
            if (!self || !self.gameObject.activeInHierarchy) return;
            object arg = trigger ? other : (object)new Collision { collider = other };
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            var targets = new List<GameObject> { self.gameObject };
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (var go in targets)
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                    if (mb.awoken && !mb.destroyed) Engine.Call(mb, message, new[] { arg }, true);
        }
    }

    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }
}
