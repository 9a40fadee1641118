// Stand-in binding over Debian's CSFML 2.5 (libcsfml-graphics.so.2.5, by DllImport),
// written for this project, with only the members the project calls.
using System.Runtime.InteropServices;
using System.Text;
using SFML.System;
using SFML.Window;
using static SFML.Graphics.Lib;

namespace SFML.Graphics;

file static class Lib { public const string G = "libcsfml-graphics.so.2.5"; }

// The structs below are laid out (sequentially, C# default) like sfColor, sfFloatRect, sfIntRect, sfVertex.
public struct Color
{
    public byte R, G, B, A;
    public Color(byte r, byte g, byte b) : this(r, g, b, 255) { }
    public Color(byte r, byte g, byte b, byte a) { R = r; G = g; B = b; A = a; }
    public static readonly Color Black = new(0, 0, 0), White = new(255, 255, 255), Red = new(255, 0, 0),
        Green = new(0, 255, 0);
}

public struct FloatRect
{
    public float Left, Top, Width, Height;
    public FloatRect(float left, float top, float width, float height) { Left = left; Top = top; Width = width; Height = height; }
    public bool Intersects(FloatRect other) => sfFloatRect_intersects(ref this, ref other, out _) != 0;
    public bool Contains(float x, float y) => sfFloatRect_contains(ref this, x, y) != 0;
    [DllImport(G)] static extern int sfFloatRect_intersects(ref FloatRect a, ref FloatRect b, out FloatRect overlap);
    [DllImport(G)] static extern int sfFloatRect_contains(ref FloatRect r, float x, float y);
}

public struct IntRect
{
    public int Left, Top, Width, Height;
    public IntRect(int left, int top, int width, int height) { Left = left; Top = top; Width = width; Height = height; }
}

public struct Vertex
{
    public Vector2f Position;
    public Color Color;
    public Vector2f TexCoords;
    public Vertex(Vector2f position, Color color) { Position = position; Color = color; TexCoords = default; }
}

public enum PrimitiveType { Points, Lines, LineStrip, Triangles, TriangleStrip, TriangleFan, Quads }

/// <summary>
/// SFML.Net declares Drawable as an interface with Draw(RenderTarget, RenderStates). Here it is an
/// abstract class with an internal DrawOn, so only classes in this stub can be drawn.
/// </summary>
public abstract class Drawable
{
    internal abstract void DrawOn(nint window);
}

public class View
{
    internal readonly nint Ptr;
    internal View(nint ptr) { Ptr = ptr; }
    public View(Vector2f center, Vector2f size) : this(sfView_create()) { Center = center; Size = size; }
    ~View() { sfView_destroy(Ptr); }
    public Vector2f Center { get => sfView_getCenter(Ptr); set => sfView_setCenter(Ptr, value); }
    public Vector2f Size { get => sfView_getSize(Ptr); set => sfView_setSize(Ptr, value); }
    [DllImport(G)] static extern nint sfView_create();
    [DllImport(G)] static extern void sfView_destroy(nint v);
    [DllImport(G)] static extern Vector2f sfView_getCenter(nint v);
    [DllImport(G)] static extern void sfView_setCenter(nint v, Vector2f c);
    [DllImport(G)] static extern Vector2f sfView_getSize(nint v);
    [DllImport(G)] static extern void sfView_setSize(nint v, Vector2f s);
}

/// <summary>
/// This RenderWindow has no Dispose or finalizer, so its native window is never destroyed, unlike
/// SFML.Net's RenderWindow, which is IDisposable.
/// </summary>
public unsafe class RenderWindow
{
    readonly nint ptr;
    public event EventHandler Closed;
    public event EventHandler<KeyEventArgs> KeyPressed, KeyReleased;
    public event EventHandler<MouseButtonEventArgs> MouseButtonPressed;

    public RenderWindow(VideoMode mode, string title)
    {
        ptr = sfRenderWindow_create(mode, title, 7 /* sfDefaultStyle */, 0);
        if (ptr == 0) throw new InvalidOperationException("sfRenderWindow_create failed");
    }

    public Vector2u Size => sfRenderWindow_getSize(ptr);
    public bool IsOpen => sfRenderWindow_isOpen(ptr) != 0;
    public void Close() => sfRenderWindow_close(ptr);
    public void SetView(View view) => sfRenderWindow_setView(ptr, view.Ptr);
    public View GetView() => new(sfView_copy(sfRenderWindow_getView(ptr)));
    public void Clear(Color color) => sfRenderWindow_clear(ptr, color);
    public void Display() => sfRenderWindow_display(ptr);
    public void Draw(Drawable drawable) => drawable.DrawOn(ptr);
    public Vector2f MapPixelToCoords(Vector2i point) => sfRenderWindow_mapPixelToCoords(ptr, point, sfRenderWindow_getView(ptr));
    public Image Capture() => new(sfRenderWindow_capture(ptr));

    public void Draw(Vertex[] vertices, uint start, uint count, PrimitiveType type)
    {
        if ((ulong)start + count > (ulong)vertices.Length) throw new ArgumentOutOfRangeException(nameof(count));
        if (count == 0) return;
        fixed (Vertex* p = &vertices[start]) sfRenderWindow_drawPrimitives(ptr, p, count, type, 0);
    }

    /// <summary>
    /// Only Closed, KeyPressed, KeyReleased and MouseButtonPressed are raised; every other polled
    /// event is dropped. SFML.Net raises an event for each event type, and its KeyEventArgs also
    /// carries Alt, Control, Shift and System.
    /// </summary>
    public void DispatchEvents()
    {
        while (sfRenderWindow_pollEvent(ptr, out NativeEvent e) != 0)
        {
            switch (e.Type)
            {
                case NativeEvent.Closed: Closed?.Invoke(this, EventArgs.Empty); break;
                case NativeEvent.KeyPressed:
                case NativeEvent.KeyReleased:
                    var k = new KeyEventArgs((Keyboard.Key)e.A);
                    (e.Type == NativeEvent.KeyPressed ? KeyPressed : KeyReleased)?.Invoke(this, k);
                    break;
                case NativeEvent.MouseButtonPressed:
                    MouseButtonPressed?.Invoke(this, new MouseButtonEventArgs((Mouse.Button)e.A, e.B, e.C));
                    break;
            }
        }
    }

    [DllImport(G)] static extern nint sfRenderWindow_create(VideoMode mode, [MarshalAs(UnmanagedType.LPUTF8Str)] string title, uint style, nint settings);
    [DllImport(G)] static extern Vector2u sfRenderWindow_getSize(nint w);
    [DllImport(G)] static extern int sfRenderWindow_isOpen(nint w);
    [DllImport(G)] static extern void sfRenderWindow_close(nint w);
    [DllImport(G)] static extern void sfRenderWindow_setView(nint w, nint v);
    [DllImport(G)] static extern nint sfRenderWindow_getView(nint w);
    [DllImport(G)] static extern nint sfView_copy(nint v);
    [DllImport(G)] static extern void sfRenderWindow_clear(nint w, Color c);
    [DllImport(G)] static extern void sfRenderWindow_display(nint w);
    [DllImport(G)] static extern int sfRenderWindow_pollEvent(nint w, out NativeEvent e);
    [DllImport(G)] static extern nint sfRenderWindow_capture(nint w);
    [DllImport(G)] static extern Vector2f sfRenderWindow_mapPixelToCoords(nint w, Vector2i p, nint view);
    [DllImport(G)] static extern void sfRenderWindow_drawPrimitives(nint w, Vertex* v, nuint count, PrimitiveType t, nint states);
}

public class Image
{
    readonly nint ptr;
    internal Image(nint ptr) { this.ptr = ptr; }
    ~Image() => sfImage_destroy(ptr);
    public Color GetPixel(uint x, uint y) => sfImage_getPixel(ptr, x, y);
    [DllImport(G)] static extern void sfImage_destroy(nint i);
    [DllImport(G)] static extern Color sfImage_getPixel(nint i, uint x, uint y);
}

/// <summary>
/// Texture and Font have no Dispose or finalizer here, so their native objects live until the
/// process ends. SFML.Net's Texture and Font are IDisposable and free them.
/// </summary>
public class Texture
{
    internal readonly nint Ptr;
    public Texture(string filename)
    {
        Ptr = sfTexture_createFromFile(filename, 0);
        if (Ptr == 0) throw new LoadingFailedException("texture", filename);
    }
    public Vector2u Size => sfTexture_getSize(Ptr);
    [DllImport(G)] static extern nint sfTexture_createFromFile([MarshalAs(UnmanagedType.LPUTF8Str)] string file, nint area);
    [DllImport(G)] static extern Vector2u sfTexture_getSize(nint t);
}

public class Font
{
    internal readonly nint Ptr;
    public Font(string filename)
    {
        Ptr = sfFont_createFromFile(filename);
        if (Ptr == 0) throw new LoadingFailedException("font", filename);
    }
    [DllImport(G)] static extern nint sfFont_createFromFile([MarshalAs(UnmanagedType.LPUTF8Str)] string file);
}

public class Sprite : Drawable
{
    readonly nint ptr = sfSprite_create();
    Texture texture; // keeps the texture alive while the sprite uses it
    public Sprite(Texture texture) { this.texture = texture; sfSprite_setTexture(ptr, texture.Ptr, 1); }
    ~Sprite() { sfSprite_destroy(ptr); }
    internal override void DrawOn(nint w) => sfRenderWindow_drawSprite(w, ptr, 0);
    /// <summary>
    /// Texture is read-only here, while SFML.Net's Sprite lets it be set.
    /// </summary>
    public Texture Texture => texture;
    public Vector2f Position { get => sfSprite_getPosition(ptr); set => sfSprite_setPosition(ptr, value); }
    public Vector2f Scale { get => sfSprite_getScale(ptr); set => sfSprite_setScale(ptr, value); }
    public Vector2f Origin { get => sfSprite_getOrigin(ptr); set => sfSprite_setOrigin(ptr, value); }
    public IntRect TextureRect { get => sfSprite_getTextureRect(ptr); set => sfSprite_setTextureRect(ptr, value); }
    public Color Color { get => sfSprite_getColor(ptr); set => sfSprite_setColor(ptr, value); }
    public FloatRect GetGlobalBounds() => sfSprite_getGlobalBounds(ptr);
    public FloatRect GetLocalBounds() => sfSprite_getLocalBounds(ptr);
    [DllImport(G)] static extern nint sfSprite_create();
    [DllImport(G)] static extern void sfSprite_destroy(nint s);
    [DllImport(G)] static extern void sfRenderWindow_drawSprite(nint w, nint s, nint states);
    [DllImport(G)] static extern void sfSprite_setTexture(nint s, nint t, int resetRect);
    [DllImport(G)] static extern Vector2f sfSprite_getPosition(nint s);
    [DllImport(G)] static extern void sfSprite_setPosition(nint s, Vector2f v);
    [DllImport(G)] static extern Vector2f sfSprite_getScale(nint s);
    [DllImport(G)] static extern void sfSprite_setScale(nint s, Vector2f v);
    [DllImport(G)] static extern Vector2f sfSprite_getOrigin(nint s);
    [DllImport(G)] static extern void sfSprite_setOrigin(nint s, Vector2f v);
    [DllImport(G)] static extern IntRect sfSprite_getTextureRect(nint s);
    [DllImport(G)] static extern void sfSprite_setTextureRect(nint s, IntRect r);
    [DllImport(G)] static extern Color sfSprite_getColor(nint s);
    [DllImport(G)] static extern void sfSprite_setColor(nint s, Color c);
    [DllImport(G)] static extern FloatRect sfSprite_getGlobalBounds(nint s);
    [DllImport(G)] static extern FloatRect sfSprite_getLocalBounds(nint s);
}

public class RectangleShape : Drawable
{
    readonly nint ptr = sfRectangleShape_create();
    public RectangleShape(Vector2f size) { Size = size; }
    ~RectangleShape() { sfRectangleShape_destroy(ptr); }
    internal override void DrawOn(nint w) => sfRenderWindow_drawRectangleShape(w, ptr, 0);
    public Vector2f Size { get => sfRectangleShape_getSize(ptr); set => sfRectangleShape_setSize(ptr, value); }
    public Vector2f Position { get => sfRectangleShape_getPosition(ptr); set => sfRectangleShape_setPosition(ptr, value); }
    public Color FillColor { get => sfRectangleShape_getFillColor(ptr); set => sfRectangleShape_setFillColor(ptr, value); }
    [DllImport(G)] static extern nint sfRectangleShape_create();
    [DllImport(G)] static extern void sfRectangleShape_destroy(nint r);
    [DllImport(G)] static extern void sfRenderWindow_drawRectangleShape(nint w, nint r, nint states);
    [DllImport(G)] static extern Vector2f sfRectangleShape_getSize(nint r);
    [DllImport(G)] static extern void sfRectangleShape_setSize(nint r, Vector2f v);
    [DllImport(G)] static extern Vector2f sfRectangleShape_getPosition(nint r);
    [DllImport(G)] static extern void sfRectangleShape_setPosition(nint r, Vector2f v);
    [DllImport(G)] static extern Color sfRectangleShape_getFillColor(nint r);
    [DllImport(G)] static extern void sfRectangleShape_setFillColor(nint r, Color c);
}

public unsafe class Text : Drawable
{
    readonly nint ptr = sfText_create();
    readonly Font font; // keeps the font alive while the text uses it
    public Text(string str, Font font, uint characterSize)
    {
        this.font = font;
        sfText_setFont(ptr, font.Ptr);
        sfText_setCharacterSize(ptr, characterSize);
        DisplayedString = str;
    }
    ~Text() { sfText_destroy(ptr); }
    internal override void DrawOn(nint w) => sfRenderWindow_drawText(w, ptr, 0);
    // Exchanged with CSFML as zero-terminated UTF-32.
    public string DisplayedString
    {
        // DisplayedString can only be set here, unlike SFML.Net, where it can also be read.
        set { fixed (byte* p = Encoding.UTF32.GetBytes((value ?? "") + "\0")) sfText_setUnicodeString(ptr, (uint*)p); }
    }
    public Vector2f Position { get => sfText_getPosition(ptr); set => sfText_setPosition(ptr, value); }
    public Color FillColor { get => sfText_getFillColor(ptr); set => sfText_setFillColor(ptr, value); }
    [DllImport(G)] static extern nint sfText_create();
    [DllImport(G)] static extern void sfText_destroy(nint t);
    [DllImport(G)] static extern void sfRenderWindow_drawText(nint w, nint t, nint states);
    [DllImport(G)] static extern void sfText_setFont(nint t, nint f);
    [DllImport(G)] static extern void sfText_setUnicodeString(nint t, uint* s);
    [DllImport(G)] static extern Vector2f sfText_getPosition(nint t);
    [DllImport(G)] static extern void sfText_setPosition(nint t, Vector2f v);
    [DllImport(G)] static extern Color sfText_getFillColor(nint t);
    [DllImport(G)] static extern void sfText_setFillColor(nint t, Color c);
    [DllImport(G)] static extern void sfText_setCharacterSize(nint t, uint s);
}
