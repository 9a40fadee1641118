/*
 * Holds the running level's player, spawners, items and depth-sorted object list, and moves
 * between levels. Initialize rebuilds everything from static tables indexed by currentLevel - 1
 * and restarts the music. Update advances spawners, items and level objects, sorts, then checks
 * for death, the final win or the ladder. Draw paints background, level objects, items and ladder
 * first, so the sorted game objects overlap them.
 */
using SFML.Audio;
using SFML.Graphics;
using SFML.System;

namespace PELVENOR
{
    /// <summary>
    /// Builds and runs the level currentLevel (0 is the start screen): background, layout,
    /// spawners, items and music, the ladder to the next level, and the return to the start
    /// screen after a death or a win.
    /// </summary>
    class Level
    {
        /// <summary>
        /// The tables have three rows, so Initialize needs currentLevel between 1 and 3; 0 would
        /// index row -1 and throw.
        /// </summary>
        public int currentLevel = 0;
        public bool startScreenActive = true;
        public Player player;
        public LevelEditor levelEditor;
        public List<Spawner> SpawnerList = new List<Spawner>();
        public List<GameObject> GameObjectsList = new List<GameObject>();
        public List<Item> ItemList = new List<Item>();
        public bool ladderVisible = false;

        private Sprite background;
        private Sprite ladder;
        private Music music;
        private InsertionSort insertionSort;
        private Sound levelFinish = new Sound();
        private Sound winning = new Sound();
        private Vector2f playerStart = new Vector2f(400, 480);

        // One row per level: the enemy types of its spawners and the items placed in it.
        private static readonly EnemyType[][] spawnerTypes =
        {
            new[] { EnemyType.RatEnemy, EnemyType.Ghoul },
            new[] { EnemyType.Mage, EnemyType.FishBerserk },
            new[] { EnemyType.Glutomon },
        };
        /// <summary>
        /// Each entry pairs an item type with its fixed position; row i serves level i + 1.
        /// </summary>
        private static readonly (ItemType type, Vector2f position)[][] items =
        {
            new[] { (ItemType.Boots, new Vector2f(680, 520)), (ItemType.HealthPotion, new Vector2f(100, 300)) },
            new[] { (ItemType.StaminaPotion, new Vector2f(100, 520)), (ItemType.HealthPotion, new Vector2f(700, 300)) },
            new[] { (ItemType.HealthPotion, new Vector2f(100, 300)), (ItemType.StaminaPotion, new Vector2f(700, 300)) },
        };

        public Level()
        {
            levelFinish.SoundBuffer = AssetManager.Instance.SoundBuffer[SoundEnum.LevelFinish];
            winning.SoundBuffer = AssetManager.Instance.SoundBuffer[SoundEnum.Winning];
        }

        /// <summary>
        /// Builds the level for currentLevel; level 1 starts with a fresh player, later levels
        /// keep the player's life and items.
        /// </summary>
        public void Initialize()
        {
            levelEditor = new LevelEditor(currentLevel);
            // The texture is picked by enum offset, so Level1 to Level3 must follow each other in
            // TextureEnum; level 2 gives Level1 + 1.
            background = new Sprite(AssetManager.Instance.Textures[TextureEnum.Level1 + currentLevel - 1]);
            ladder = new Sprite(AssetManager.Instance.Textures[TextureEnum.Ladder]);
            // With the border (48, 48, 704, 504) the ladder's top left is (48 + 352, 48) = (400,
            // 48).
            ladder.Position = new Vector2f(levelEditor.levelBorder.Left + levelEditor.levelBorder.Width / 2, levelEditor.levelBorder.Top);
            ladderVisible = false;

            // Only level 1 creates the player, so levels 2 and 3 need a player from an earlier
            // level; that player gets the new layout below.
            if (currentLevel == 1)
                player = new Player(playerStart, levelEditor);
            player.level = levelEditor;
            player.Initialize();

            // The spawners receive this same list, and InsertionSort sorts it in place.
            GameObjectsList = new List<GameObject> { player };
            ItemList = new List<Item>();
            insertionSort = new InsertionSort(GameObjectsList);

            SpawnerList = new List<Spawner>();
            foreach (EnemyType type in spawnerTypes[currentLevel - 1])
            {
                // A Glutomon spawner gets 1 for both count arguments, the others 2.
                int enemies = type == EnemyType.Glutomon ? 1 : 2;
                Spawner spawner = new Spawner(levelEditor, GameObjectsList, ItemList, player, type, enemies, enemies);
                spawner.Initialize();
                SpawnerList.Add(spawner);
            }

            foreach ((ItemType type, Vector2f position) in items[currentLevel - 1])
            {
                Item item = new Item(position, player, type);
                item.Initialize();
                ItemList.Add(item);
            }

            // music is null on the first call; levels 1 and 2 use the same Music object, so Stop
            // then Play restarts that track from the beginning.
            music?.Stop();
            music = AssetManager.Instance.Music[currentLevel == 3 ? MusicEnum.EndBoss : MusicEnum.BackgroundMusic];
            music.Loop = true;
            music.Play();
        }

        public void Update(float deltaTime)
        {
            foreach (Spawner spawner in SpawnerList)
                spawner.Update(deltaTime);
            foreach (Item item in ItemList)
                item.Update(deltaTime);
            // Removal happens after the loop, since a foreach over a List throws if the list
            // changes during it.
            ItemList.RemoveAll(item => item.collected);
            foreach (GameObject levelObject in levelEditor.levelObjectsList)
                levelObject.Update(deltaTime);
            insertionSort.Sort();

            // Computed once, before the outcome checks.
            bool cleared = SpawnerList.TrueForAll(spawner => !spawner.enemyAlive);
            // Death is checked first, so a player who dies as the last enemy falls goes back to
            // the start screen instead of winning.
            if (!player.alive)
                ReturnToStartScreen();
            else if (cleared && currentLevel == 3)
            {
                winning.Play();
                ReturnToStartScreen();
            }
            else if (cleared)
            {
                ladderVisible = true;
                if (player.playerRect.Intersects(ladder.GetGlobalBounds()))
                {
                    levelFinish.Play();
                    // Initialize swaps in new lists while this Update runs; nothing after it
                    // touches the old level.
                    currentLevel++;
                    Initialize();
                }
            }
        }

        private void ReturnToStartScreen()
        {
            // The old player and lists stay as they are until Initialize at level 1 builds new
            // ones.
            music.Stop();
            currentLevel = 0;
            startScreenActive = true;
        }

        public void Draw(RenderWindow window)
        {
            window.Draw(background);
            foreach (GameObject levelObject in levelEditor.levelObjectsList)
                levelObject.Draw(window);
            foreach (Item item in ItemList)
                item.Draw(window);
            if (ladderVisible)
                window.Draw(ladder);
            foreach (GameObject gameObject in GameObjectsList)
                gameObject.Draw(window);
        }
    }
}
