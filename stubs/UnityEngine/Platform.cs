// Stand-in for the Unity engine: application, storage, device and render settings, with only the
// members the game's scripts and the console host call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The folder named by PERSISTENT_DATA_PATH (default: ./data), created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Path.GetFullPath(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? "data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }

        /// <summary>
        /// Only prints the address, where Unity opens it in the system's browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }

        /// <summary>
        /// Unity's Quit closes the player; this stub only prints and raises Engine.quit.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("application quit");
            Engine.quit = true;
        }
    }

    /// <summary>Kept in PlayerPrefs.txt in the data folder, one line a key: the key, a tab, the value.</summary>
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (loadedFrom != File)
                {
                    loadedFrom = File;
                    values = new Dictionary<string, string>();
                    if (System.IO.File.Exists(loadedFrom))
                        foreach (string line in System.IO.File.ReadAllLines(loadedFrom))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length == 2) values[parts[0]] = parts[1];
                        }
                }
                return values;
            }
        }

        /// <summary>
        /// Every set rewrites the whole file at once, where Unity keeps changes in memory until
        /// PlayerPrefs.Save or quit.
        /// </summary>
        static void Set(string key, string value)
        {
            Values[key] = value;
            Write();
        }

        static void Write()
        {
            List<string> lines = new List<string>();
            foreach (var pair in values) lines.Add(pair.Key + "\t" + pair.Value);
            System.IO.File.WriteAllLines(loadedFrom, lines);
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) Write();
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }

        public static void SetString(string key, string value) { Set(key, value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out string s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string s) ? s : defaultValue;
        }
    }

    /// <summary>This machine's memory, cores and CPU clock, where the system tells them.</summary>
    public static class SystemInfo
    {
        public static int systemMemorySize { get { return (int)(ProcInfo("/proc/meminfo", "MemTotal") / 1024); } }

        public static int processorCount { get { return Environment.ProcessorCount; } }

        public static int processorFrequency { get { return (int)ProcInfo("/proc/cpuinfo", "cpu MHz"); } }

        /// <summary>
        /// Reads the Linux /proc files, so where a file or field is missing or unparsable the value
        /// is 0, where Unity reports the device's figures.
        /// </summary>
        static double ProcInfo(string file, string field)
        {
            if (!System.IO.File.Exists(file)) return 0;
            foreach (string line in System.IO.File.ReadAllLines(file))
                if (line.StartsWith(field))
                {
                    string value = line.Substring(line.IndexOf(':') + 1).Trim().Split(' ')[0];
                    return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v : 0;
                }
            return 0;
        }
    }

    public enum ShadowQuality { Disable, HardOnly, All }

    public enum ShadowResolution { Low, Medium, High, VeryHigh }

    public enum AnisotropicFiltering { Disable, Enable, ForceEnable }

    public static class QualitySettings
    {
        public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
        public static ShadowResolution shadowResolution { get; set; } = ShadowResolution.Medium;
        public static int masterTextureLimit { get; set; }
        public static int antiAliasing { get; set; }
        public static int vSyncCount { get; set; } = 1;
        public static AnisotropicFiltering anisotropicFiltering { get; set; } = AnisotropicFiltering.Enable;
    }

    public class Texture : Object
    {
        public static int anisoLevelMin { get; private set; }
        public static int anisoLevelMax { get; private set; }

        public static void SetGlobalAnisotropicFilteringLimits(int forcedMin, int globalMax)
        {
            anisoLevelMin = forcedMin;
            anisoLevelMax = globalMax;
        }
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string name, Color value) { colors[name] = value; }

        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : Color.black; }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Ends the scene at the end of the frame; the host then builds level index.</summary>
        public static void LoadScene(int index) { Engine.levelToLoad = index; }
    }
}
