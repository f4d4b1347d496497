/*
 * The host's helpers for building scene objects in code, as the engine would load them from its
 * scenes: named objects under parents, UI texts and images, buttons wired to their handlers, blank
 * art and sound placeholders, prefab templates and the text assets from src/Data.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Build
    {
        public static GameObject Object(string name, GameObject parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            if (!active) go.SetActive(false);
            return go;
        }

        public static T Object<T>(string name, GameObject parent = null) where T : Component => Object(name, parent).AddComponent<T>();

        public static Text Text(string name, GameObject parent, string text = "", string key = null)
        {
            var t = Object(name, parent).AddComponent<Text>();
            t.text = text;
            if (key != null) t.gameObject.AddComponent<LocalizedText>().key = key;
            return t;
        }

        public static Image Image(string name, GameObject parent, bool active = true)
        {
            var go = Object(name, parent, active);
            return go.AddComponent<Image>();
        }

        public static Button Button(string name, GameObject parent, Action onClick, bool active = true)
        {
            var go = Object(name, parent, active);
            go.AddComponent<Image>();
            var b = go.AddComponent<Button>();
            if (onClick != null) b.onClick.AddListener(onClick);
            return b;
        }

        public static GameObject Prefab(string name) => Engine.MakePrefab(new GameObject(name));

        public static AudioClip Clip(string name) => new AudioClip(name);
        public static Sprite Sprite(string name) => new Sprite(name);
        public static Texture2D Texture(string name) => new Texture2D(64, 64) { name = name };

        public static TextAsset Data(string file) =>
            new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file))) { name = Path.GetFileNameWithoutExtension(file) };
    }
}
