// Engine stand-in: attributes, Screen, Input (fed by callers), GUI and Gizmos (draw nothing), LayerMask, UnityException.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Screen reports a fixed size that callers may set, and Input reports only the touches and key
    /// presses that callers inject, unlike Unity, where the screen size is read-only and input
    /// comes from the device.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    // As in the engine, the size may not be read while a MonoBehaviour is constructed (its field initializers).
    public static class Screen
    {
        [ThreadStatic] internal static int constructing;
        static int _width = 1280, _height = 720;

        public static int width { get { return Allowed(_width); } set { _width = value; } }
        public static int height { get { return Allowed(_height); } set { _height = value; } }

        static int Allowed(int value)
        {
            if (constructing > 0)
                throw new UnityException("the screen size can't be read while a component is constructed");
            return value;
        }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    // A device that reports what callers give it: SetTouches holds touches until changed; PressKey holds a key
    // for the next frame.
    public static class Input
    {
        static Touch[] _touches = new Touch[0];
        static readonly Dictionary<KeyCode, int> _pressed = new Dictionary<KeyCode, int>();

        public static bool multiTouchEnabled { get; set; } = true;

        public static int touchCount { get { return _touches.Length; } }

        public static Touch GetTouch(int index)
        {
            return _touches[index];
        }

        public static void SetTouches(params Touch[] touches)
        {
            _touches = touches ?? new Touch[0];
        }

        // Held during the next frame that FrameLoop runs (or the current one when called between frames of no loop).
        public static void PressKey(KeyCode key)
        {
            _pressed[key] = Time.frameCount + 1;
        }

        public static bool GetKeyDown(KeyCode key) { return _pressed.TryGetValue(key, out int f) && f == Time.frameCount; }

        internal static void Reset()
        {
            _touches = new Touch[0];
            _pressed.Clear();
            multiTouchEnabled = true;
        }
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public int fontSize;
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static bool Button(Rect position, string text) { return false; }
        public static string TextField(Rect position, string text) { return text; }
    }

    public class GUIUtility
    {
        /// <summary>
        /// Here it is private and only holds a string, unlike Unity, where it is public and reads
        /// and writes the system clipboard.
        /// </summary>
        static string systemCopyBuffer { get; set; } = "";
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
    }

    public struct LayerMask
    {
        /// <summary>
        /// Only layers 5 and 8 have names here, so GetMask of any other name, Default included,
        /// gives 0, unlike Unity, which uses the project's layer names.
        /// </summary>
        static readonly string[] names = new string[32];

        static LayerMask()
        {
            names[5] = "UI";
            names[8] = "UnActiveUI";
        }

        int _mask;

        public static implicit operator int(LayerMask mask) { return mask._mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { _mask = intVal }; }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int l = Array.IndexOf(names, n);
                if (l >= 0)
                    mask |= 1 << l;
            }
            return mask;
        }
    }
}
