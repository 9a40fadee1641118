using SFML.Graphics;
using SFML.System;

namespace PELVENOR
{
    /// <summary>
    /// A still object of the level layout; its hitbox is the whole sprite.
    /// </summary>
    abstract class LevelObject : GameObject
    {
        private Sprite sprite;
        private TextureEnum texture;

        protected LevelObject(Vector2f position, TextureEnum texture)
        {
            Position = position;
            this.texture = texture;
        }

        public override void Initialize()
        {
            sprite = new Sprite(AssetManager.Instance.Textures[texture]);
            sprite.Scale = new Vector2f(2f, 2f);
            sprite.Position = Position;
            Hitbox = sprite.GetGlobalBounds();
        }

        public override void Update(float deltaTime) { }

        public override void Draw(RenderWindow window)
        {
            window.Draw(sprite);
        }
    }

    /// <summary>
    /// Turns enemies that run into it around.
    /// </summary>
    class Pillar : LevelObject
    {
        public Pillar(Vector2f position) : base(position, TextureEnum.Pillar) { }
    }

    /// <summary>
    /// Hurts enemies that run into it.
    /// </summary>
    class Spikes : LevelObject
    {
        public Spikes(Vector2f position) : base(position, TextureEnum.Spikes) { }
    }
}
