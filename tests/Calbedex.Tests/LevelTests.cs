/*
 * Plays the game through GameRun to check its levels: map headers and tiles after loadMap, the
 * opening dialogues with and without trial mode, two hand-started scenes, the warps between levels
 * 1 and 2, the companion switch, the level-2 boss, the fireball items, and the door to level 3
 * through to the end screens. Tests write Gestion, Map or player fields between frames to reach a
 * situation quickly, then let the game run.
 */
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace Calbedex.Tests
{
    public class LevelTests
    {
        /// <summary>
        /// Flattens the two-dimensional layer and reports whether any cell holds tile.
        /// </summary>
        static bool Has(int[,] layer, int tile) { return layer.Cast<int>().Contains(tile); }

        [Fact]
        public void EachMapLoadsItsHeaderAndEveryEntityTile()
        {
            GameRun.Play(run =>
            {
                run.Title();
                Map map = run.Field<Map>("map");
                // level: start x, y, warp right, warp left, scene, door; the tiles of layer 1, then of layer 3
                var levels = new[]
                {
                    (1, new[] { 64, 352, 2, 0, 1, 0 }, new[] { 152, 186, 61, 58, 59, 60, 51, 82, 83, 142, 137, 136, 149, 76, 145, 150, 160, 163, 172, 179 }, new[] { 37 }),
                    (2, new[] { 64, 352, 0, 1, 23, 3 }, new[] { 152, 193, 61, 59 }, new[] { 159 }),
                    (3, new[] { 64, 352, 0, 0, 36, 0 }, new[] { 152, 138 }, new int[0]),
                };
                // Each level is loaded straight into the running game by setting Level and calling
                // loadMap. Its start point, warp fields and scene number are then read back in the
                // header's order, and each listed tile only needs to appear somewhere in its
                // layer.
                foreach (var (level, header, tiles, front) in levels)
                {
                    run.Jeu.Level = level;
                    map.loadMap(run.Jeu, run.Player, run.Game.Content);
                    Assert.Equal(header, new[] { (int)run.Player.beginx, (int)run.Player.beginy, Map.warp_droite, Map.warp_gauche, run.Jeu.scriptnumber, Map.warp_door });
                    Assert.All(tiles, tile => Assert.True(Has(Map.tile, tile), "level " + level + " lacks tile " + tile));
                    Assert.All(front, tile => Assert.True(Has(Map.tile3, tile), "level " + level + " lacks tile " + tile + " in front"));
                }
            });
        }

        /// <summary>
        /// In trial mode the opening scene is expected to show dialogues 67, 68 and 69 before 1 and
        /// 2.
        /// </summary>
        [Theory]
        [InlineData(true, new[] { 67, 68, 69, 1, 2 })]
        [InlineData(false, new[] { 1, 2 })]
        public void TheOpeningSceneShowsItsDialoguesOneAPressEach(bool trial, int[] dialogues)
        {
            // Guide.IsTrialMode is static and outlives the game, so finally sets it back to true
            // for the tests that follow, even when an assertion fails.
            Guide.IsTrialMode = trial;
            try
            {
                GameRun.Play(run =>
                {
                    run.Title();
                    run.Press(StandInGamePad.A);
                    foreach (int dialogue in dialogues)
                    {
                        run.Until(() => run.Jeu.onDialog);
                        Assert.Equal(dialogue, run.Jeu.dialogNumber);
                        Assert.True(run.Jeu.drawDialog);
                        // Ten frames without a press must leave the same dialogue showing.
                        run.Frames(10);
                        Assert.Equal(dialogue, run.Jeu.dialogNumber);
                        run.Press(StandInGamePad.A);
                    }
                    run.Until(() => !run.Jeu.onScript);
                    Assert.False(run.Jeu.drawDialog);
                });
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }

        [Fact]
        public void Scene12PlacesItsCharacterOnItsFirstFrameAndScene29ShowsDialogue37WithNoHead()
        {
            GameRun.Play(run =>
            {
                run.StartLevel1();
                Gestion jeu = run.Jeu;
                // Counted before scene 12 is forced on, so one frame later the check holds if
                // either the tile at [12, 14] is 186 or exactly one character was added.
                int characters = jeu.nombrePNJ;
                jeu.scriptnumber = 12;
                jeu.onScript = true;
                run.Frames(1);
                Assert.True(Map.tile[12, 14] == 186 || jeu.nombrePNJ == characters + 1, "the character's tile, or the character it gave");
            });
            GameRun.Play(run =>
            {
                run.StartLevel1();
                Gestion jeu = run.Jeu;
                jeu.scriptnumber = jeu.scriptnumberMax = 29;
                jeu.onScript = true;
                // Presses A through each dialogue of scene 29 until dialogue 37 is showing, giving
                // up after 200 turns.
                for (int i = 0; !(jeu.onDialog && jeu.dialogNumber == 37); i++)
                {
                    if (jeu.onDialog) run.Press(StandInGamePad.A); else run.Frames(1);
                    if (i == 200) throw new System.TimeoutException("no dialogue 37");
                }
                Assert.Equal(0, jeu.dialogHead); // as scene 23 shows it
            });
        }

        [Fact]
        public void RightOfLevel1IsLevel2AndLeftOfLevel2IsLevel1()
        {
            GameRun.Play(run =>
            {
                run.StartLevel1();
                run.ToLevel2();
                run.Skip();
                Assert.Equal(15, run.Jeu.respawnPoint.X); // arrived at x 5
                // Left is held until the level changes and then released, so that later waits do
                // not keep the player walking.
                StandInGamePad.Held[StandInGamePad.Left] = true;
                run.Until(() => run.Jeu.Level == 1);
                StandInGamePad.Held[StandInGamePad.Left] = false;
                Assert.Equal(100 * 32 - run.Player.w - 5 - 20, run.Jeu.respawnPoint.X); // arrived at the right end
            });
        }

        [Fact]
        public void InLevel2TheCompanionJoinsThenYSwitchesCharacters()
        {
            GameRun.Play(run =>
            {
                run.StartLevel1();
                run.ToLevel2();
                GameObject[] PNJ = run.Field<GameObject[]>("PNJ");
                // Waits for the scene to create its single character, then checks that it is type
                // 4 at x 256, eight tiles in.
                run.Until(() => run.Jeu.onScript && run.Jeu.nombrePNJ == 1);
                Assert.Equal(4, PNJ[0].type);
                Assert.Equal(8 * 32, PNJ[0].x);
                run.Skip();
                // Once the scene ends, the character is gone and switching is on: each press of Y
                // toggles persoControlle from 1 to 3 and back.
                Assert.Equal(0, run.Jeu.nombrePNJ);
                Assert.Equal(1, run.Jeu.switchPersos);
                run.Press(StandInGamePad.Y);
                Assert.Equal(3, run.Jeu.persoControlle);
                run.Press(StandInGamePad.Y);
                Assert.Equal(1, run.Jeu.persoControlle);
            });
        }

        [Fact]
        public void TheBossOfLevel2FallsAfterFiveStomps()
        {
            GameRun.Play(run =>
            {
                run.StartLevel1();
                run.ToLevel2();
                run.Skip();
                Gestion jeu = run.Jeu;
                GameObject[] boss = run.Field<GameObject[]>("boss");
                Assert.Equal(1, jeu.boss_exists);
                Assert.Equal(2, jeu.boss_type);
                // Each stomp waits up to 100 frames for invincibility to end, drops the player
                // onto boss[1] with no vertical speed, and must cut boss_life within 2 frames.
                for (int stomps = 0; stomps < 5; stomps++)
                {
                    run.Until(() => jeu.boss_invincible == 0, 100);
                    int life = jeu.boss_life;
                    // feet 8 pixels into the boss's top: whichever way it moves this frame, it is stomped
                    run.Player.x = boss[1].x + 5;
                    run.Player.y = boss[1].y + 8 - run.Player.h;
                    run.Player.dirY = 0;
                    run.Until(() => jeu.boss_life < life, 2);
                }
                Assert.Equal(0, jeu.boss_life);
                // its explosion counts down in Game1.Draw, which a busy machine skips to catch up on updates
                run.Until(() => jeu.boss_exists == 0, 1000);
                Assert.True(run.Player.alive);
            });
        }

        [Theory]
        [InlineData(3)] // three bodies
        [InlineData(4)] // one, with three shots that count as parts
        public void AStompedBossStaysInvincibleSixtyFramesWhateverItsParts(int type)
        {
            GameRun.Play(run =>
            {
                run.StartLevel1();
                Gestion jeu = run.Jeu;
                GameObject[] boss = run.Field<GameObject[]>("boss");
                // The test relies on this tile in level 1's map to bring a boss of the given type.
                Map.tile[9, 12] = 191 + type; // a boss's tile
                run.Until(() => jeu.boss_type == type && jeu.boss_parts > 1 && jeu.boss_etape != 1, 120); // type 4 is stomped in its second stage
                run.Player.x = boss[1].x + 5;
                run.Player.y = boss[1].y + 8 - run.Player.h;
                run.Player.dirY = 0;
                run.Until(() => jeu.boss_invincible > 0, 2);
                // Counts frames until invincibility runs out, stopping at 100, and accepts 59 or
                // 60 whichever boss type is in play.
                int frames = 0;
                for (; jeu.boss_invincible > 0 && frames < 100; frames++) run.Frames(1);
                Assert.InRange(frames, 59, 60);
            });
        }

        [Fact]
        public void InLevel2TheItems52To55GiveFireballsThatBreakTheBlockBeforeTheDoor()
        {
            GameRun.Play(run =>
            {
                run.StartLevel1();
                run.PlacePlayer(20 * 32, 366);
                StandInGamePad.Held[StandInGamePad.Right] = true;
                // Walks right from tile column 20 until evolution reaches 1, which the comment
                // calls item 51, then plays out its scene.
                run.Until(() => run.Jeu.evolution == 1); // item 51
                StandInGamePad.Held[StandInGamePad.Right] = false;
                run.Skip();
                run.ToLevel2();
                run.Skip();
                run.PlacePlayer(27 * 32, 366);
                // From x 27 * 32, each walk right is expected to reach, within 100 frames, a scene
                // opening with the next of these dialogues.
                foreach (int dialogue in new[] { 24, 33, 54 }) // the scenes of items 52, 53 and 55
                {
                    StandInGamePad.Held[StandInGamePad.Right] = true;
                    run.Until(() => run.Jeu.onDialog, 100);
                    StandInGamePad.Held[StandInGamePad.Right] = false;
                    Assert.Equal(dialogue, run.Jeu.dialogNumber);
                    run.Skip();
                }
                Assert.Equal(5, run.Jeu.evolution);
                run.Hold(StandInGamePad.Right, 40);
                // Forty frames of walking right must leave the player stopped within 4 pixels of
                // the block's left edge at column 34, the cell the fireball then clears.
                Assert.InRange(run.Player.x, 34 * 32 - run.Player.w - 4, 34 * 32 - run.Player.w); // stopped by the block
                Particles explosion = run.Field<Particles>("explosion");
                run.Press(StandInGamePad.X);
                run.Until(() => Map.tile[12, 34] == 0, 30);
                Assert.NotEmpty(explosion.particleList);
            });
        }

        [Fact]
        public void TheDoorOfLevel2LeadsToLevel3WhoseWagonRidesToTheEndScreens()
        {
            GameRun.Play(run =>
            {
                run.StartLevel1();
                run.ToLevel2();
                run.Skip();
                // Four pixels into tile column 36, pressing Up takes the door, and the level
                // becomes 3.
                run.PlacePlayer(36 * 32 + 4, 366);
                run.Press(StandInGamePad.Up);
                run.Until(() => run.Jeu.Level == 3);
                run.Until(() => run.Jeu.drawWagon);
                run.Skip();
                // After level 3's scene the controlled character is 6. Menu 7 must then open
                // within 400 frames with the player past column 50, followed by story screen 1
                // within 300 more.
                Assert.Equal(6, run.Jeu.persoControlle);
                run.Until(() => run.Menu.onMenu, 400);
                Assert.Equal(7, run.Menu.menuType);
                Assert.True(run.Player.x > 50 * 32);
                run.Until(() => run.Menu.storyScreen == 1, 300);
            });
        }
    }
}
