/*
 * Checks how a Level is built and how it moves on: which spawners, enemies and layout objects each
 * level gets, how a spawner fills and refills its enemy list, item pickup, the ladder to the next
 * level, and the way back to the start screen. Each test gets its level from TestGame.NewLevel,
 * which always initializes level 1 first and then the requested number. The tests then drive the
 * level with single-frame Update calls, running the player before the level as the game loop does.
 * KillAll flags enemies dead and leaves it to one Level.Update to react.
 */
using SFML.System;
using Xunit;

namespace PELVENOR.Tests
{
    public class LevelTests
    {
        /// <summary>
        /// Kills every enemy of the level, each as its death would, and runs one frame.
        /// </summary>
        private static void KillAll(Level level)
        {
            // Enemies are only flagged here; the level notices in the Update on the next line, so
            // callers may check level state as soon as KillAll returns.
            foreach (Spawner spawner in level.SpawnerList)
                spawner.enemies.ForEach(enemy => enemy.alive = false);
            level.Update(TestGame.Frame);
        }

        [Fact]
        public void EachLevelIsBuiltWithItsSpawnersEnemiesAndLayout()
        {
            Level level = TestGame.NewLevel(2);

            // Assert.Equal compares the two sequences element by element, so level 2 must have
            // exactly these two spawners in this order.
            Assert.Equal(new[] { EnemyType.Mage, EnemyType.FishBerserk }, level.SpawnerList.Select(spawner => spawner.Type));
            Assert.Contains(level.GameObjectsList, gameObject => gameObject is RatMage);
            Assert.Contains(level.GameObjectsList, gameObject => gameObject is FishBerserk);
            Assert.Contains(level.player, level.GameObjectsList);
            Assert.Contains(level.levelEditor.levelObjectsList, levelObject => levelObject is Pillar);
            Assert.Contains(level.levelEditor.levelObjectsList, levelObject => levelObject is Spikes);
            Assert.IsType<GlutomonONE>(Assert.Single(TestGame.NewLevel(3).SpawnerList).enemies[0]);
        }

        [Fact]
        public void SpawnerStartsWithItsStartCountAndRespawnsItsRespawnCount()
        {
            Level level = TestGame.NewLevel(1);
            // A RatEnemy spawner with start count 3 and respawn count 1, matching the 3 after
            // Initialize and the 4 after one due spawn.
            Spawner spawner = new Spawner(level.levelEditor, level.GameObjectsList, level.ItemList, level.player, EnemyType.RatEnemy, 3, 1);
            spawner.Initialize();
            Assert.Equal(3, spawner.enemies.Count);

            // Putting the interval past spawnTime makes the next Update a due spawn, so one frame
            // adds the respawn count: 3 + 1 = 4.
            spawner.intervallBetWeenSpawn = spawner.spawnTime + 1;
            spawner.Update(TestGame.Frame);
            Assert.Equal(4, spawner.enemies.Count);
        }

        [Fact]
        public void TouchedItemIsCollectedAndDisappears()
        {
            Level level = TestGame.NewLevel(1);
            Item boots = level.ItemList.Find(item => item.type == ItemType.Boots);
            // The player is put on the boots and updated before the level, so the level's Update
            // sees the player already on the item.
            level.player.sprite.Position = boots.Position;
            level.player.Update(TestGame.Frame);
            level.Update(TestGame.Frame);

            Assert.Equal(1, level.player.collectedBoots);
            Assert.DoesNotContain(boots, level.ItemList);
        }

        [Fact]
        public void LadderAfterTheLastEnemyLeadsToTheNextLevel()
        {
            Level level = TestGame.NewLevel(1);
            // Life is set to 3 so the last assert can show that the player keeps this life through
            // the level change.
            level.player.life = 3;
            level.Update(TestGame.Frame);
            // While enemies are alive, the ladder stays hidden.
            Assert.False(level.ladderVisible);

            KillAll(level);
            Assert.True(level.ladderVisible);
            // Clearing the enemies shows the ladder but does not change the level; the player must
            // reach the ladder.
            Assert.Equal(1, level.currentLevel);

            // The ladder stands in the middle of the border's top edge.
            level.player.sprite.Position = new Vector2f(400 + 16, 48 + 48);
            level.player.Update(TestGame.Frame);
            level.Update(TestGame.Frame);
            // One player frame and one level frame on the ladder raise currentLevel from 1 to 2.
            Assert.Equal(2, level.currentLevel);
            Assert.Equal(3, level.player.life);
        }

        [Fact]
        public void ClearingLevelThreeOrDyingReturnsToTheStartScreen()
        {
            Level level = TestGame.NewLevel(3);
            // Each Glutomon stage's death brings the next; the third leaves the spawner empty.
            for (int stage = 0; stage < 3; stage++)
                KillAll(level);
            // After level 3, currentLevel is 0 and startScreenActive is set.
            Assert.Equal(0, level.currentLevel);
            Assert.True(level.startScreenActive);

            level = TestGame.NewLevel(1);
            // Damage equal to the current life takes it to 0 in one hit.
            level.player.getDamage(TestGame.Frame, level.player.life);
            // Two seconds of player frames let the death run out before the level's Update checks
            // for it.
            TestGame.Run(level.player, null, 2f);
            level.Update(TestGame.Frame);
            Assert.Equal(0, level.currentLevel);
        }
    }
}
