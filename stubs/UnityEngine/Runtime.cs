// Stand-in for Unity's runtime statics (not Unity's code): time, input, screen, application, sound and the log.
// The host sets what the device would: the touches, keys, screen size, platform, paths and network.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Static state that the host writes directly; Input derives mouse position and axes from the
    /// first touch and keys from its set, and Debug stores each line before raising logged.
    /// </summary>
    public static class Time
    {
        /// <summary>
        /// A fixed 1/30 second here, where Unity measures each frame's real duration.
        /// </summary>
        public static float deltaTime = 1f / 30;
        public static float time { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public enum KeyCode
    {
        Space, A, B, M, N,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9
    }

    public static class Input
    {
        // Set by the host for the coming frame.
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static bool mouseDown, mouseUp;

        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        /// <summary>
        /// Only button 0 can report here; Unity also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static Vector3 mousePosition => touches.Count > 0 ? (Vector3)touches[0].position : Vector3.zero;

        // Unity's default mouse sensitivity: a tenth of the pixels moved in the frame.
        public static float GetAxis(string axisName) =>
            touches.Count == 0 ? 0 : axisName == "Mouse X" ? touches[0].deltaPosition.x * 0.1f : axisName == "Mouse Y" ? touches[0].deltaPosition.y * 0.1f : 0;

        public static void Clear()
        {
            touches.Clear();
            keysDown.Clear();
            mouseDown = mouseUp = false;
        }
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum RuntimePlatform { Android, IPhonePlayer }
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string persistentDataPath;
        public static string dataPath;
        public static string productName = "FittingRoom";
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Debug
    {
        public static readonly List<string> logs = new List<string>();
        public static event Action<string> logged;

        public static void Log(object message) => Write(message?.ToString());
        public static void LogError(object message) => Write("Error: " + message);
        public static void LogException(Exception exception) => Write("Exception: " + exception);

        static void Write(string line)
        {
            logs.Add(line);
            logged?.Invoke(line);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class SerializeField : Attribute { }
}
