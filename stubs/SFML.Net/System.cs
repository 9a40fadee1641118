// Stand-in binding over Debian's CSFML 2.5 (libcsfml-system.so.2.5, by DllImport),
// written for this project, with only the members the project calls.
using System.Runtime.InteropServices;

namespace SFML.System;

public class LoadingFailedException : Exception
{
    public LoadingFailedException(string what, string path) : base($"Failed to load {what} from file {path}") { }
}

/// <summary>
/// Unlike SFML.Net's, this Vector2f defines no == or !=; Equals is the default field-by-field
/// struct comparison.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct Vector2f
{
    public float X, Y;
    public Vector2f(float x, float y) { X = x; Y = y; }
    public static Vector2f operator +(Vector2f a, Vector2f b) => new(a.X + b.X, a.Y + b.Y);
    public static Vector2f operator -(Vector2f a, Vector2f b) => new(a.X - b.X, a.Y - b.Y);
    public static Vector2f operator -(Vector2f a) => new(-a.X, -a.Y);
    public static Vector2f operator *(Vector2f a, float s) => new(a.X * s, a.Y * s);
    public static Vector2f operator *(float s, Vector2f a) => new(a.X * s, a.Y * s);
    public static Vector2f operator /(Vector2f a, float s) => new(a.X / s, a.Y / s);
    public static explicit operator Vector2f(Vector2u v) => new(v.X, v.Y);
}

[StructLayout(LayoutKind.Sequential)]
public struct Vector2u
{
    public uint X, Y;
    public Vector2u(uint x, uint y) { X = x; Y = y; }
}

[StructLayout(LayoutKind.Sequential)]
public struct Vector2i
{
    public int X, Y;
    public Vector2i(int x, int y) { X = x; Y = y; }
}

[StructLayout(LayoutKind.Sequential)]
public struct Time
{
    long microseconds;
    public float AsSeconds() => sfTime_asSeconds(this);
    [DllImport("libcsfml-system.so.2.5")] static extern float sfTime_asSeconds(Time t);
}

public class Clock
{
    nint ptr = sfClock_create();
    ~Clock() { sfClock_destroy(ptr); }
    public Time Restart() => sfClock_restart(ptr);

    const string Lib = "libcsfml-system.so.2.5";
    [DllImport(Lib)] static extern nint sfClock_create();
    [DllImport(Lib)] static extern void sfClock_destroy(nint c);
    [DllImport(Lib)] static extern Time sfClock_restart(nint c);
}
