using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh engine with its own empty save folder, and the game's statics are put
/// back as they were when the first test began.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly List<(FieldInfo field, object value)> statics = Snapshot();
    protected readonly string dataFolder;

    protected GameTest()
    {
        Restore();
        Host.Reset();
        Host.Seed(1);
        dataFolder = Path.Combine(Path.GetTempPath(), "wordtower-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dataFolder);
        Application.dataFolder = dataFolder;
    }

    public void Dispose()
    {
        Host.Reset();
        Restore();
        Directory.Delete(dataFolder, true);
    }

    static List<(FieldInfo, object)> Snapshot()
    {
        var list = new List<(FieldInfo, object)>();
        foreach (Type t in typeof(StageManager).Assembly.GetTypes())
        {
            if (t.IsGenericTypeDefinition) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.IsLiteral && !f.IsInitOnly) list.Add((f, Copy(f.GetValue(null))));
            }
        }
        return list;
    }

    /// <summary>Puts the game's statics back as at the first test, as a new run of the game would find them.</summary>
    protected static void Restore()
    {
        foreach (var (field, value) in statics) field.SetValue(null, Copy(value));
    }

    static object Copy(object value)
    {
        if (value is Array a) return a.Clone();
        if (value is IList list && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), list);
        return value;
    }

    /// <summary>A scene object with the named components.</summary>
    protected static GameObject Make(string name, params Type[] components)
    {
        var go = new GameObject(name);
        foreach (Type t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>A child object, named as the script looks it up.</summary>
    protected static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject go = Make(name, components);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    protected static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    protected static T GetField<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
    }

    protected static T GetStatic<T>(Type type, string name)
    {
        return (T)type.GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
    }

    /// <summary>A prefab: out of the scene, its scripts not woken until it is instantiated.</summary>
    protected static GameObject Prefab(string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        foreach (Type t in components) go.AddComponent(t);
        Host.MakeAsset(go);
        return go;
    }

    /// <summary>The stage sheet asset, as the scene hands it to UIManager.</summary>
    protected static Entity_ixbero_word LoadSheets()
    {
        var sheets = ScriptableObject.CreateInstance<Entity_ixbero_word>();
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "Entity_ixbero_word.json")), sheets);
        return sheets;
    }

    /// <summary>The persistent managers the first scene holds.</summary>
    protected static void MakeManagers()
    {
        Make("SaveDataManager", typeof(SaveDataManager));
        Make("StageManager", typeof(StageManager));
        Make("PlayManager", typeof(PlayManager));
        Make("phaseManager", typeof(phaseManager));
        Make("UIManager", typeof(UIManager)).GetComponent<UIManager>().entity_Ixbero_Word = LoadSheets();
    }

    protected static string Text(string path) { return PlayManager.GetTextResources("Text/" + path); }

    /// <summary>A plain part prefab for each katakana of the word, as the scene's assets would hold.</summary>
    protected static void RegisterParts(string word)
    {
        foreach (char c in word)
        {
            string path = "Prefabs/parts/" + c;
            if (Resources.Load(path) != null) continue;
            Host.Register(path, Prefab(c.ToString(), typeof(Rigidbody2D)));
        }
    }
}
