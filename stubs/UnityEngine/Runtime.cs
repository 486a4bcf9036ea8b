// A stand-in for the Unity engine: time, screen, input, level loading, saved preferences and the
// log. The host sets what the engine would (time, screen size, input) and carries out level loads.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1.0f;
        // Real seconds, which run on whatever timeScale is.
        public static float realtimeSinceStartup;
    }

    public static class Screen
    {
        public static int width = 800;
        public static int height = 480;
    }

    public static class Input
    {
        // As in Unity, y counts from the bottom of the screen.
        public static Vector3 mousePosition;
        public static bool ButtonHeld;
        public static bool ButtonReleased;

        public static bool GetMouseButton(int button)
        {
            return button == 0 && ButtonHeld;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && ButtonReleased;
        }
    }

    public static class Application
    {
        public static string loadedLevelName = string.Empty;
        // The level asked for during this frame, a name or an index; the last request wins and
        // the host loads it at the end of the frame.
        public static object RequestedLevel;

        public static void LoadLevel(string name)
        {
            RequestedLevel = name;
        }

        public static void LoadLevel(int index)
        {
            RequestedLevel = index;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("url: " + url);
        }
    }

    // Kept in a file, a key a line, written on every change so that progress lasts from run to run.
    public static class PlayerPrefs
    {
        private static string FilePath;
        private static readonly SortedDictionary<string, string> Values = new SortedDictionary<string, string>(StringComparer.Ordinal);

        public static void Open(string path)
        {
            FilePath = path;
            Values.Clear();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0)
                    {
                        Values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                }
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            int result;
            return Values.TryGetValue(key, out value) && int.TryParse(value, out result) ? result : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            if (FilePath != null)
            {
                List<string> lines = new List<string>();
                foreach (KeyValuePair<string, string> pair in Values)
                {
                    lines.Add(pair.Key + "\t" + pair.Value);
                }
                File.WriteAllLines(FilePath, lines);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("log: " + message);
        }
    }
}
