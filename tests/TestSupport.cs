using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: each test starts on an empty engine (no scene objects, no PlayerPrefs) and with the
/// static state of the game and of the non-engine stand-ins as it was before the first test ran.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly List<KeyValuePair<FieldInfo, object>> initial = new List<KeyValuePair<FieldInfo, object>>();
    static readonly Dictionary<object, object[]> initialItems = new Dictionary<object, object[]>();

    static GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH",
            System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".json"));
        foreach (var asm in new[] { typeof(PlayerSystem).Assembly, typeof(adm).Assembly })
            foreach (var type in asm.GetTypes())
            {
                string ns = type.Namespace ?? "";
                if (type.ContainsGenericParameters || ns.StartsWith("UnityEngine") && !ns.StartsWith("UnityEngine.Purchasing"))
                    continue; // the engine stand-in is reset by EngineLoop.Reset
                RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral)
                        continue;
                    object value = f.GetValue(null);
                    if (!f.IsInitOnly)
                        initial.Add(new KeyValuePair<FieldInfo, object>(f, value));
                    if (value is IList && !(value is Array) || value is IDictionary)
                        initialItems[value] = Items(value);
                }
            }
    }

    static object[] Items(object collection)
    {
        var items = new List<object>();
        var dict = collection as IDictionary;
        if (dict != null)
            foreach (DictionaryEntry entry in dict)
                items.Add(entry);
        else
            foreach (var item in (IEnumerable)collection)
                items.Add(item);
        return items.ToArray();
    }

    protected GameTest()
    {
        EngineLoop.Reset();
        foreach (var pair in initial)
            pair.Key.SetValue(null, pair.Value);
        foreach (var pair in initialItems)
        {
            var list = pair.Key as IList;
            var dict = pair.Key as IDictionary;
            if (list != null) list.Clear(); else dict.Clear();
            foreach (var item in pair.Value)
            {
                if (list != null) list.Add(item);
                else { var entry = (DictionaryEntry)item; dict[entry.Key] = entry.Value; }
            }
        }
    }

    public void Dispose()
    {
        EngineLoop.Reset();
    }

    /// <summary>Steps the engine's frame loop `frames` times, `seconds` each.</summary>
    protected static void Step(int frames = 1, float seconds = 0.02f)
    {
        for (int i = 0; i < frames; i++)
            EngineLoop.Step(seconds);
    }
}
