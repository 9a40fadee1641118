using SFML.Graphics;
using SFML.System;

namespace PELVENOR
{
    /// <summary>
    /// Base of everything that lives in a level: it has a position for the depth sort, a hitbox
    /// and the three steps of the game loop.
    /// </summary>
    abstract class GameObject
    {
        public Vector2f Position { get; set; }
        public Vector2f DrawPosition { get; set; }
        public FloatRect Hitbox { get; set; }

        public abstract void Initialize();
        public abstract void Update(float deltaTime);
        public abstract void Draw(RenderWindow window);
    }
}
