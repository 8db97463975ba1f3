// Stand-in for the Unity engine: Debug, Time, Application, Screen, SystemInfo, PlayerPrefs, Input, layers,
// physics and the res/ folder lookup. Fixed values of a standalone player on a virtual clock.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        static void Write(string text, string stack, LogType type)
        {
            (type == LogType.Log ? Console.Out : Console.Error).WriteLine((type == LogType.Log ? "" : type + ": ") + text + (type == LogType.Exception ? "\n" + stack : ""));
            Application.logCallback?.Invoke(text, stack ?? "", type);
        }
        public static void Log(object message) => Write(message?.ToString() ?? "Null", null, LogType.Log);
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Write(message?.ToString() ?? "Null", null, LogType.Warning);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Write(message?.ToString() ?? "Null", Environment.StackTrace, LogType.Error);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception e) => Write(e.GetType().Name + ": " + e.Message + (e.InnerException == null ? "" : " ---> " + e.InnerException), e.StackTrace, LogType.Exception);
    }

    public static class Time
    {
        internal static double timeD, realD;
        public static float deltaTime { get; private set; }
        public static float timeScale { get; set; } = 1;
        public static float time => (float)timeD;
        public static float realtimeSinceStartup => (float)realD;
        public static int frameCount { get; private set; }
        internal static void Advance(float step)
        {
            deltaTime = step * timeScale;
            timeD += deltaTime; realD += step; frameCount++;
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        internal static LogCallback logCallback;
        public static void RegisterLogCallback(LogCallback handler) => logCallback = handler;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isPlaying => true;
        public static bool runInBackground { get; set; }
        // Writable data: <temp>/UnityPlayer/persistent.
        public static string persistentDataPath
        {
            get { string p = Path.Combine(Path.GetTempPath(), "UnityPlayer", "persistent"); Directory.CreateDirectory(p); return p; }
        }
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
        public static void Quit() => EngineLoop.quitRequested = true;
        // Leaves the current scene: every root object not kept by DontDestroyOnLoad is destroyed. Scenes are
        // not written, so the level is a blank placeholder (see GameObject.Find).
        public static void LoadLevel(string name)
        {
            Debug.Log("LoadLevel " + name);
            EngineLoop.UnloadScene();
            EngineLoop.placeholderLevel = true;
        }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static string deviceModel => "PC";
        public static string deviceUniqueIdentifier => "0000000000000000000000000000000000000000";
        public static string operatingSystem => "Linux";
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    // Kept in PlayerPrefs.txt in persistentDataPath, one key, its type and its value a line.
    public static class PlayerPrefs
    {
        static Dictionary<string, (char type, string value)> prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static Dictionary<string, (char type, string value)> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, (char, string)>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length == 3) prefs[Unescape(p[0])] = (p[1][0], Unescape(p[2]));
                    }
                return prefs;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s) => System.Text.RegularExpressions.Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "r" ? "\r" : m.Groups[1].Value);
        static void Set(string key, char type, string value)
        {
            Prefs[key] = (type, value);
            File.WriteAllLines(FilePath, Prefs.Select(kv => Escape(kv.Key) + "\t" + kv.Value.type + "\t" + Escape(kv.Value.value)));
        }
        static string Get(string key, char type) => Prefs.TryGetValue(key, out var v) && v.type == type ? v.value : null;
        public static void SetString(string key, string value) => Set(key, 's', value ?? "");
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, 's') ?? defaultValue;
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, 'i') is string s ? int.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0);
        public static float GetFloat(string key, float defaultValue) => Get(key, 'f') is string s ? float.Parse(s, CultureInfo.InvariantCulture) : defaultValue;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteKey(string key)
        {
            if (Prefs.Remove(key)) File.WriteAllLines(FilePath, Prefs.Select(kv => Escape(kv.Key) + "\t" + kv.Value.type + "\t" + Escape(kv.Value.value)));
        }
    }

    public enum KeyCode { None = 0, Space = 32, B = 98, I = 105, J = 106, K = 107, N = 110, O = 111, U = 117, UpArrow = 273, DownArrow = 274 }

    // No keyboard or sensors: no key is ever pressed. The mouse's place is the host's finger (EngineLoop.press, drag), which the
    // UI stand-in sets in screen pixels; its button is the finger on a figure of the map (EngineLoop.MapTouch), not on the UI:
    // down on the frame after it is put down (held till it lifts), up on the frame after it lifts.
    public static class Input
    {
        static int downFrame = -1, upFrame = -1;
        static bool held;
        // The figure that the lifted finger is on (null when it dragged off): the ray of its frame hits it (Physics).
        internal static GameObject figure;
        internal static bool Lifted => upFrame == Time.frameCount;
        internal static void Touch(GameObject on, bool down, bool up)
        {
            if (down) downFrame = Time.frameCount + 1;
            if (up) upFrame = Time.frameCount + 1;
            held = !up;
            figure = on;
        }
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration => Vector3.zero;
        public static float GetAxis(string axisName) => 0;
        public static bool GetKey(KeyCode key) => false;
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetMouseButton(int button) => button == 0 && (held || downFrame == Time.frameCount);
        public static bool GetMouseButtonDown(int button) => button == 0 && downFrame == Time.frameCount;
        public static bool GetMouseButtonUp(int button) => button == 0 && Lifted;
    }

    public struct LayerMask
    {
        // Unity's built-in layers; the project's own layers (no tag manager here) take the user slots from 8 on first use.
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        public int value;
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            int i = names.IndexOf(layerName);
            if (i < 0 && names.Count < 32) { names.Add(layerName); i = names.Count - 1; }
            return i;
        }
        public static string LayerToName(int layer) => layer >= 0 && layer < names.Count ? names[layer] : "";
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        internal Transform body;
        public Transform transform => body ?? collider?.transform;
    }

    // No geometry: a ray hits only the figure of the map that the host's finger lifted from, on that frame, when it or a shown
    // child of it has an enabled collider; the hit's transform is the figure's (one body with the colliders below it).
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            GameObject on = Input.Lifted ? Input.figure : null;
            Collider hit = on == null || !on.activeInHierarchy ? null : on.GetComponentsInChildren<Collider>().FirstOrDefault(c => c.enabled);
            hitInfo = new RaycastHit { collider = hit, body = hit == null ? null : on.transform, point = hit == null ? Vector3.zero : on.transform.position };
            return hit != null;
        }
    }

    // The repository's res/ folder: found by walking up from the working folder or from the program's folder.
    public static class ResFolder
    {
        static string path;
        public static string Path => path ??= Find(Directory.GetCurrentDirectory()) ?? Find(AppContext.BaseDirectory) ?? System.IO.Path.Combine(Directory.GetCurrentDirectory(), "res");
        static string Find(string dir)
        {
            for (var d = new DirectoryInfo(dir); d != null; d = d.Parent)
                if (Directory.Exists(System.IO.Path.Combine(d.FullName, "res"))) return System.IO.Path.Combine(d.FullName, "res");
            return null;
        }
    }
}
