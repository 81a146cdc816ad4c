// Stand-in for Unity's runtime services: Time, Input, Screen, Application, Debug, PlayerPrefs
// (kept in PlayerPrefs.json in the working directory), JsonUtility and Handheld.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        static double _time, _sinceLoad;

        public static float time { get { return (float)_time; } }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale = 1;
        public static float timeSinceLevelLoad { get { return (float)_sinceLoad; } internal set { _sinceLoad = value; } }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            _time += deltaTime;
            _sinceLoad += deltaTime;
        }

        internal static void Reset()
        {
            _time = _sinceLoad = 0;
            deltaTime = unscaledDeltaTime = 0;
            timeScale = 1;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        static bool _touching;
        static Touch _touch;
        internal static KeyCode key;

        public static int touchCount { get { return _touching ? 1 : 0; } }

        /// <summary>
        /// Ignores index and returns the one stored touch, even when touchCount is 0, unlike Unity,
        /// which throws for an index out of range.
        /// </summary>
        public static Touch GetTouch(int index) { return _touch; }

        /// <summary>
        /// GetKey and GetKeyDown behave alike here: each is true only until EndFrame clears key,
        /// whereas Unity's GetKey stays true while the key is held.
        /// </summary>
        public static bool GetKey(KeyCode k) { return key == k; }

        public static bool GetKeyDown(KeyCode k) { return key == k; }

        internal static void SetTouch(TouchPhase phase, Vector2 position)
        {
            _touching = true;
            _touch = new Touch { phase = phase, position = position };
        }

        internal static void EndFrame()
        {
            key = KeyCode.None;
            if (_touch.phase == TouchPhase.Ended) _touching = false;
            _touch.phase = TouchPhase.Stationary;
        }

        internal static void Clear()
        {
            key = KeyCode.None;
            _touching = false;
            _touch = new Touch();
        }
    }

    public static class Screen
    {
        public static int width = 1334;
        public static int height = 750;
    }

    public enum RuntimePlatform { Android }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static string productName = "Basketball";

        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.QuitRequested = true;
        }
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("Vibrate"); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogFormat(string format, params object[] args) { Console.WriteLine(format, args); }
    }

    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.json";
        static Dictionary<string, JsonElement> _values;

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (_values == null)
                    _values = File.Exists(FileName)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FileName))
                        : new Dictionary<string, JsonElement>();
                return _values;
            }
        }

        internal static void Reload() { _values = null; }

        /// <summary>
        /// Every set rewrites PlayerPrefs.json at once, unlike Unity, which keeps changes in memory
        /// until PlayerPrefs.Save or a normal quit.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            File.WriteAllText(FileName, JsonSerializer.Serialize(Values));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out var v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
        }

        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            Values.Clear();
            File.WriteAllText(FileName, "{}");
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// With IncludeFields this writes public properties as well as public fields, and skips
        /// private [SerializeField] fields; Unity's JsonUtility writes serializable fields only,
        /// including those.
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), Options); }

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, Options); }
    }
}
