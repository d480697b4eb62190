// Stand-in for the Unity engine's static services: Time, Input, Screen, Application, PlayerPrefs
// (kept in a file in persistentDataPath), Debug and SystemInfo.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        private static readonly Stopwatch clock = Stopwatch.StartNew();

        public static float deltaTime;
        public static float time;
        public static float timeSinceLevelLoad;
        public static float timeScale = 1f;

        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32,
    }

    public enum TouchPhase
    {
        Began,
    }

    /// <summary>A host's touch lasts one frame, so its phase is always Began.</summary>
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>Key-ups and touches the host queued for this frame.</summary>
    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) => Engine.keysUp.Contains(key);

        public static int touchCount => Engine.touches.Count;

        public static Touch GetTouch(int index) => Engine.touches[index];
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 480 here, unlike Unity, which reports the size of the real screen or
        /// window.
        /// </summary>
        public static int width = 800;
        public static int height = 480;
    }

    public static class Application
    {
        public static string loadedLevelName => Engine.sceneName;

        public static int loadedLevel => Engine.SceneIndex(Engine.sceneName);

        public static int levelCount => Engine.SceneCount;

        /// <summary>Loads at the end of this frame.</summary>
        public static void LoadLevel(string name) => Engine.RequestLoad(name, 0);

        /// <summary>Loads in the background: the level comes in half a second later.</summary>
        public static AsyncOperation LoadLevelAsync(string name) => Engine.RequestLoad(name, 25);

        /// <summary>Writes PlayerPrefs to their file, as the player does when it quits.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.quit = true;
            Debug.Log("Application.Quit");
        }

        /// <summary>
        /// Only logs the address, unlike Unity, which opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        /// <summary>MOTORACE_DATA_PATH moves it.</summary>
        public static string persistentDataPath => Environment.GetEnvironmentVariable("MOTORACE_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MotoRace");
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, string> Values => values ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);

        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;

        public static void SetString(string key, string value) => Values[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string line = message?.ToString() ?? "Null";
            Engine.log.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Environment.MachineName.GetHashCode().ToString("x8");
    }
}
