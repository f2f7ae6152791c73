// Stand-in for Unity's engine (not the engine): Input (keys, axes, buttons, mouse, touches) with its host feeding side, KeyCode, Touch, Event.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Stand-in only: the host feeds input for the next frame. A pressed key is down for one frame; an axis, a
    // button or the mouse holds until changed; a touch lasts one frame.
    public static class Input
    {
        private static readonly List<KeyCode> pressed = new List<KeyCode>();
        private static readonly List<Touch> fedTouches = new List<Touch>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();
        private static Dictionary<string, bool> buttonsNow = new Dictionary<string, bool>(), buttonsBefore = new Dictionary<string, bool>();
        private static KeyCode[] down = new KeyCode[0];
        private static Touch[] touches = new Touch[0];
        private static Vector3 fedMouse, mouse;
        private static bool mouseHeld, mouseNow, mouseBefore;

        public static void Press(KeyCode key) => pressed.Add(key);

        public static void SetAxis(string name, float value) => axes[name] = value;

        public static void SetButton(string name, bool held) => buttons[name] = held;

        public static void SetMouse(Vector3 position, bool held)
        {
            fedMouse = position;
            mouseHeld = held;
        }

        public static void SetTouch(Vector2 position, TouchPhase phase) => fedTouches.Add(new Touch { position = position, phase = phase });

        internal static void BeginFrame()
        {
            down = pressed.ToArray();
            pressed.Clear();
            touches = fedTouches.ToArray();
            fedTouches.Clear();
            buttonsBefore = buttonsNow;
            buttonsNow = new Dictionary<string, bool>(buttons);
            mouseBefore = mouseNow;
            mouseNow = mouseHeld;
            mouse = fedMouse;
        }

        internal static void Clear()
        {
            pressed.Clear();
            fedTouches.Clear();
            axes.Clear();
            buttons.Clear();
            buttonsNow.Clear();
            buttonsBefore.Clear();
            down = new KeyCode[0];
            touches = new Touch[0];
            fedMouse = mouse = Vector3.zero;
            mouseHeld = mouseNow = mouseBefore = false;
        }

        // The frame's OnGUI event: the key pressed this frame, if any.
        internal static Event KeyEvent() => new Event { isKey = down.Length > 0, keyCode = down.FirstOrDefault() };

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>
        /// An axis that was never set gives 0 in this stub, while Unity throws an ArgumentException
        /// for an axis name it does not know.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        public static bool GetButtonDown(string buttonName) => Held(buttonsNow, buttonName) && !Held(buttonsBefore, buttonName);

        public static bool GetButtonUp(string buttonName) => !Held(buttonsNow, buttonName) && Held(buttonsBefore, buttonName);

        private static bool Held(Dictionary<string, bool> state, string name) => state.TryGetValue(name, out bool held) && held;

        /// <summary>
        /// Only button 0 is tracked here, so buttons 1 and 2 never report down or up in this stub,
        /// unlike Unity, which tracks the right and middle buttons as well.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseNow && !mouseBefore;

        public static bool GetMouseButtonUp(int button) => button == 0 && !mouseNow && mouseBefore;

        public static Vector3 mousePosition => mouse;
        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
    }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    // A new one each frame; isKey is false when no key was pressed.
    public sealed class Event
    {
        public static Event current { get; internal set; } = new Event();
        public bool isKey { get; internal set; }
        public KeyCode keyCode { get; internal set; }
    }

    /// <summary>
    /// The members take sequential values from 0 in this stub, unlike Unity, where most keys carry
    /// their character codes (Space is 32, A is 97), so casts to and from int differ.
    /// </summary>
    public enum KeyCode
    {
        None,
        Backspace, Tab, Clear, Return, Pause, Escape, Space, Delete, Insert, Home, End, PageUp, PageDown,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Keypad0, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        Exclaim, DoubleQuote, Hash, Dollar, Percent, Ampersand, Quote, LeftParen, RightParen, Asterisk, Plus, Comma,
        Minus, Period, Slash, Colon, Semicolon, Less, Equals, Greater, Question, At, LeftBracket, Backslash,
        RightBracket, Caret, Underscore, BackQuote, LeftCurlyBracket, Pipe, RightCurlyBracket, Tilde,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        RightCommand, LeftCommand, LeftWindows, RightWindows, AltGr, Help, Print, SysReq, Break, Menu,
        Mouse0, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }
}
