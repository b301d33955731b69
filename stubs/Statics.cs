// Stand-in for Unity's static services: time, pointer input (set by the host), application and
// scene loading, the log, quality settings, immediate-mode GUI and inspector attributes.
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return 1f / 60f; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public float deltaTime;
    }

    /// <summary>The host's pointer acts as mouse button 0; there are no touches.</summary>
    public static class Input
    {
        static bool held, down, up;
        static Vector3 pointer;

        public static Vector3 mousePosition { get { return pointer; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }

        public static void Press(float x, float y) { pointer = new Vector3(x, y, 0); held = down = true; }
        public static void Move(float x, float y) { pointer = new Vector3(x, y, 0); }
        public static void Release() { held = false; up = true; }
        internal static void EndFrame() { down = up = false; }
        internal static void Reset() { held = down = up = false; pointer = Vector3.zero; }
    }

    public static class Application
    {
        public static string persistentDataPath = ".";
        public static int loadedLevel { get; internal set; }
        public static int levelCount { get { return Engine.SceneCount; } }
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    /// <summary>Nothing is drawn.</summary>
    public static class GUI
    {
        public static void Label(Rect position, string text) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
