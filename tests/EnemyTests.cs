/*
 * Checks the ordinary enemies against the player of a level built by TestGame. Melee enemies must
 * hurt the player, be put Down by a dash and die after a set number of jumps on them. The rat
 * mage's spell must hurt from beyond melee range, and the fish berserk's hook, drag, swing and
 * timed spin are checked. Tests steer by pinning positions and tapping keys, then step the spawner
 * for fixed seconds or frame by frame until a state shows. Each loop has a cap, so a state that
 * never comes fails an assertion instead of hanging.
 */
using SFML.System;
using SFML.Window;
using Xunit;

namespace PELVENOR.Tests
{
    public class EnemyTests
    {
        /// <summary>
        /// The second argument is how many jumps kill the enemy: two for a Ghoul, one for the
        /// others.
        /// </summary>
        [Theory]
        [InlineData(EnemyType.RatEnemy, 1)]
        [InlineData(EnemyType.Ghoul, 2)]
        [InlineData(EnemyType.Mage, 1)]
        public void MeleeEnemyHurtsIsDashedDownAndJumpedToDeath(EnemyType type, int jumps)
        {
            Level level = TestGame.NewLevel(1, 360, 470);
            Spawner spawner = TestGame.Spawn(level, type, 360, 470);
            Player player = level.player;
            Enemy enemy = Assert.Single(spawner.enemies);

            TestGame.Run(player, spawner, 0.8f);   // one swing lands; the player is still invulnerable after it
            Assert.Equal(5 - enemy.attackdamage, player.life);
            TestGame.Tap(Keyboard.Key.LShift);
            TestGame.Run(player, spawner, TestGame.Frame);
            // One frame after the LShift tap, the dash has cost exactly 30 stamina from
            // Player.MaxStamina.
            Assert.Equal(Player.MaxStamina - 30, player.stamina);
            TestGame.Run(player, spawner, 0.3f);
            Assert.Equal(State.Down, enemy.currentState);

            // Before each jump the enemy must still be in the spawner, so a Ghoul has to survive
            // its first jump. The player is moved onto the enemy, taps Space and waits 0.7 s.
            for (int i = 0; i < jumps; i++)
            {
                Assert.Contains(enemy, spawner.enemies);
                player.sprite.Position = enemy.sprite.Position;
                TestGame.Tap(Keyboard.Key.Space);
                TestGame.Run(player, spawner, 0.7f);
            }
            Assert.Empty(spawner.enemies);
            Assert.False(spawner.enemyAlive);
        }

        [Fact]
        public void RatMageEnergyBallHitsThePlayerOutOfMeleeReach()
        {
            Level level = TestGame.NewLevel(1, 700, 470);
            Spawner spawner = TestGame.Spawn(level, EnemyType.Mage, 330, 470);
            Enemy mage = spawner.enemies[0];

            // Waits up to 300 frames for Spell. At that point the player is still unhurt and more
            // than 100 units to the mage's right; two seconds later exactly one life is gone.
            for (int i = 0; i < 300 && mage.currentState != State.Spell; i++)
                TestGame.Run(level.player, spawner, TestGame.Frame);
            Assert.Equal(State.Spell, mage.currentState);
            Assert.Equal(5, level.player.life);
            Assert.True(level.player.sprite.Position.X - mage.sprite.Position.X > 100);

            TestGame.Run(level.player, spawner, 2f);
            Assert.Equal(4, level.player.life);
        }

        [Fact]
        public void FishBerserkHookConnectsOnItsFourthFrameThenDragsAndItsSwingLands()
        {
            Level level = TestGame.NewLevel(1, 700, 470);
            Spawner spawner = TestGame.Spawn(level, EnemyType.FishBerserk, 360, 470);
            Player player = level.player;
            Enemy fish = spawner.enemies[0];
            TestGame.Run(player, spawner, 0.5f);   // its animation clock runs on in Normal

            // Placing the player 50 units to the fish's right starts the hook. The loop sums the
            // time spent in Hook until DragTooPlayer begins.
            player.sprite.Position = fish.sprite.Position + new Vector2f(50, 0);
            float hooking = 0;
            for (int i = 0; i < 120 && fish.currentState != State.DragTooPlayer; i++)
            {
                TestGame.Run(player, spawner, TestGame.Frame);
                hooking += fish.currentState == State.Hook ? TestGame.Frame : 0;
            }
            Assert.InRange(hooking, 0.75f, 0.85f);   // frames 0 to 3 at 5 frames a second

            // Steps until the first life is lost; by then the fish must be swinging in Attack and
            // the loss must equal its attackdamage.
            for (int i = 0; i < 180 && player.life == 5; i++)
                TestGame.Run(player, spawner, TestGame.Frame);
            Assert.Equal(State.Attack, fish.currentState);
            Assert.Equal(5 - fish.attackdamage, player.life);
        }

        [Fact]
        public void FishBerserkHooksAndSpinsAfterThreeSecondsInNormal()
        {
            Level level = TestGame.NewLevel(1, 410, 470);
            Spawner spawner = TestGame.Spawn(level, EnemyType.FishBerserk, 360, 470);
            Player player = level.player;
            TestGame.Run(player, spawner, TestGame.Frame);
            // One frame after spawning, the fish must already be in Hook or DragTooPlayer.
            Assert.Contains(spawner.enemies[0].currentState, new[] { State.Hook, State.DragTooPlayer });

            player.sprite.Position = new Vector2f(700, 470);   // out of the hook band, still chased
            // Sums the time spent in Normal before Attack2 begins, which must be about 3 s.
            float normal = 0;
            for (int i = 0; i < 600 && spawner.enemies[0].currentState != State.Attack2; i++)
            {
                TestGame.Run(player, spawner, TestGame.Frame);
                normal += spawner.enemies[0].currentState == State.Normal ? TestGame.Frame : 0;
            }
            Assert.Equal(State.Attack2, spawner.enemies[0].currentState);
            Assert.InRange(normal, 2.9f, 3.1f);

            Enemy fish = spawner.enemies[0];
            player.sprite.Position = fish.sprite.Position;
            TestGame.Run(player, spawner, TestGame.Frame);
            // One frame into Attack2 the sprite shows the FishBerserkAttack texture from
            // AssetManager.
            Assert.Same(AssetManager.Instance.Textures[TextureEnum.FishBerserkAttack], fish.sprite.Texture);
            // Keeps the player on the fish until the first life is lost. That single hit must take
            // life from 5 to 3.
            for (int i = 0; i < 240 && fish.currentState == State.Attack2 && player.life == 5; i++)
            {
                player.sprite.Position = fish.sprite.Position;
                TestGame.Run(player, spawner, TestGame.Frame);
            }
            Assert.Equal(3, player.life);

            float spinning = 0;
            for (int i = 0; i < 240 && fish.currentState == State.Attack2; i++)
            {
                TestGame.Run(player, spawner, TestGame.Frame);
                spinning += TestGame.Frame;
            }
            Assert.InRange(spinning, 1.9f, 2.1f);   // the whole spin is 2.8 s, a hit lands at 0.8 s
        }
    }
}
