/*
 * Stand-in for the game engine's (Unity's) services: Time (fixed frame step, timeScale), Input
 * (keys and touches fed by the player loop), Screen, Application (persistent data folder on this
 * machine, Quit ends the player loop, log messages), Debug and LayerMask.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        Space,
        Escape,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow
    }

    public struct Touch
    {
        public int tapCount { get; set; }
    }

    public static class Input
    {
        internal static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static Touch[] currentTouches = new Touch[0];

        public static bool GetKey(KeyCode key) { return held.ContainsKey(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static Touch[] touches { get { return currentTouches; } }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Application
    {
        static string dataPath;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static bool isEditor { get; set; }

        /// <summary>A folder on this machine that outlives the run; a test may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                {
                    dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "GridPuzzle");
                }
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set { dataPath = value; }
        }

        public static void Quit()
        {
            Player.quit = true;
        }

        internal static void Log(string message, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(message, stackTrace, type);
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild { get { return false; } }

        public static void Log(object message)
        {
            Application.Log(message?.ToString(), "", LogType.Log);
        }

        public static void LogException(Exception exception)
        {
            Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
        }
    }

    public static class LayerMask
    {
        // The project's layers: the engine's built-in ones, and "Grid" for the map's squares.
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Grid" };

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(layers, layerName);
        }
    }
}
