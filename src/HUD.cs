/*
 * Draws the player's status panel from values pushed in each frame. The constructor fixes the
 * panel corner and prepares every sprite, the stamina bar and one Text object once. Update only
 * copies the latest numbers in and passes stamina straight to the bar. Draw then stacks hearts,
 * stamina bar, level label, one row of item counters and one counter row per spawner downward from
 * the corner, reusing the same Text for every string.
 */
using SFML.Graphics;
using SFML.System;

namespace PELVENOR
{
    /// <summary>
    /// Shows in the top left corner of the fixed gui view what Update hands it: hearts, stamina,
    /// the level number, the collected items and the enemies alive per spawner.
    /// </summary>
    class HUD
    {
        private Vector2f corner;
        private Sprite heart;
        private StaminaBar staminaBar;
        private Text text;
        private Dictionary<TextureEnum, Sprite> icons = new Dictionary<TextureEnum, Sprite>();

        private int life;
        private int currentLevel;
        private int maxlife;
        private int collectedHealthPotions;
        private int collectedStaminaPotions;
        private int collectedBoots;
        private List<Spawner> SpawnerList = new List<Spawner>();

        public HUD(View gui)
        {
            // Center minus half the size is the view's top left; an 800 by 600 view centred on
            // (400, 300) gives (0, 0), so corner becomes (20, 20).
            corner = gui.Center - gui.Size / 2 + new Vector2f(20, 20);
            heart = new Sprite(AssetManager.Instance.Textures[TextureEnum.Heart]);
            // The bar sits 44 pixels below the hearts, sized 200 by 16 and given
            // Player.MaxStamina.
            staminaBar = new StaminaBar(corner + new Vector2f(0, 44), new Vector2f(200, 16), Player.MaxStamina);
            text = new Text("", AssetManager.Instance.Fonts[FontEnum.Font], 28);
            text.FillColor = Color.White;
            // Only these seven textures get a sprite, and DrawIcon reads this dictionary by
            // indexer, so any other key throws KeyNotFoundException.
            foreach (TextureEnum icon in new[] { TextureEnum.HealthPotion, TextureEnum.StaminaPotion, TextureEnum.Boots, TextureEnum.RatIcon, TextureEnum.MageIcon, TextureEnum.GoulIcon, TextureEnum.FishBerserkIcon })
            {
                icons[icon] = new Sprite(AssetManager.Instance.Textures[icon]);
                // Item icons are 16 pixels and spawner icons 32; both are shown 32 high.
                icons[icon].Scale = new Vector2f(32f / icons[icon].GetLocalBounds().Width, 32f / icons[icon].GetLocalBounds().Height);
            }
        }

        public void Update(int life, int stamina, int currentLevel, int maxlife, int collectedHealthPotions, int collectedStaminaPotions, int collectedBoots, List<Spawner> SpawnerList)
        {
            this.life = life;
            this.currentLevel = currentLevel;
            this.maxlife = maxlife;
            this.collectedHealthPotions = collectedHealthPotions;
            this.collectedStaminaPotions = collectedStaminaPotions;
            this.collectedBoots = collectedBoots;
            // The caller's list is kept by reference, so Draw sees spawners added to or removed
            // from it later.
            this.SpawnerList = SpawnerList;
            staminaBar.Update(stamina);
        }

        /// <summary>
        /// The spawner's icon by its enemy type; Glutomon has none.
        /// </summary>
        private static TextureEnum? SpawnerIcon(EnemyType type)
        {
            switch (type)
            {
                case EnemyType.RatEnemy: return TextureEnum.RatIcon;
                case EnemyType.Mage: return TextureEnum.MageIcon;
                case EnemyType.Ghoul: return TextureEnum.GoulIcon;
                case EnemyType.FishBerserk: return TextureEnum.FishBerserkIcon;
                // Every type without an icon, not only Glutomon, returns null, and Draw then skips
                // that spawner without leaving a gap.
                default: return null;
            }
        }

        public void Draw(RenderWindow window)
        {
            // Lost hearts are drawn faint, so the row always shows maxlife hearts.
            for (int i = 0; i < maxlife; i++)
            {
                heart.Position = corner + new Vector2f(i * 40, 0);
                // Hearts are 40 pixels apart; with maxlife 3 and life 1, the first heart is opaque
                // and the other two have alpha 60.
                heart.Color = i < life ? Color.White : new Color(255, 255, 255, 60);
                window.Draw(heart);
            }
            staminaBar.Draw(window);
            DrawText(window, "Level " + currentLevel, corner + new Vector2f(0, 70));

            // Item counters share one row 120 pixels below the corner, at x offsets 0, 110 and
            // 220.
            Vector2f position = corner + new Vector2f(0, 120);
            DrawIcon(window, TextureEnum.HealthPotion, collectedHealthPotions, position);
            DrawIcon(window, TextureEnum.StaminaPotion, collectedStaminaPotions, position + new Vector2f(110, 0));
            DrawIcon(window, TextureEnum.Boots, collectedBoots, position + new Vector2f(220, 0));

            foreach (Spawner spawner in SpawnerList)
            {
                TextureEnum? icon = SpawnerIcon(spawner.Type);
                if (icon == null)
                    continue;
                // Y moves down before each shown spawner, so with two shown spawners their rows
                // lie 164 and 208 pixels below the corner.
                position.Y += 44;
                // The count is the current size of the spawner's enemies list.
                DrawIcon(window, icon.Value, spawner.enemies.Count, position);
            }
        }

        private void DrawIcon(RenderWindow window, TextureEnum icon, int count, Vector2f position)
        {
            icons[icon].Position = position;
            window.Draw(icons[icon]);
            // The count text starts 40 pixels right of the 32-pixel icon and 2 pixels higher.
            DrawText(window, "x " + count, position + new Vector2f(40, -2));
        }

        private void DrawText(RenderWindow window, string value, Vector2f position)
        {
            // Each call sets the text and draws it at once, so one Text object serves every
            // string.
            text.DisplayedString = value;
            text.Position = position;
            window.Draw(text);
        }
    }
}
