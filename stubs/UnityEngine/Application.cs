// Stand-in for Unity's engine API (UnityEngine): the application, saved preferences, input and remote settings.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate;
        public static string version = "1.0";
        public static readonly SystemLanguage systemLanguage =
            System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
            {
                "ru" => SystemLanguage.Russian, "be" => SystemLanguage.Belarusian, "uk" => SystemLanguage.Ukrainian,
                "en" => SystemLanguage.English, _ => SystemLanguage.Unknown
            };

        /// <summary>The data folder: GAME_DATA, or a folder under the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".tycoon-game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>The StreamingAssets folder copied beside the built game.</summary>
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    /// <summary>Kept in a file under the data folder, so it lasts between runs.</summary>
    public static class PlayerPrefs
    {
        static string File => Path.Combine(Application.persistentDataPath, "prefs.json");

        static Dictionary<string, string> Read() =>
            System.IO.File.Exists(File) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();

        static void Write(Dictionary<string, string> prefs) => System.IO.File.WriteAllText(File, JsonConvert.SerializeObject(prefs, Formatting.Indented));

        public static bool HasKey(string key) => Read().ContainsKey(key);
        public static string GetString(string key) => Read().TryGetValue(key, out var v) ? v : "";

        public static void SetString(string key, string value)
        {
            var prefs = Read();
            prefs[key] = value;
            Write(prefs);
        }

        public static void DeleteKey(string key)
        {
            var prefs = Read();
            if (prefs.Remove(key)) Write(prefs);
        }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    /// <summary>Key/value pairs from remote-settings.json in the data folder (absent: no keys). Updated is raised once
    /// on the first frame after a scene's Start calls, as when Unity's fetch completes, and again on ForceUpdate.</summary>
    public static class RemoteSettings
    {
        public delegate void UpdatedEventHandler();
        public static event UpdatedEventHandler Updated;
        static bool pending;

        static JObject Values
        {
            get
            {
                var file = Path.Combine(Application.persistentDataPath, "remote-settings.json");
                return System.IO.File.Exists(file) ? JObject.Parse(System.IO.File.ReadAllText(file)) : new JObject();
            }
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static string GetString(string key) => Values.Value<string>(key) ?? "";
        public static int GetInt(string key) => Values.Value<int?>(key) ?? 0;
        public static void ForceUpdate() => pending = true;

        internal static void SceneStarted() => pending = true;

        internal static void Reset()
        {
            Updated = null;
            pending = false;
        }

        internal static void Tick()
        {
            if (!pending) return;
            pending = false;
            // As in Unity, a handler that throws stops the ones after it.
            if (Updated != null) Engine.Guard(() => Updated());
        }
    }
}
