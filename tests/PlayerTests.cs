/*
 * Drives the player of a fresh level 1 with keys and timed frames: movement held inside the level
 * border, dashing against stamina, the guard after a hit, death, and the potion keys. Input goes
 * through the InputManager singleton that every test shares. TestGame.Run updates the player and
 * then InputManager each frame. Tap presses and releases a key before the frame runs, yet the
 * player still sees the press once.
 */
using SFML.System;
using SFML.Window;
using Xunit;

namespace PELVENOR.Tests
{
    public class PlayerTests
    {
        [Fact]
        public void KeysMoveThePlayerInsideTheLevelBorder()
        {
            Player player = TestGame.NewLevel(1).player;
            // D stays held until released below.
            InputManager.Instance.OnKeyPressed(null, new KeyEventArgs(Keyboard.Key.D));
            TestGame.Run(player, null, 0.5f);
            // Half a second, 30 or 31 frames of 1/60 s, takes X from 400 to about 450, so about
            // 100 units per second; the range covers the frame rounding.
            Assert.InRange(player.Position.X, 445f, 455f);

            // Held long enough to cross the level, it stops at the border.
            InputManager.Instance.OnKeyReleased(null, new KeyEventArgs(Keyboard.Key.D));
            InputManager.Instance.OnKeyPressed(null, new KeyEventArgs(Keyboard.Key.W));
            TestGame.Run(player, null, 6f);
            InputManager.Instance.OnKeyReleased(null, new KeyEventArgs(Keyboard.Key.W));
            // The test needs Y to equal the border top exactly.
            Assert.Equal(player.level.levelBorder.Top, player.Position.Y);
        }

        [Fact]
        public void DashCostsStaminaIsRefusedWithoutItAndStaminaRefills()
        {
            Player player = TestGame.NewLevel(1).player;
            // Twenty stamina is too little for a dash, so the state stays Normal.
            player.stamina = 20;
            TestGame.Tap(Keyboard.Key.LShift);
            TestGame.Run(player, null, TestGame.Frame);
            Assert.Equal(State.Normal, player.currentState);

            TestGame.Run(player, null, 1f);
            // One second refills stamina from 20 to about 40, so about 20 per second.
            Assert.InRange(player.stamina, 38, 41);
            TestGame.Tap(Keyboard.Key.LShift);
            TestGame.Run(player, null, TestGame.Frame);
            Assert.Equal(State.Dash, player.currentState);
            // From about 40 to below 12, so a dash costs more than 26.
            Assert.True(player.stamina < 12);
        }

        [Fact]
        public void AHitTakesLifeOnceUntilTheShortGuardEndsAndNoLifeIsDeath()
        {
            Player player = TestGame.NewLevel(1).player;
            // A dash is not hurt, as enemies do not swing at it.
            TestGame.Tap(Keyboard.Key.LShift);
            TestGame.Run(player, null, TestGame.Frame);
            // The hit during the dash leaves life at 5.
            player.getDamage(TestGame.Frame, 1);
            Assert.Equal(5, player.life);

            // After 0.3 s the hit counts: life goes from 5 to 4, and the second hit in the same
            // moment is ignored while the player is in Damage.
            TestGame.Run(player, null, 0.3f);
            player.getDamage(TestGame.Frame, 1);
            player.getDamage(TestGame.Frame, 1);
            Assert.Equal(4, player.life);
            Assert.Equal(State.Damage, player.currentState);

            TestGame.Run(player, null, 1.1f);
            // After 1.1 s the guard is over, and 4 damage takes the last 4 life to 0 and the state
            // to Death.
            player.getDamage(TestGame.Frame, 4);
            Assert.Equal(0, player.life);
            Assert.Equal(State.Death, player.currentState);
            TestGame.Run(player, null, 2f);
            // After two seconds in Death, alive is false.
            Assert.False(player.alive);
        }

        [Fact]
        public void PotionsAreDrunkWithTheirKeys()
        {
            Player player = TestGame.NewLevel(1).player;
            player.life = 1;
            player.stamina = 0;
            // One health potion and no stamina potion; both keys are tapped before the same frame.
            player.collectedHealthPotions = 1;
            TestGame.Tap(Keyboard.Key.Num1);
            TestGame.Tap(Keyboard.Key.Num2);
            TestGame.Run(player, null, TestGame.Frame);

            // The health potion refills life to maxlife and is used up.
            Assert.Equal(player.maxlife, player.life);
            Assert.Equal(0, player.collectedHealthPotions);
            // Without a stamina potion the key does nothing.
            Assert.True(player.stamina < 5);
        }
    }
}
