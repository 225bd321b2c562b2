// Stand-in for the Unity engine's services that the scripts call: Debug (one printed line a message),
// Gizmos (draws nothing: there is no renderer), Resources, Application, Screen and Cursor.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message, Object context = null) => Print("Log", message);
        public static void LogWarning(object message, Object context = null) => Print("Warning", message);
        public static void LogError(object message, Object context = null) => Print("Error", message);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        private static void Print(string level, object message) => Console.WriteLine($"[{level}] {message}");
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    /// <summary> Returns what the host placed at that path (Engine.PlaceResource), else null. </summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object =>
            Engine.resources.TryGetValue(path, out Object asset) ? asset as T : null;
    }

    public static class Application
    {
        // As in the engine, not allowed while a ScriptableObject is being constructed.
        public static string dataPath => ScriptableObject.constructing
            ? throw new InvalidOperationException("get_dataPath is not allowed to be called from a ScriptableObject constructor")
            : Path.Combine(Environment.CurrentDirectory, "Assets");
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }
}
