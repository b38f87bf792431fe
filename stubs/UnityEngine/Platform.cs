// A stand-in for the Unity engine: resources, scenes, saved settings and the platform's outside
// effects (URLs, quit, screenshots), written from the game's calls. Outside effects are recorded.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>A registered object, else the text file Resources/&lt;path&gt;.txt beside the running assembly.</summary>
        public static Object Load(string path)
        {
            if (Host.assets.TryGetValue(path, out Object asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file, new UTF8Encoding(false))) { name = Path.GetFileName(path) } : null;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            Type type = objectToOverwrite.GetType();
            object read = JsonSerializer.Deserialize(json, type, options);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                f.SetValue(objectToOverwrite, f.GetValue(read));
            }
        }
    }

    public static class Application
    {
        /// <summary>Host side: the folder that persistentDataPath names; else $WORDTOWER_DATA, else a folder of the user's.</summary>
        public static string dataFolder;
        /// <summary>Host side: every URL the game asked to open, and whether it asked to quit.</summary>
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitAsked;

        public static string persistentDataPath
        {
            get
            {
                string path = dataFolder ?? Environment.GetEnvironmentVariable("WORDTOWER_DATA")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WordTower");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit() { quitAsked = true; }

        internal static void Reset()
        {
            openedURLs.Clear();
            quitAsked = false;
        }
    }

    public static class PlayerPrefs
    {
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, string> Read()
        {
            var values = new Dictionary<string, string>();
            if (!File.Exists(FilePath)) return values;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
            }
            return values;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return Read().TryGetValue(key, out string v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Dictionary<string, string> values = Read();
            values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture);
            var lines = new List<string>();
            foreach (var pair in values) lines.Add(pair.Key + "=" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }

    public static class ScreenCapture
    {
        // A blank 1x1 PNG: drawing is not rebuilt, so the picture is a placeholder.
        static readonly byte[] blankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

        public static void CaptureScreenshot(string filename) { File.WriteAllBytes(filename, blankPng); }
    }

    public class WWW
    {
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string activeName = "";

        public static Scene GetActiveScene() { return new Scene { name = activeName }; }

        /// <summary>Applied at the end of the frame: every object not kept by DontDestroyOnLoad goes.</summary>
        public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }
    }
}
