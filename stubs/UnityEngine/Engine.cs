// Stand-in for the Unity engine (UnityEngine): application, time, input, logging, screen, random and
// math, as far as the game's scripts call them. The host sets what a device would report.
using System;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian,
        SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
        ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum KeyCode { None, Escape }

    public static class Application
    {
        /// <summary>
        /// Fixed to LinuxPlayer on any machine, unlike Unity, which reports the platform the player
        /// runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>The Assets folder beside the program; Resources are read from it.</summary>
        public static string dataPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Assets").Replace('\\', '/'); }
        }

        /// <summary>
        /// The program's own folder, unlike Unity, which gives a per-user data folder.
        /// </summary>
        public static string persistentDataPath { get { return AppContext.BaseDirectory.TrimEnd('/'); } }

        /// <summary>The machine's language, from its culture; the host may set another device's.</summary>
        public static SystemLanguage systemLanguage = LanguageOf(CultureInfo.CurrentUICulture);

        /// <summary>
        /// A field the host sets, starting reachable, unlike Unity, which reads the device's
        /// network state.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static SystemLanguage LanguageOf(CultureInfo culture)
        {
            while (!culture.IsNeutralCulture && culture.Parent != culture && !string.IsNullOrEmpty(culture.Parent.Name))
                culture = culture.Parent;
            SystemLanguage language;
            string name = culture.EnglishName.Split(' ')[0];
            return Enum.TryParse(name, out language) ? language : SystemLanguage.Unknown;
        }

        public static void OpenURL(string url) { PlayerLoop.Print("OpenURL " + url); }

        public static void Quit()
        {
            PlayerLoop.Print("Application.Quit");
            PlayerLoop.QuitRequested = true;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Always false here, unlike Unity, where it is true in development builds and the editor.
        /// </summary>
        public static bool isDebugBuild { get { return false; } }
        public static void Log(object message) { PlayerLoop.Print(Convert.ToString(message)); }
        public static void LogWarning(object message) { PlayerLoop.Print("Warning: " + message); }
        public static void LogError(object message) { PlayerLoop.Print("Error: " + message); }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    /// <summary>Keys and buttons the host pressed, true during the frame after the press.</summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return PlayerLoop.s_Keys.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return PlayerLoop.s_Buttons.Contains(button); }
    }

    public static class Screen
    {
        /// <summary>
        /// Writable fields starting at 720 by 1280, where Unity's are read-only and report the real
        /// screen.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Random
    {
        static System.Random s_Random = new System.Random();

        public static void InitState(int seed) { s_Random = new System.Random(seed); }

        /// <summary>From min up to, not including, max.</summary>
        public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
    }

    public static class Mathf
    {
        public static float Clamp01(float value) { return value < 0 ? 0 : value > 1 ? 1 : value; }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }
}
