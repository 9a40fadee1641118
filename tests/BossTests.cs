/*
 * Drives the three-stage Glutomon boss through the TestGame helpers. Each test builds a level,
 * advances a spawner to the wanted stage with Glutomon, then steps it with TestGame.Run while
 * pinning sprite positions. The tests check that each stage's death brings the next in its place,
 * that the second stage heals, and the third stage's swing, suction and dash rules.
 */
using SFML.System;
using SFML.Window;
using Xunit;

namespace PELVENOR.Tests
{
    public class BossTests
    {
        /// <summary>
        /// A Glutomon spawner advanced to the given stage by letting each earlier stage die.
        /// </summary>
        private static Spawner Glutomon(Level level, int stage)
        {
            Spawner spawner = TestGame.Spawn(level, EnemyType.Glutomon, 300, 300);
            // Stage 1 runs no loop, while stage 3 kills twice. Each kill is followed by one frame,
            // which is when the first test expects the next stage to have replaced the dead one.
            for (int i = 1; i < stage; i++)
            {
                spawner.enemies[0].alive = false;
                TestGame.Run(level.player, spawner, TestGame.Frame);
            }
            return spawner;
        }

        [Fact]
        public void EachStageDeathBringsTheNextUntilTheBossDies()
        {
            Level level = TestGame.NewLevel(3, 650, 480);
            Spawner spawner = Glutomon(level, 1);
            Assert.IsType<GlutomonONE>(spawner.enemies[0]);
            // Each pass kills the current stage and, one frame later, expects exactly one enemy of
            // the next type at the old one's position. The new enemy must have taken the old one's
            // place in GameObjectsList, and the spawner must still count an enemy alive.
            foreach (Type next in new[] { typeof(GlutomonTWO), typeof(GlutomonTHREE) })
            {
                Enemy old = spawner.enemies[0];
                old.alive = false;
                TestGame.Run(level.player, spawner, TestGame.Frame);
                Enemy stage = Assert.Single(spawner.enemies);
                Assert.IsType(next, stage);
                Assert.Equal(old.sprite.Position, stage.sprite.Position);
                Assert.DoesNotContain(old, level.GameObjectsList);
                Assert.Contains(stage, level.GameObjectsList);
                Assert.True(spawner.enemyAlive);
            }
            // After the third stage dies no stage follows, and enemyAlive turns false.
            spawner.enemies[0].alive = false;
            TestGame.Run(level.player, spawner, TestGame.Frame);
            Assert.Empty(spawner.enemies);
            Assert.False(spawner.enemyAlive);
        }

        [Fact]
        public void GlutomonTwoHealsOneLifeNotAboveItsStart()
        {
            Level level = TestGame.NewLevel(3, 700, 500);
            Spawner spawner = Glutomon(level, 2);
            Enemy two = spawner.enemies[0];
            // Starting at 2 lets a heal show. The boss is pinned each frame for 16 s; life must
            // stay 2 for the first 6 s, a Heal state must occur, and life must end at exactly 3.
            two.life = 2;
            bool healed = false;
            for (float time = 0; time < 16f; time += TestGame.Frame)
            {
                two.sprite.Position = new Vector2f(300, 250);
                TestGame.Run(level.player, spawner, TestGame.Frame);
                healed |= two.currentState == State.Heal;
                if (time < 6f)
                    Assert.Equal(2, two.life);
            }
            Assert.True(healed);
            Assert.Equal(3, two.life);
        }

        [Fact]
        public void GlutomonThreeSwingStartsAtItsFirstFrameLandsAndEnds()
        {
            Level level = TestGame.NewLevel(3, 650, 480);
            Spawner spawner = Glutomon(level, 3);
            Enemy boss = spawner.enemies[0];
            // Waits up to 180 frames, with the player held out of reach, for the boss to be in
            // Normal on animation frame 4. Only then is the player set 20 units to its right, so a
            // swing can land within the next 0.7 s.
            for (int i = 0; i < 180 && (boss.currentState != State.Normal || boss.animationFrame != 4); i++)
            {
                level.player.sprite.Position = boss.sprite.Position + new Vector2f(200, 0);   // out of its reach
                TestGame.Run(level.player, spawner, TestGame.Frame);
            }
            level.player.sprite.Position = boss.sprite.Position + new Vector2f(20, 0);
            TestGame.Run(level.player, spawner, 0.7f);
            // The player starts at 5 lives, so one landed swing leaves 5 minus attackdamage.
            Assert.Equal(5 - boss.attackdamage, level.player.life);

            level.player.sprite.Position = boss.sprite.Position + new Vector2f(200, 0);
            TestGame.Run(level.player, spawner, 0.3f);
            Assert.Equal(State.Normal, boss.currentState);   // the swing ends after its sixth frame
        }

        [Fact]
        public void GlutomonThreeSuctionRunsItsThreeStagesAndHurtsOnTheSideItFaces()
        {
            Level level = TestGame.NewLevel(3);
            Spawner spawner = Glutomon(level, 3);
            Enemy boss = spawner.enemies[0];
            bool sucked = false;
            // Stops once the boss has entered Attack2 and come back to Normal, or after 600
            // frames. Both sprites are pinned 200 apart with the player on the boss's right, and
            // the player must still lose exactly one life.
            for (int i = 0; i < 600 && !(sucked && boss.currentState == State.Normal); i++)
            {
                boss.sprite.Position = new Vector2f(300, 300);
                level.player.sprite.Position = new Vector2f(500, 300);   // out of its reach, on its right
                TestGame.Run(level.player, spawner, TestGame.Frame);
                sucked |= boss.currentState == State.Attack2;
            }
            Assert.True(sucked);
            Assert.Equal(State.Normal, boss.currentState);
            Assert.Equal(4, level.player.life);
        }

        [Fact]
        public void GlutomonThreeFallsOnlyAtTheThirdDash()
        {
            Level level = TestGame.NewLevel(3, 650, 480);
            Spawner spawner = Glutomon(level, 3);
            Enemy boss = spawner.enemies[0];
            foreach (State expected in new[] { State.Damage, State.Damage, State.Down })
            {
                // Before each dash both the boss and the player must be back in Normal. Then the
                // player is placed 20 units to the boss's left and dashes with LShift for one
                // frame.
                for (int i = 0; i < 180 && (boss.currentState != State.Normal || level.player.currentState != State.Normal); i++)
                {
                    level.player.sprite.Position = boss.sprite.Position + new Vector2f(200, 0);   // out of its reach
                    TestGame.Run(level.player, spawner, TestGame.Frame);
                }
                Assert.Equal(State.Normal, boss.currentState);
                level.player.sprite.Position = boss.sprite.Position - new Vector2f(20, 0);
                TestGame.Tap(Keyboard.Key.LShift);
                TestGame.Run(level.player, spawner, TestGame.Frame);
                Assert.Equal(expected, boss.currentState);
            }
        }
    }
}
