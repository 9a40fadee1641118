using SFML.Graphics;
using SFML.System;

namespace PELVENOR
{
    /// <summary>
    /// Ball cast by the RatMage: flies in a straight line and is gone when it hits the player or
    /// its lifetime runs out.
    /// </summary>
    internal class EnergyBall
    {
        public bool active = true;

        private Sprite sprite;
        private Vector2f direction;
        private Player player;

        private float speed = 220f;
        private float lifeTime = 3f;
        private float timer = 0f;

        public EnergyBall(Vector2f position, Vector2f direction, Player player)
        {
            this.direction = direction;
            this.player = player;

            Texture texture = AssetManager.Instance.Textures[TextureEnum.EnergyBall];
            sprite = new Sprite(texture);
            sprite.Scale = new Vector2f(2f, 2f);
            // Centred origin, so position is the middle of the ball.
            sprite.Origin = new Vector2f(texture.Size.X / 2f, texture.Size.Y / 2f);
            sprite.Position = position;
        }

        public void Update(float deltaTime)
        {
            if (!active)
                return;

            sprite.Position += direction * speed * deltaTime;
            timer += deltaTime;

            if (sprite.GetGlobalBounds().Intersects(player.playerRect))
            {
                player.getDamage(deltaTime, 1);
                active = false;
            }
            else if (timer > lifeTime)
            {
                active = false;
            }
        }

        public void Draw(RenderWindow window)
        {
            if (active)
                window.Draw(sprite);
        }
    }
}
