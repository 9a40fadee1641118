/*
 * Keeps a group of enemies of one EnemyType in a level, adding each enemy to the caller's
 * game-object list and removing the dead. Initialize creates a first wave of EnemiesAtStart
 * enemies. Update then advances each enemy every frame and rolls an item drop when one dies. Once
 * the accumulated deltaTime exceeds spawnTime, Update adds EnemiesAtRespawn more through
 * SpawnEnemy. For Glutomon there is no timed respawn: UpdateGlutomon replaces a dead first stage
 * with a second stage, and a dead second stage with a third, at the same position. Initialize must
 * run first, because for Glutomon it is the only place the first stage is created.
 */
using SFML.Graphics;
using SFML.System;

namespace PELVENOR
{
    class Spawner : GameObject

    {
        public Player player;
        public EnemyType Type;
        public LevelEditor level;
        public int EnemiesAtStart;
        public int EnemiesAtRespawn;
        /// <summary>
        /// The constructor replaces this with the caller's list, so enemies added and removed here
        /// change that shared list.
        /// </summary>
        public List<GameObject> GameObjectsList = new List<GameObject>();
        /// <summary>
        /// Dropped items go into this list from the caller; it is not created here, so it must not
        /// be null when a drop is rolled.
        /// </summary>
        public List<Item> ItemList;

      

        /// <summary>
        /// Respawn period, compared against intervallBetWeenSpawn in the same units as the
        /// deltaTime given to Update.
        /// </summary>
        public float spawnTime = 20;
        /// <summary>
        /// Accumulates deltaTime and is reset to 0 after each respawn wave.
        /// </summary>
        public float intervallBetWeenSpawn = 0;
        /// <summary>
        /// x and y are each drawn from 120 to 279, because Random.Next excludes the upper bound.
        /// </summary>
        public int EnemySpawnMin = 120;
        public int EnemySpawnMax = 280;
        /// <summary>
        /// Set to false once no enemies remain; this class never sets it back to true.
        /// </summary>
        public bool enemyAlive = true;

        public Random random = new Random();

        // Liste der gespawnten Gegner.
        public List<Enemy> enemies = new List<Enemy>();

        /// <summary>
        /// Stores references only; no enemy exists until Initialize is called.
        /// </summary>
        public Spawner(LevelEditor level, List<GameObject> GameObjectsList, List<Item> ItemList, Player player, EnemyType Type, int EnemiesAtStart, int EnemiesAtRespawn)
        {
            this.level = level;
            this.GameObjectsList = GameObjectsList;
            this.ItemList = ItemList;
            this.player = player;
            this.Type = Type;
            this.EnemiesAtStart = EnemiesAtStart;
            this.EnemiesAtRespawn = EnemiesAtRespawn;
        }

        
        // Initialisierung der Gegner (Aufruf des Konstruktors).
        public override void Initialize()
        {
            // The initial wave uses EnemiesAtStart; later waves use EnemiesAtRespawn.
            for (int i = 0; i < EnemiesAtStart; i++)
            {
                // Each enemy gets its own random position inside the spawn square, so two enemies
                // can land on the same spot.
                float x = random.Next(EnemySpawnMin, EnemySpawnMax);
                float y = random.Next(EnemySpawnMin, EnemySpawnMax);
                Enemy enemy;

                // Glutomon starts the boss at its first stage; any value not listed, including
                // GlutomonTWO and GlutomonTHREE, throws ArgumentException.
                switch (Type)
                {
                    case EnemyType.RatEnemy:
                        enemy = new Rat(new Vector2f(x, y), player, level);
                        break;
                    case EnemyType.Mage:
                        enemy = new RatMage(new Vector2f(x, y), player, level);
                        break;
                    case EnemyType.Ghoul:
                        enemy = new Ghoul(new Vector2f(x, y), player, level);
                        break;
                    case EnemyType.FishBerserk:
                        enemy = new FishBerserk(new Vector2f(x, y), player, level);
                        break;
                     case EnemyType.Glutomon:
                        enemy = new GlutomonONE(new Vector2f(x, y), player, level);
                        break;
                    default:
                        throw new ArgumentException("Invalid enemy type.");
                }


           
                    // The enemy is initialized before it joins either list, so Draw and Update
                    // only ever see set-up enemies.
                    enemy.Initialize();
                    enemies.Add(enemy);
                    GameObjectsList.Add(enemy);

              
            }
        }

        /// Zeichnet alle Gegner.
        public override void Draw(RenderWindow window)
        {
            foreach (Enemy enemy in enemies)
            {
                enemy.Draw(window);
            }
        }

        public override void Update(float deltaTime)
        {
            // Glutomon spawners skip item drops and timed respawns and hand control to
            // UpdateGlutomon.
            if (Type != EnemyType.Glutomon)
            {

                for (int i = 0; i < enemies.Count; i++)
                {
                   
                    // Each enemy updates before its alive flag is read, so a death in this frame
                    // is handled in the same frame.
                    enemies[i].Update(deltaTime);

                    // Überprüfung ob der Gegner noch am Leben ist.
                    if (enemies[i].alive == false)
                    {

                        // Zufällige Generierung der Droprate
                        int rand = random.Next(100);

                        // With Next(100) giving 0 to 99 and a "<" test, DropChance is the drop
                        // percentage: 0 never drops, 100 always does.
                        if (rand < enemies[i].DropChance)
                        {
                            // The drop appears at the enemy's sprite position and is always a
                            // carrot.
                            Item item = new Item(enemies[i].sprite.Position, player, ItemType.Carrot);
                            item.Initialize();
                            ItemList.Add(item);
                        }

                        // After removal, i-- keeps the loop from skipping the next enemy. Example:
                        // with three enemies and index 1 dead, the old index 2 moves to 1, and i
                        // returns to 1 after the increment.
                        GameObjectsList.Remove(enemies[i]);
                        enemies.RemoveAt(i);
                        i--;
                    }
                }

                // Prüfung, ob die Zeit bis zum Respawnen der Gegner gekommen ist.
                if (intervallBetWeenSpawn > spawnTime)
                {
                    // This adds EnemiesAtRespawn enemies however many are still alive, so the
                    // group can grow past EnemiesAtStart.
                    for (int i = 0; i < EnemiesAtRespawn; i++)
                    {
                        SpawnEnemy();
                    }

                    // The test runs before deltaTime is added. With spawnTime 20, a wave fires on
                    // the first frame after the total passes 20, and the reset drops any amount
                    // above 20.
                    intervallBetWeenSpawn = 0;
                }

                intervallBetWeenSpawn += deltaTime;
            }
            else
            {
                UpdateGlutomon(deltaTime);
            }

            // Prüfung, ob alle Gegner tot sind
            if (enemies.Count == 0)
            {
                // For a Glutomon spawner this only happens after the third stage dies, because
                // earlier stages are replaced in the same frame.
                enemyAlive = false;
            }
        }

        private void UpdateGlutomon(float deltaTime)
        {
            // A new stage is appended at the end, so this same loop reaches it and updates it in
            // the frame it appears.
            for (int i = 0; i < enemies.Count; i++)
            {
                enemies[i].Update(deltaTime);

                // Im Update wird geprüft, ob der Gegner noch am Leben ist.
                if (enemies[i].alive == false)
                {

                    if (enemies[i] is GlutomonONE)
                    {
                        // The second stage starts at the first stage's sprite position.
                        GlutomonTWO secondStage = new GlutomonTWO(enemies[i].sprite.Position, player, level);
                        secondStage.Initialize();
                        enemies.Add(secondStage);
                        GameObjectsList.Add(secondStage);
                    }
                    else if (enemies[i] is GlutomonTWO)
                    {
                        GlutomonTHREE Boss = new GlutomonTHREE(enemies[i].sprite.Position, player, level);
                        Boss.Initialize();
                        // The third stage's stand-up animation faces the way the second stage was
                        // moving: negative X gives left, zero or positive gives right.
                        if (enemies[i].direction.X < 0)
                            Boss.currentAnimation = AnimationTypeGutomonStateThree.StandupLeft;
                        else
                            Boss.currentAnimation = AnimationTypeGutomonStateThree.StandUpRight;
                        enemies.Add(Boss);
                        GameObjectsList.Add(Boss);
                    }

                    // Any other dead enemy, including the third stage, is removed without a
                    // successor.
                    GameObjectsList.Remove(enemies[i]);
                    enemies.RemoveAt(i);
                    i--;
                }
            }
        }

        // Methode zum erzeugen eines Gegners.
        public void SpawnEnemy()
        {
            // Same placement as Initialize: 120 to 279 on each axis.
            float x = random.Next(EnemySpawnMin, EnemySpawnMax);
            float y = random.Next(EnemySpawnMin, EnemySpawnMax);
            Enemy enemy;

            // Update only calls this for non-Glutomon types; any Glutomon value throws
            // ArgumentException here.
            switch (Type)
            {
                case EnemyType.RatEnemy:
                    enemy = new Rat(new Vector2f(x, y), player, level);
                    break;
                case EnemyType.Mage:
                    enemy = new RatMage(new Vector2f(x, y), player, level);
                    break;
                case EnemyType.Ghoul:
                    enemy = new Ghoul(new Vector2f(x, y), player, level);
                    break;
                case EnemyType.FishBerserk:
                    enemy = new FishBerserk(new Vector2f(x, y), player, level);
                    break;
                default:
                    throw new ArgumentException("Invalid enemy type.");
            }


            enemy.Initialize();
            enemies.Add(enemy);
            GameObjectsList.Add(enemy);
        }
    }
}
