// Stand-in for the Unity engine (UnityEngine): time, input set by the host, screen, application, log and random.
// A plain stand-in, not a rebuild of the engine.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Host.now;
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { A, D, E, Q, S, W, LeftShift }
    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>Input as the host sets it (Host.SetKey, SetMouse, SetMouseButton, SetTouches).</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool[] buttons = new bool[3];
        static bool[] previous = new bool[3];
        static Touch[] _touches = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches { get => (Touch[])_touches.Clone(); internal set => _touches = value ?? new Touch[0]; }
        public static int touchCount => _touches.Length;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        public static bool GetMouseButton(int button) => buttons[button];
        public static bool GetMouseButtonDown(int button) => buttons[button] && !previous[button];

        internal static void Set(KeyCode key, bool held)
        {
            if (held) keys.Add(key);
            else keys.Remove(key);
        }
        internal static void EndFrame() => previous = (bool[])buttons.Clone();
        internal static void Clear()
        {
            keys.Clear();
            buttons = new bool[3];
            previous = new bool[3];
            _touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1920 by 1080 here; the engine reports the real screen or window size.
        /// </summary>
        public static int width { get; } = 1920;
        public static int height { get; } = 1080;
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Log(string message, LogType type) => logMessageReceived?.Invoke(message, string.Empty, type);

        /// <summary>The device language, from the process's UI culture (its neutral culture's English name);
        /// Croatian, Serbian and Bosnian are SerboCroatian, and Chinese is ChineseSimplified or ChineseTraditional,
        /// as the engine reports them.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                while (!c.IsNeutralCulture && !c.Parent.Equals(CultureInfo.InvariantCulture)) c = c.Parent;
                string word = c.EnglishName.Split(' ', '(')[0];
                if (word == "Chinese") word += c.EnglishName.Contains("Traditional") ? "Traditional" : "Simplified";
                return Enum.TryParse(word is "Croatian" or "Serbian" or "Bosnian" ? "SerboCroatian" : word, out SystemLanguage l) ? l : SystemLanguage.Unknown;
            }
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true here; the engine gives true only in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild => true;
        public static void Log(object message) => Write(message, LogType.Log);
        public static void LogError(object message) => Write(message, LogType.Error);
        static void Write(object message, LogType type)
        {
            string text = message?.ToString() ?? "Null";
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.Log(text, type);
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        /// <summary>
        /// A seed gives System.Random's sequence, so seeded values differ from the engine's for the
        /// same seed.
        /// </summary>
        public static void InitState(int seed) => random = new System.Random(seed);
        /// <summary>The maximum is excluded; min is returned when max is not above it.</summary>
        public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
    }
}
