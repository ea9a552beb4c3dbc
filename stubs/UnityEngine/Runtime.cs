// Stand-in for the Unity engine's runtime services: attributes, Time, Screen, Application, Input, Debug, PlayerPrefs, Resources and assets.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
    }

    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
        /// <summary>
        /// Always sets the quit flag, even though platform defaults to WindowsEditor here, unlike
        /// Unity, which ignores Quit in the Editor.
        /// </summary>
        public static void Quit() { EngineHost.QuitRequested = true; }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return EngineHost.s_keys.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue) { return s_values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { s_values[key] = value; }
        public static string GetString(string key, string defaultValue) { return s_values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { s_values[key] = value; }
        public static void DeleteAll() { s_values.Clear(); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>Loads from the Resources folder beside the program: TextAsset from .xml, Sprite from .png.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

        public static Object Load(string path, Type systemTypeInstance)
        {
            bool text = systemTypeInstance == typeof(TextAsset);
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + (text ? ".xml" : ".png"));
            if (s_loaded.TryGetValue(file, out Object asset)) return asset;
            if (!File.Exists(file)) return null;
            asset = text ? new TextAsset { text = File.ReadAllText(file) } : new Sprite();
            asset.name = Path.GetFileName(path);
            s_loaded[file] = asset;
            return asset;
        }
    }
}
