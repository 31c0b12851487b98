/*
 * Stand-in for UnityEngine's Input, KeyCode, Time, Screen, Resolution, QualitySettings,
 * Application, Cursor and Debug. Keys and the pointer come from the console through Engine; the
 * screen is 1920x1080 with a short fixed list of modes.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl,
        Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), thisFrameOnly = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        public static bool anyKeyDown => down.Count > 0;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);

        public static float GetAxisRaw(string axisName)
        {
            // Only the arrow keys drive the axes, and any name other than Horizontal reads as the
            // vertical axis; Unity's default Horizontal and Vertical also take A/D and W/S, and an
            // undefined axis name throws.
            KeyCode positive = axisName == "Horizontal" ? KeyCode.RightArrow : KeyCode.UpArrow;
            KeyCode negative = axisName == "Horizontal" ? KeyCode.LeftArrow : KeyCode.DownArrow;
            return (held.Contains(positive) ? 1 : 0) - (held.Contains(negative) ? 1 : 0);
        }

        internal static void Press(KeyCode key, bool keepHeld)
        {
            if (!held.Contains(key)) down.Add(key);
            if (!keepHeld && !held.Contains(key)) thisFrameOnly.Add(key);
            held.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            held.ExceptWith(thisFrameOnly);
            thisFrameOnly.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
            mousePosition = Vector3.zero;
        }
    }

    public static class Time
    {
        /// <summary>0.02 s inside FixedUpdate and physics, else one frame, 1/60 s.</summary>
        public static float deltaTime => Engine.inFixedStep ? 0.02f : 1f / 60f;
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        static readonly (int, int)[] modes = { (1280, 720), (1366, 768), (1600, 900), (1920, 1080) };

        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; set; }
        public static Resolution currentResolution => new Resolution { width = width, height = height };
        public static Resolution[] resolutions => Array.ConvertAll(modes, m => new Resolution { width = m.Item1, height = m.Item2 });

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index) => level = index;
        public static int GetQualityLevel() => level;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        /// <summary>The folder named by PERSISTENT_DATA_PATH, else one under the user's local data folder; made if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                // Unity builds this path from the project's company and product names rather than
                // from an environment variable.
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit() => Engine.Quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }
}
