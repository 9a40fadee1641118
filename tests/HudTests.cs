using SFML.Graphics;
using Xunit;

namespace PELVENOR.Tests
{
    public class HudTests
    {
        /// <summary>
        /// One frame of Game.Update, then the HUD drawn in the gui view and read back from the
        /// window; the gui view's corner is the window's top left pixel.
        /// </summary>
        private static Image Show(Game game)
        {
            TestGame.Call(game, "Update", 0f);
            game.window.Clear(Color.Black);
            game.window.SetView(TestGame.Get<View>(game, "gui"));
            TestGame.Get<HUD>(game, "hud").Draw(game.window);
            return game.window.Capture();
        }

        private static int Brightness(Image image, uint left, uint top, uint width, uint height)
        {
            int sum = 0;
            for (uint x = left; x < left + width; x++)
                for (uint y = top; y < top + height; y++)
                    sum += image.GetPixel(x, y).R + image.GetPixel(x, y).G + image.GetPixel(x, y).B;
            return sum;
        }

        [Fact]
        public void HudShowsWhatThePlayerAndSpawnersHoldAfterAChange()
        {
            Game game = TestGame.Game;
            Level level = TestGame.Get<Level>(game, "level");
            level.currentLevel = 1;
            level.Initialize();
            Image before = Show(game);

            level.player.getDamage(0f, 1);
            level.player.stamina = 40;
            level.player.collectedBoots = 1;
            level.SpawnerList[0].enemies[0].alive = false;
            Image after = Show(game);

            // The fifth heart fades, the stamina bar is green at 40 but no longer at 75 of 100.
            Assert.True(before.GetPixel(20 + 4 * 40 + 16, 36).R > 150);
            Assert.True(after.GetPixel(20 + 4 * 40 + 16, 36).R < 100);
            Assert.Equal(Color.Green.G, after.GetPixel(20 + 70, 72).G);
            Assert.Equal(Color.Green.G, before.GetPixel(20 + 150, 72).G);
            Assert.Equal(0, after.GetPixel(20 + 150, 72).G);
            // The boots count and the first spawner's count change their text.
            Assert.NotEqual(Brightness(before, 280, 138, 60, 36), Brightness(after, 280, 138, 60, 36));
            Assert.NotEqual(Brightness(before, 60, 182, 60, 36), Brightness(after, 60, 182, 60, 36));
            Assert.Equal(Brightness(before, 60, 226, 60, 36), Brightness(after, 60, 226, 60, 36));
        }
    }
}
