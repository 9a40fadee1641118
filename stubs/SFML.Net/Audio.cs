// Stand-in binding over Debian's CSFML 2.5 (libcsfml-audio.so.2.5, by DllImport),
// written for this project, with only the members the project calls.
using System.Runtime.InteropServices;
using SFML.System;
using static SFML.Audio.Native;

namespace SFML.Audio;

public enum SoundStatus { Stopped, Paused, Playing }

// CSFML closes its audio device when the last sound, music and buffer is destroyed; those still
// alive at exit are destroyed then, or OpenAL's own clean-up at exit may abort the process.
file static class Live
{
    static readonly Dictionary<nint, Action<nint>> natives = new();
    static Live() => AppDomain.CurrentDomain.ProcessExit += (_, _) =>
    {
        lock (natives) { foreach (var (ptr, destroy) in natives) destroy(ptr); natives.Clear(); }
    };
    public static nint Add(nint ptr, Action<nint> destroy) { lock (natives) natives[ptr] = destroy; return ptr; }
    public static void Destroy(nint ptr) { lock (natives) if (natives.Remove(ptr, out var destroy)) destroy(ptr); }
}

/// <summary>
/// SoundBuffer and Music have no Dispose or finalizer here, so Live frees their native objects only
/// at process exit. In SFML.Net both are IDisposable and are freed when disposed or finalized.
/// </summary>
public class SoundBuffer
{
    internal readonly nint Ptr;
    public SoundBuffer(string filename)
    {
        Ptr = sfSoundBuffer_createFromFile(filename);
        if (Ptr == 0) throw new LoadingFailedException("sound buffer", filename);
        Live.Add(Ptr, sfSoundBuffer_destroy);
    }
}

public class Sound
{
    readonly nint ptr = Live.Add(sfSound_create(), sfSound_destroy);
    SoundBuffer buffer;
    ~Sound() { Live.Destroy(ptr); }
    public SoundBuffer SoundBuffer
    {
        get => buffer;
        set { buffer = value; sfSound_setBuffer(ptr, value?.Ptr ?? 0); }
    }
    public void Play() => sfSound_play(ptr);
}

public class Music
{
    readonly nint ptr;
    public Music(string filename)
    {
        ptr = sfMusic_createFromFile(filename);
        if (ptr == 0) throw new LoadingFailedException("music", filename);
        Live.Add(ptr, sfMusic_destroy);
    }
    public void Play() => sfMusic_play(ptr);
    public void Stop() => sfMusic_stop(ptr);
    public float Volume { get => sfMusic_getVolume(ptr); set => sfMusic_setVolume(ptr, value); }
    public bool Loop { get => sfMusic_getLoop(ptr) != 0; set => sfMusic_setLoop(ptr, value ? 1 : 0); }
    public SoundStatus Status => sfMusic_getStatus(ptr);
}

file static class Native
{
    const string A = "libcsfml-audio.so.2.5";
    [DllImport(A)] public static extern nint sfSoundBuffer_createFromFile([MarshalAs(UnmanagedType.LPUTF8Str)] string file);
    [DllImport(A)] public static extern void sfSoundBuffer_destroy(nint b);
    [DllImport(A)] public static extern nint sfSound_create();
    [DllImport(A)] public static extern void sfSound_destroy(nint s);
    [DllImport(A)] public static extern void sfSound_setBuffer(nint s, nint b);
    [DllImport(A)] public static extern void sfSound_play(nint s);
    [DllImport(A)] public static extern nint sfMusic_createFromFile([MarshalAs(UnmanagedType.LPUTF8Str)] string file);
    [DllImport(A)] public static extern void sfMusic_destroy(nint m);
    [DllImport(A)] public static extern void sfMusic_play(nint m);
    [DllImport(A)] public static extern void sfMusic_stop(nint m);
    [DllImport(A)] public static extern float sfMusic_getVolume(nint m);
    [DllImport(A)] public static extern void sfMusic_setVolume(nint m, float v);
    [DllImport(A)] public static extern int sfMusic_getLoop(nint m);
    [DllImport(A)] public static extern void sfMusic_setLoop(nint m, int loop);
    [DllImport(A)] public static extern SoundStatus sfMusic_getStatus(nint m);
}
