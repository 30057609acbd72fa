// Stand-in for the Unity engine: Debug, Time, Application, Screen, SystemInfo, PlayerPrefs (console, fixed frame clock, folders under the data root).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{

    public static class Debug
    {
        public static void Log(object message) { Write("", message); }
        /// <summary>
        /// The context object is dropped and every message goes to standard error, whereas Unity
        /// keeps the context so that the console entry can point at that object.
        /// </summary>
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogError(object message, Object context) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
        public static void LogException(Exception exception, Object context) { Write("Exception: ", exception); }
        public static void Assert(bool condition) { if (!condition) Write("Assertion failed", ""); }
        public static void Assert(bool condition, object message) { if (!condition) Write("Assertion failed: ", message); }

        static void Write(string prefix, object message) { Console.Error.WriteLine("[Unity] " + prefix + (message ?? "Null")); }
    }

    public static class Time
    {
        internal static double s_Time, s_Unscaled;
        static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();

        internal static void Advance(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            deltaTime = frame * timeScale;
            s_Time += deltaTime;
            s_Unscaled += frame;
        }

        public static float time { get { return (float)s_Time; } }
        /// <summary>
        /// Unity reports wall-clock seconds since startup, but here it is the sum of the unscaled
        /// frame steps from Advance, so it does not change within a frame.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)s_Unscaled; } }
        public static float deltaTime { get; private set; } = EngineLoop.FrameTime;
        public static float unscaledDeltaTime { get; private set; } = EngineLoop.FrameTime;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }


    public static class Application
    {
        public static string persistentDataPath { get { return Dir("persistent"); } }
        public static string dataPath { get { return EngineLoop.ResourcesRoot; } }
        /// <summary>
        /// This is fixed at LinuxPlayer whatever the host is, whereas Unity reports the platform
        /// that is actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isPlaying { get { return !EngineLoop.IsQuitting; } }
        public static string version { get { return "1.0.0"; } }
        public static bool quitRequested { get; private set; }

        public static string loadedLevelName { get; private set; } = "";
        /// <summary>Switches the scene at the end of the frame: every root object not kept by DontDestroyOnLoad is destroyed, the objects of the scene's view come up (EngineLoop.PutUpScene), then the live scripts get OnLevelWasLoaded.</summary>
        public static void LoadLevel(string name) { EngineLoop.RequestScene(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return EngineLoop.RequestScene(name); }
        internal static void SetLoadedLevel(string name) { loadedLevelName = name; }

        /// <summary>Asks the Launcher to stop after the frame (EngineLoop.Quit does the shutdown).</summary>
        public static void Quit() { quitRequested = true; }
        /// <summary>
        /// This only logs the address, whereas Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

        static string Dir(string sub)
        {
            string d = Path.Combine(EngineLoop.DataRoot, sub);
            Directory.CreateDirectory(d);
            return d;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static int sleepTimeout { get; set; }
    }


    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "stand-in-device-0001"; } }
        public static int systemMemorySize { get { return 4096; } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
    }

    /// <summary>Preferences kept in a file (prefs.txt) under the data root, one "key\ttype\tvalue" line each.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> s_Values;
        static string FilePath { get { return Path.Combine(EngineLoop.DataRoot, "prefs.txt"); } }

        internal static void Reload() { s_Values = null; }

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int i = line.IndexOf('\t');
                        if (i > 0) s_Values[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
                    }
                return s_Values;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length) { char c = s[++i]; sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Each setter rewrites the whole file at once through Save, whereas Unity keeps changes in
        /// memory until Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value.ToString(System.Globalization.CultureInfo.InvariantCulture); Save(); }
        public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); Save(); }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out string v) && int.TryParse(v, out int r) ? r : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out string v) ? v : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void Save()
        {
            if (s_Values == null) return;
            Directory.CreateDirectory(EngineLoop.DataRoot);
            var lines = new List<string>();
            foreach (var kv in s_Values) lines.Add(Escape(kv.Key) + "\t" + Escape(kv.Value));
            File.WriteAllLines(FilePath, lines);
        }
    }
}
