using System.Reflection;
using SFML.System;
using SFML.Window;
using Xunit;

// One real window and one set of loaded assets serve every test, one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELVENOR.Tests
{
    /// <summary>
    /// Starts the real Game once (its window under Xvfb, every asset loaded by Game.Initialize)
    /// and drives its parts frame by frame as the game loop does.
    /// </summary>
    static class TestGame
    {
        public const float Frame = 1f / 60f;
        public static readonly Game Game = Start();

        private static Game Start()
        {
            Game game = new Game();
            Call(game, "Initialize");
            return game;
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>
        /// A level reached as in the game, from level 1 on, with the player at the given place.
        /// </summary>
        public static Level NewLevel(int number, float x = 400, float y = 480)
        {
            _ = Game;
            Level level = new Level { currentLevel = 1 };
            level.Initialize();
            if (number > 1)
            {
                level.currentLevel = number;
                level.Initialize();
            }
            level.player.sprite.Position = new Vector2f(x, y);
            return level;
        }

        /// <summary>
        /// A spawner of one enemy of the type, at the given place in the level.
        /// </summary>
        public static Spawner Spawn(Level level, EnemyType type, float x, float y)
        {
            Spawner spawner = new Spawner(level.levelEditor, level.GameObjectsList, level.ItemList, level.player, type, 1, 1);
            spawner.Initialize();
            spawner.enemies[0].sprite.Position = new Vector2f(x, y);
            return spawner;
        }

        /// <summary>
        /// Runs the player and then the spawner as Game and Level do, for the given time.
        /// </summary>
        public static void Run(Player player, Spawner spawner, float seconds)
        {
            for (float time = 0; time < seconds; time += Frame)
            {
                player.Update(Frame);
                spawner?.Update(Frame);
                InputManager.Instance.Update(Frame);
            }
        }

        /// <summary>
        /// Presses a key for one frame, as the window's KeyPressed and KeyReleased events do.
        /// </summary>
        public static void Tap(Keyboard.Key key)
        {
            InputManager.Instance.OnKeyPressed(null, new KeyEventArgs(key));
            InputManager.Instance.OnKeyReleased(null, new KeyEventArgs(key));
        }
    }
}
