/*
 * Checks the real Game's start screen, reaching its non-public members by reflection through
 * TestGame.Call and TestGame.Get. A freshly initialized Game must show level 0 with the title
 * music playing. Click reuses the shared TestGame.Game and resets it to the start screen. It runs
 * one zero-time Update, sends a left click through InputManager and runs a second Update to handle
 * it.
 */
using SFML.Audio;
using SFML.Window;
using Xunit;

namespace PELVENOR.Tests
{
    public class StartScreenTests
    {
        [Fact]
        public void GameStartsOnTheStartScreenWithTitleMusic()
        {
            // A Game of its own, apart from the shared one, so its window is closed at the end.
            Game game = new Game();
            TestGame.Call(game, "Initialize");

            Assert.Equal(0, TestGame.Get<Level>(game, "level").currentLevel);
            Assert.Equal(SoundStatus.Playing, TestGame.Get<Music>(game, "StartMusic").Status);
            game.window.Close();
        }

        /// <summary>
        /// Shows the start screen again and clicks the window pixel, as the real click does.
        /// </summary>
        private static (Level, StartScreen) Click(int x, int y)
        {
            Level level = TestGame.Get<Level>(TestGame.Game, "level");
            level.currentLevel = 0;
            level.startScreenActive = true;
            // This first Update applies the reset before the click arrives; the second Update
            // handles the click.
            TestGame.Call(TestGame.Game, "Update", 0f);
            InputManager.Instance.OnMouseButtonPressed(null, new MouseButtonEventArgs(Mouse.Button.Left, x, y));
            TestGame.Call(TestGame.Game, "Update", 0f);
            return (level, TestGame.Get<StartScreen>(TestGame.Game, "startScreen"));
        }

        [Fact]
        public void ClickOnPlayStartsLevelOne()
        {
            // The Play button stands on the picture's centre, which the view puts in the middle.
            (Level level, StartScreen startScreen) = Click(960, 540);

            Assert.Equal(1, level.currentLevel);
            // Handling the click starts level 1 and clears playpressed again.
            Assert.False(startScreen.playpressed);
            // Starting level 1 gives the player full life.
            Assert.Equal(level.player.maxlife, level.player.life);
        }

        [Fact]
        public void ClickBesideTheButtonsSetsNothing()
        {
            (Level level, StartScreen startScreen) = Click(100, 100);

            Assert.Equal(0, level.currentLevel);
            // A click beside the buttons sets none of the three flags.
            Assert.False(startScreen.playpressed || startScreen.creditpressed || startScreen.exitpressed);
        }
    }
}
