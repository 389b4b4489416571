/*
 * Checks startup and input: the logo (menu 9) leads to the title menu (type 1), pad presses move
 * and confirm menu choices, and level 1 starts with a movable player. Pausing through Start or by
 * unplugging the pad opens menu 4, and a spike hit writes one rumble line to the console.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Calbedex.Tests
{
    public class StartTests
    {
        [Fact]
        public void ALogoThenTheTitleMenu()
        {
            GameRun.Play(run =>
            {
                // Twenty frames in, the logo menu is up; A must lead to the title with its first
                // choice selected.
                run.Frames(20);
                Assert.True(run.Menu.onMenu);
                Assert.Equal(9, run.Menu.menuType);
                run.Press(StandInGamePad.A);
                run.Frames(2);
                Assert.Equal(1, run.Menu.menuType);
                Assert.Equal(1, run.Menu.choice);
            });
        }

        [Fact]
        public void ThePadMovesTheMenuStartsLevel1MovesThePlayerAndPauses()
        {
            GameRun.Play(run =>
            {
                run.Title();
                run.Press(StandInGamePad.Down);
                Assert.Equal(2, run.Menu.choice);
                run.Frames(16);
                run.Press(StandInGamePad.Up);
                Assert.Equal(1, run.Menu.choice);
                run.Frames(16);
                run.Press(StandInGamePad.A);
                run.Until(() => !run.Menu.onMenu);
                Assert.Equal(1, run.Jeu.Level);
                run.Skip();
                float x = run.Player.x;
                run.Hold(StandInGamePad.Right, 30);
                // Thirty frames of holding must move the player more than 50 pixels each way.
                Assert.True(run.Player.x > x + 50);
                x = run.Player.x;
                run.Hold(StandInGamePad.Left, 30);
                Assert.True(run.Player.x < x - 50);
                run.Press(StandInGamePad.Start);
                Assert.True(run.Menu.onMenu);
                Assert.Equal(4, run.Menu.menuType);
            });
        }

        [Fact]
        public void UnpluggingThePadPausesWithItsPictureAndPluggedBackAContinues()
        {
            GameRun.Play(run =>
            {
                run.StartLevel1();
                // Unplugging the pad must open the pause menu within 10 frames.
                StandInGamePad.PlugInOrOut();
                run.Until(() => run.Menu.onMenu, 10);
                Assert.Equal(4, run.Menu.menuType);
                Assert.False(GamePad.GetState(PlayerIndex.One).IsConnected);
                // Index 240 * 640 + 320 is the pixel at row 240, column 320 of a 640-wide shot,
                // which must be grey 64, 64, 64.
                Assert.Equal(new Color(64, 64, 64), run.Shot()[240 * 640 + 320]); // the disconnected picture
                StandInGamePad.PlugInOrOut();
                // A is pressed only after the game's own disconnected flag has cleared.
                run.Until(() => !run.Field<bool>("gamePadDisconnected"), 10);
                run.Frames(16);
                run.Press(StandInGamePad.A);
                Assert.False(run.Menu.onMenu);
            });
        }

        [Fact]
        public void ASpikeHitPrintsTheRumbleLine()
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // Console output is captured to count rumble lines, and the old writer is restored in
            // finally.
            Console.SetOut(output);
            try
            {
                GameRun.Play(run =>
                {
                    run.StartLevel1();
                    Assert.DoesNotContain("rumble", output.ToString());
                    // The player is dropped at column 30 plus 4 pixels, where falling onto spikes
                    // costs a heart.
                    run.PlacePlayer(30 * 32 + 4, 300);
                    run.Until(() => run.Jeu.coeurs < 3);
                    run.Frames(30);
                    // Two pieces after the split mean exactly one rumble line, still one 30 frames
                    // after the hit.
                    Assert.Equal(2, output.ToString().Split("rumble").Length);
                });
            }
            finally
            {
                Console.SetOut(console);
            }
        }
    }
}
