using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the engine's part for a test, as the example does.</summary>
static class Player
{
    /// <summary>A fresh start of the player (engine, preferences and every static of the game's scripts), then MainScene, with the script first placed before all of its objects.</summary>
    public static void Start(RuntimePlatform platform = RuntimePlatform.Android, Type first = null)
    {
        EngineHost.Reset();
        foreach (Type t in typeof(GameData).Assembly.GetTypes())
        {
            if (t.IsGenericTypeDefinition) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, null);
            }
        }
        Application.platform = platform;
        Scenes.Register();
        if (first != null)
        {
            MethodInfo build = typeof(Scenes).GetMethod("BuildMainScene", BindingFlags.NonPublic | BindingFlags.Static);
            EngineHost.RegisterScene("MainScene", () => { EngineHost.Create(first.Name, null, first); build.Invoke(null, null); });
        }
        EngineHost.LoadScene("MainScene");
        Frame();
    }

    /// <summary>Runs frames as the example does.</summary>
    public static void Frame(int count = 1)
    {
        for (int i = 0; i < count; i++) Program.Step();
    }

    public static GameObject Find(string path) { return GameObject.Find(path); }

    public static void Click(string path)
    {
        Assert.True(EngineHost.Click(Find(path)), path);
        Frame();
    }

    public static void Toggle(string path)
    {
        Assert.True(EngineHost.Toggle(Find(path)), path);
        Frame();
    }

    /// <summary>The Android side calls UnityCallJava, then a frame runs.</summary>
    public static void Java(string method, string arg)
    {
        EngineHost.SendMessage("UnityCallJava", method, arg);
        Frame();
    }

    public static T Private<T>(object target, string field)
    {
        return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
    }

    public static float Alpha(string path) { return Find(path).GetComponent<CanvasGroup>().alpha; }

    public static string Text(string path) { return Find(path).GetComponent<UnityEngine.UI.Text>().text; }

    public static int Gold { get { return PlayerPrefs.GetInt("Gold", 50); } }
}
