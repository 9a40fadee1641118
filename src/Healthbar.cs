using SFML.Graphics;
using SFML.System;

namespace PELVENOR
{
    /// <summary>
    /// A bar over an enemy: its red part is as long as the life handed to Update, its dark part
    /// as long as the maximum.
    /// </summary>
    class Healthbar
    {
        public Vector2f spawnPoint;

        private const float SEGMENT_WIDTH = 20f;
        private const float HEIGHT = 8f;
        private Vector2f scale;
        private RectangleShape background = new RectangleShape(new Vector2f(0, 0));
        private RectangleShape bar = new RectangleShape(new Vector2f(0, 0));

        public Healthbar(Vector2f spawnPoint, Vector2f scale)
        {
            this.spawnPoint = spawnPoint;
            this.scale = scale;
            background.FillColor = Color.Black;
            bar.FillColor = Color.Red;
        }

        public void Update(int life, int maxLife)
        {
            background.Size = new Vector2f(maxLife * SEGMENT_WIDTH * scale.X, HEIGHT * scale.Y);
            bar.Size = new Vector2f(life * SEGMENT_WIDTH * scale.X, HEIGHT * scale.Y);
            background.Position = spawnPoint;
            bar.Position = spawnPoint;
        }

        public void Draw(RenderWindow window)
        {
            window.Draw(background);
            window.Draw(bar);
        }
    }
}
