/*
 * Checks the drawn picture by reading back 640-by-480 frames through GameRun.Shot and counting or
 * matching pixels in known places: the game-over text, the dialogue layers, the player, the hearts
 * and tiles, and the pause menu.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace Calbedex.Tests
{
    public class DrawingTests
    {
        /// <summary>
        /// Counts the pixels exactly equal to colour within area, indexed row by row at 640 pixels
        /// a row, so area must lie inside the screen.
        /// </summary>
        static int Count(Color[] screen, Rectangle area, Color colour)
        {
            int count = 0;
            for (int y = area.Top; y < area.Bottom; y++)
                for (int x = area.Left; x < area.Right; x++)
                    if (screen[y * 640 + x] == colour) count++;
            return count;
        }

        [Fact]
        public void WhereThereIsNoRespawnTheEasyGameOverScreenSaysWhatAStartsTheTitle()
        {
            GameRun.Play(run =>
            {
                run.StartLevel1(); // on easy in trial
                // With no respawn and one heart, touching the spikes is expected to open the
                // game-over menu within 300 frames.
                run.Jeu.norespawn = true;
                run.Jeu.coeurs = 1;
                run.PlacePlayer(30 * 32 + 4, 300); // onto the spikes
                run.Until(() => run.Menu.onMenu && run.Menu.menuType == Constantes.gameOverMenu, 300);
                Assert.True(Count(run.Shot(), new Rectangle(95, 403, 20, 20), Color.White) > 20, "\"Boss Fight: ...the title screen!\", which starts left of the easy line");
                run.Frames(16);
                run.Press(StandInGamePad.A);
                Assert.Equal(Constantes.startMenu, run.Menu.menuType);
            });
        }

        [Fact]
        public void TextTilesThePlayerAndHeartsShowOverWhatIsDrawnBeforeThem()
        {
            GameRun.Play(run =>
            {
                run.Title();
                run.Press(StandInGamePad.A);
                run.Until(() => run.Jeu.drawDialog);
                Color[] shot = run.Shot();
                Assert.Equal(new Color(224, 192, 144), shot[105 * 640 + 130]); // the speaker's head over the box
                Assert.True(Count(shot, new Rectangle(165, 70, 400, 30), Color.White) > 300, "the dialogue's text over its box");

                run.Skip();
                shot = run.Shot();
                // The world position minus the map's scroll gives the player's screen position; 20
                // and 25 pixels in from there land on its sprite.
                int x = (int)run.Player.x - Map.startX + 20, y = (int)run.Player.y - Map.startY + 25;
                Assert.Equal(new Color(208, 32, 32), shot[y * 640 + x]);   // the player over the background
                Assert.Equal(new Color(255, 64, 96), shot[52 * 640 + 52]); // the first heart
                Assert.Equal(new Color(139, 90, 43), shot[450 * 640 + 320]); // the ground's tiles

                // Start pauses the game; a fresh shot must show both menu text colours inside the
                // panel.
                run.Press(StandInGamePad.Start);
                shot = run.Shot();
                Rectangle panel = new Rectangle(123, 105, 394, 270);
                Assert.True(Count(shot, panel, Color.LightYellow) > 200, "\"PAUSE MENU\" over its panel");
                Assert.True(Count(shot, panel, Color.Gold) > 200, "\"Continue\" over the panel");
            });
        }
    }
}
