using SFML.Graphics;
using SFML.System;

namespace PELVENOR
{
    /// <summary>
    /// Lays out the pillars and spikes of one level and the border that keeps the player and the
    /// bouncing Glutomon inside it.
    /// </summary>
    class LevelEditor
    {
        public List<GameObject> levelObjectsList = new List<GameObject>();

        /// <summary>
        /// Holds the spawners' spawn area (120 to 280 on both axes) and the player's start.
        /// </summary>
        public FloatRect levelBorder = new FloatRect(48, 48, 704, 504);

        // One row per level: the top left corners of its pillars and of its spikes.
        private static readonly Vector2f[][] pillars =
        {
            new[] { new Vector2f(480, 120), new Vector2f(160, 380) },
            new[] { new Vector2f(520, 200), new Vector2f(300, 360), new Vector2f(620, 400) },
            new[] { new Vector2f(560, 120), new Vector2f(120, 400) },
        };
        private static readonly Vector2f[][] spikes =
        {
            new[] { new Vector2f(620, 300) },
            new[] { new Vector2f(420, 480), new Vector2f(660, 120) },
            new[] { new Vector2f(620, 460) },
        };

        public LevelEditor(int currentLevel)
        {
            foreach (Vector2f position in pillars[currentLevel - 1])
                levelObjectsList.Add(new Pillar(position));
            foreach (Vector2f position in spikes[currentLevel - 1])
                levelObjectsList.Add(new Spikes(position));
            foreach (GameObject levelObject in levelObjectsList)
                levelObject.Initialize();
        }
    }
}
