// Stand-in binding over Debian's CSFML 2.5 (by DllImport; the window itself is
// opened through libcsfml-graphics.so.2.5 in Graphics.cs), written for this
// project, with only the members the project calls.
using System.Runtime.InteropServices;

namespace SFML.Window;

[StructLayout(LayoutKind.Sequential)]
public struct VideoMode
{
    public uint Width, Height, BitsPerPixel;
    public VideoMode(uint width, uint height) { Width = width; Height = height; BitsPerPixel = 32; }
}

public static class Keyboard
{
    // Same numbering as CSFML's sfKeyCode.
    public enum Key
    {
        Unknown = -1,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Num0, Num1, Num2, Num3, Num4, Num5, Num6, Num7, Num8, Num9,
        Escape, LControl, LShift, LAlt, LSystem, RControl, RShift, RAlt, RSystem, Menu,
        LBracket, RBracket, Semicolon, Comma, Period, Quote, Slash, Backslash, Tilde, Equal, Hyphen,
        Space, Enter, Backspace, Tab, PageUp, PageDown, End, Home, Insert, Delete,
        Add, Subtract, Multiply, Divide, Left, Right, Up, Down,
        Numpad0, Numpad1, Numpad2, Numpad3, Numpad4, Numpad5, Numpad6, Numpad7, Numpad8, Numpad9,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15, Pause,
        KeyCount
    }
}

public static class Mouse
{
    public enum Button { Left, Right, Middle, XButton1, XButton2 }
}

public class KeyEventArgs : EventArgs
{
    public Keyboard.Key Code;
    public KeyEventArgs(Keyboard.Key code) { Code = code; }
}

public class MouseButtonEventArgs : EventArgs
{
    public Mouse.Button Button;
    public int X, Y;
    public MouseButtonEventArgs(Mouse.Button button, int x, int y) { Button = button; X = x; Y = y; }
}

// sfEvent: a union whose largest members (sfKeyEvent) hold six 4-byte fields.
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct NativeEvent
{
    [FieldOffset(0)] public int Type;   // sfEventType
    [FieldOffset(4)] public int A;      // key.code / mouseButton.button
    [FieldOffset(8)] public int B;      // mouseButton.x
    [FieldOffset(12)] public int C;     // mouseButton.y
    public const int Closed = 0, KeyPressed = 5, KeyReleased = 6, MouseButtonPressed = 9;
}
