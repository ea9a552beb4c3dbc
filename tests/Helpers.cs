using System;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the player: the engine, the preferences and every static of the game's scripts.</summary>
static class Player
{
    public static void Restart()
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
    }
}
