// A replacement for the SaveData utility that the scripts call and that this project does not hold:
// only the members called. Every Set is written to a file under Application.persistentDataPath, and
// a new run reads it back.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class SaveData
{
    static string FilePath { get { return Path.Combine(Application.persistentDataPath, "savedata.json"); } }

    static Dictionary<string, JsonElement> Read()
    {
        if (!File.Exists(FilePath)) return new Dictionary<string, JsonElement>();
        return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath));
    }

    static T Get<T>(string key, T defaultValue)
    {
        return Read().TryGetValue(key, out JsonElement value) ? value.Deserialize<T>() : defaultValue;
    }

    static void Set<T>(string key, T value)
    {
        Dictionary<string, JsonElement> values = Read();
        values[key] = JsonSerializer.SerializeToElement(value);
        File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
    }

    public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
    public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
    public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
    public static List<T> GetList<T>(string key) { return Get(key, new List<T>()); }

    public static void SetInt(string key, int value) { Set(key, value); }
    public static void SetFloat(string key, float value) { Set(key, value); }
    public static void SetString(string key, string value) { Set(key, value); }
    public static void SetList<T>(string key, List<T> value) { Set(key, value); }

    public static void Clear() { File.Delete(FilePath); }
}
