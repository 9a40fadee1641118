using SFML.Graphics;
using SFML.System;
using SFML.Window;

namespace PELVENOR
{
    /// <summary>
    /// Listens to the window's key and mouse events; what went down this frame is kept until
    /// Update closes the frame.
    /// </summary>
    class InputManager
    {
        public static InputManager Instance { get; } = new InputManager();

        private HashSet<Keyboard.Key> keysDown = new HashSet<Keyboard.Key>();
        private HashSet<Keyboard.Key> keysPressed = new HashSet<Keyboard.Key>();
        private HashSet<Mouse.Button> buttonsPressed = new HashSet<Mouse.Button>();

        /// <summary>
        /// Where the last click landed, in window pixels; the window maps it to its view.
        /// </summary>
        public Vector2i MousePosition { get; private set; }

        public void Initialize(RenderWindow window)
        {
            window.KeyPressed += OnKeyPressed;
            window.KeyReleased += OnKeyReleased;
            window.MouseButtonPressed += OnMouseButtonPressed;
        }

        public void OnKeyPressed(object sender, KeyEventArgs e)
        {
            // A held key repeats KeyPressed; only the first one counts as pressed this frame.
            if (keysDown.Add(e.Code))
                keysPressed.Add(e.Code);
        }

        public void OnKeyReleased(object sender, KeyEventArgs e)
        {
            keysDown.Remove(e.Code);
        }

        public void OnMouseButtonPressed(object sender, MouseButtonEventArgs e)
        {
            buttonsPressed.Add(e.Button);
            MousePosition = new Vector2i(e.X, e.Y);
        }

        public bool IsKeyDown(Keyboard.Key key)
        {
            return keysDown.Contains(key);
        }

        public bool IsKeyPressed(Keyboard.Key key)
        {
            return keysPressed.Contains(key);
        }

        public bool IsMouseButtonPressed(Mouse.Button button)
        {
            return buttonsPressed.Contains(button);
        }

        public void Update(float deltaTime)
        {
            keysPressed.Clear();
            buttonsPressed.Clear();
        }
    }
}
