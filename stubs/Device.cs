// Stand-in for the Unity engine: the device's clock, touch screen, stored values and connection,
// only what src/ and the host call. The host sets the touches and the connection.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        internal static float frame;

        /// <summary>
        /// The frame's length in game time, 0 while paused.
        /// </summary>
        public static float deltaTime => frame * timeScale;
        public static float fixedTime { get; internal set; }
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum TouchPhase { Began, Moved, Ended, Canceled }

    public static class Input
    {
        /// <summary>
        /// This frame's touches, set by the host.
        /// </summary>
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
    }

    public enum ScreenOrientation { Portrait }

    public static class Screen
    {
        public static int height = 1920;
        public static ScreenOrientation orientation;
    }

    /// <summary>
    /// Kept in memory for the run of the program; a missing key reads 0.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.GetValueOrDefault(key) is int value ? value : 0;
        public static float GetFloat(string key) => values.GetValueOrDefault(key) is float value ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void Save()
        {
        }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        /// <summary>
        /// The address last opened; there is no browser.
        /// </summary>
        public static string openedURL;

        public static void OpenURL(string url)
        {
            openedURL = url;
        }
    }
}
