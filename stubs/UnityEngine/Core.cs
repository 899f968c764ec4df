// Stand-in for the Unity engine: Time, Input, Screen, Application, Debug and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Scaled seconds since play started.</summary>
        public static float time => (float)Engine.time;
        /// <summary>Scaled seconds the current frame took.</summary>
        public static float deltaTime => Engine.deltaTime;
        public static float timeScale = 1f;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static int touchCount => Engine.touches.Length;
        public static Touch[] touches => (Touch[])Engine.touches.Clone();
        /// <summary>True in the frame the key was released.</summary>
        public static bool GetKeyUp(KeyCode key) => Engine.keysUp.Contains(key);
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Application
    {
        public static bool isPlaying => Engine.playing;

        /// <summary>Sends OnApplicationQuit to every behaviour and ends play.</summary>
        public static void Quit() => Engine.Quit();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    /// <summary>Kept in a file of this user's, outside the project, so values outlive the process.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-stand-in", "PlayerPrefs.json");
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out string v) ? v : defaultValue;
        /// <summary>
        /// Ints are stored as decimal text in the same table as strings, so GetString on an int key
        /// returns its digits, and GetInt reads a string key that parses ("12" gives 12). Unity
        /// keeps the two types apart and returns the default for a key of the other type.
        /// </summary>
        public static void SetInt(string key, int value) => Values[key] = value.ToString();
        public static void SetString(string key, string value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, JsonSerializer.Serialize(Values));
        }
    }
}
