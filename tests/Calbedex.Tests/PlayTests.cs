/*
 * Plays level 1 through GameRun.Play frame by frame and checks gameplay rules by reading the
 * game's own fields and arrays. Each test starts the level and sets state directly, such as
 * evolution, tile values, object slots and counters. It then presses or holds pad buttons, waits
 * with Until or Frames, and asserts positions, counts and facing. Several tests fill array slots
 * and their counters by hand, so they rely on the first N slots of each array being the live ones,
 * N being the matching count field. Positions are pixels with 32-pixel tiles, so 23 * 32 is tile
 * column 23.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Xunit;

namespace Calbedex.Tests
{
    public class PlayTests
    {
        [Fact]
        public void AFireballBreaksABlockIntoParticlesThatSpreadThenVanishAfterTheirAge()
        {
            GameRun.Play(run =>
            {
                run.StartLevel1();
                run.Jeu.evolution = 5; // fireballs
                // Tile column 23 puts the player a few tiles left of column 26, whose two blocks
                // the fireball breaks.
                run.PlacePlayer(23 * 32, 366);
                Particles explosion = run.Field<Particles>("explosion");
                Assert.Empty(explosion.particleList);
                run.Press(StandInGamePad.X);
                // Map.tile is indexed row first, so this waits up to 30 frames for the block at
                // row 11, column 26 to be gone.
                run.Until(() => Map.tile[11, 26] == 0, 30);
                Assert.Equal(16, explosion.particleList.Count); // 8 for each block of column 26
                Vector2 start = explosion.particleList[0].Position;
                run.Frames(20);
                // After 20 frames the first particle must have moved more than 10 pixels from
                // where it appeared.
                Assert.True(Vector2.Distance(start, explosion.particleList[0].Position) > 10);
                run.Frames(30); // 50 frames: 833 ms, under their 1000 ms
                Assert.NotEmpty(explosion.particleList);
                // Within 25 more frames (75 in all, 1250 ms at 60 frames a second) every particle
                // must be gone, so their lifetime falls between 833 and 1250 ms.
                run.Until(() => explosion.particleList.Count == 0, 25);
            });
        }

        [Fact]
        public void TheCharacterStandsWhereItsTileWasAndTurnsToThePlayer()
        {
            GameRun.Play(run =>
            {
                run.StartLevel1();
                GameObject[] PNJ = run.Field<GameObject[]>("PNJ");
                Assert.Equal(1, run.Jeu.nombrePNJ);
                // Its tile was at column 6, and its bottom edge rests on pixel 416, the top of row
                // 13.
                Assert.Equal(6 * 32, PNJ[0].x);
                Assert.Equal(13 * 32, PNJ[0].y + PNJ[0].h);
                Assert.True(PNJ[0].onGround);
                Assert.Equal(run.Jeu.FACE_LEFT, PNJ[0].face);
                // Fifty frames of Right carry the player past the character's right edge, which
                // must turn it to face right.
                run.Hold(StandInGamePad.Right, 50);
                Assert.True(run.Player.x > PNJ[0].x + PNJ[0].w);
                Assert.Equal(run.Jeu.FACE_RIGHT, PNJ[0].face);
            });
        }

        [Fact]
        public void TheWalkingMonsterTurnsAtTheWallAndAtTheLedgesEdge()
        {
            GameRun.Play(run =>
            {
                run.StartLevel1();
                GameObject[] enemies = run.Field<GameObject[]>("enemies");
                // The slot just past the live monsters is read before initMonster fills it, so
                // this reference ends up on the new monster.
                GameObject lander = enemies[run.Jeu.nombreMonstres];
                // A type 5 monster is spawned at pixel (384, 224), tile column 12, row 7, and must
                // fall onto ground within 60 frames.
                Monster.initMonster(run.Jeu, enemies, run.Game.Content, run.Jeu.nombreMonstres, 12 * 32, 7 * 32, 5);
                run.Until(() => lander.onGround, 60);
                Assert.Equal(10 * 32, lander.y + lander.h); // on the ledge of tiles 61 at row 10, as the player would be
                run.PlacePlayer(72 * 32 + 16, 366);
                // Moving to column 72 must bring a type 1 monster into the live slots; that walker
                // is the one followed below.
                run.Until(() => enemies.Take(run.Jeu.nombreMonstres).Any(m => m.type == 1));
                GameObject walker = enemies.First(m => m.type == 1);
                Gestion jeu = run.Jeu;
                run.Until(() => walker.direction == jeu.MOVING_RIGHT);
                run.Until(() => walker.direction == jeu.MOVING_LEFT, 200);
                // Column 80 starts at pixel 2560, so the walker's right edge must stop at most 5
                // pixels short of it.
                Assert.InRange(walker.x, 80 * 32 - walker.w - 5, 80 * 32 - walker.w); // the wall at column 80
                Assert.Equal(jeu.FACE_LEFT, walker.face);
                run.Until(() => walker.direction == jeu.MOVING_RIGHT, 200);
                Assert.InRange(walker.x, 74 * 32 - 4, 74 * 32 + 4); // the ledge ends left of column 74
                Assert.Equal(jeu.FACE_RIGHT, walker.face);
                walker.y = 99 * 32; // on the map's last row, where the ground it looks for is out of the map
                run.Frames(2);
                Assert.True(walker.y < 13 * 32, "off the screen, it went back into its tile, which gives it again");
            });
        }

        [Fact]
        public void TilesBeyondTheRoomForPlatformsSpikeballsSawsAndRocksGiveNoMore()
        {
            GameRun.Play(run =>
            {
                run.StartLevel1();
                // Each value fills a row across columns 1 to 18, so 145, 150 and 160 appear 36
                // times each and 163 appears 72 times.
                int[] tiles = { 145, 145, 150, 150, 160, 160, 163, 163, 163, 163 };
                for (int y = 0; y < tiles.Length; y++)
                    for (int x = 1; x < 19; x++) Map.tile[y + 1, x] = tiles[y];
                run.Frames(3);
                Gestion jeu = run.Jeu; // they count from 1
                // Each counter must stop one below its limit whatever the number of extra tiles;
                // saws are checked against 25 directly.
                Assert.Equal(new[] { Constantes.PLATEFORMES_MAX - 1, Constantes.SPIKEBALLS_MAX - 1, 25 - 1, Constantes.ROCKS_MAX - 1 },
                    new[] { jeu.nombrePlateformes, jeu.nombreSpikeballs, jeu.nombreSaws, jeu.nombreRocks });
            });
        }

        [Fact]
        public void AMonsterMovedIntoAKilledOnesPlaceStillTakesTwoFireballs()
        {
            GameRun.Play(run =>
            {
                run.StartLevel1();
                run.Jeu.evolution = 5; // fireballs
                run.PlacePlayer(44 * 32, 366);
                GameObject[] enemies = run.Field<GameObject[]>("enemies");
                Sword sword = run.Field<Sword>("sword");
                // Monster 0, type 1 at column 47, is the one the first fireball kills; monster 1,
                // type 5, stands behind it at column 49.
                Monster.initMonster(run.Jeu, enemies, run.Game.Content, 0, 47 * 32, 12 * 32, 1);
                Monster.initMonster(run.Jeu, enemies, run.Game.Content, 1, 49 * 32, 12 * 32, 5); // PV 2
                run.Press(StandInGamePad.X);
                float x = 0;
                // Steps one frame at a time, up to 30, while both live, keeping the second
                // monster's x from just before the frame in which the count drops.
                for (int i = 0; run.Jeu.nombreMonstres == 2 && i < 30; i++) { x = enemies[1].x; run.Frames(1); }
                Assert.Equal(1, run.Jeu.nombreMonstres); // the first dies, the last takes its place
                Assert.Equal(5, enemies[0].type);
                Assert.NotEqual(x, enemies[0].x); // and walks on in that frame
                run.Until(() => sword.nombreFireballs == 0, 30);
                run.Press(StandInGamePad.X);
                run.Until(() => sword.nombreFireballs == 0, 30);
                // The second fireball leaves the moved monster alive at 1 of its 2 PV, so the
                // first fireball hit only the monster it killed.
                Assert.Equal(1, run.Jeu.nombreMonstres);
                Assert.Equal(1, enemies[0].PV);
            });
        }

        [Fact]
        public void TwoFireballsInAMonsterInOneFrameBothHitIt()
        {
            GameRun.Play(run =>
            {
                run.StartLevel1();
                run.PlacePlayer(44 * 32, 366);
                GameObject[] enemies = run.Field<GameObject[]>("enemies");
                Sword sword = run.Field<Sword>("sword");
                Sword[] fireballs = run.Field<Sword[]>("fireballs");
                Monster.initMonster(run.Jeu, enemies, run.Game.Content, 0, 47 * 32, 12 * 32, 5); // PV 2
                // Both fireball slots are placed on the same spot inside the monster, each 20
                // pixels square.
                for (int j = 0; j < 2; j++)
                {
                    fireballs[j].x = 47 * 32 + 4; // 12 pixels on, still in the monster
                    fireballs[j].y = (int)enemies[0].y + 10;
                    fireballs[j].w = fireballs[j].h = 20;
                    fireballs[j].direction = 1;
                }
                sword.nombreFireballs = 2;
                run.Frames(1);
                // After one frame both fireballs must be spent and the 2 PV monster dead, so
                // neither hit was lost.
                Assert.Equal(0, sword.nombreFireballs);
                Assert.Equal(0, run.Jeu.nombreMonstres);
            });
        }

        [Fact]
        public void AShotOrAPlatformMovedIntoARemovedOnesPlaceMovesOnInThatFrameWithItsOwnSize()
        {
            GameRun.Play(run =>
            {
                run.StartLevel1();
                Projectiles shots = run.Field<Projectiles>("projectilesAction");
                Projectiles[] shot = run.Field<Projectiles[]>("projectiles");
                shot[0].x = 300; shot[0].y = 13 * 32; // in the ground, where it ends
                shot[0].w = shot[0].h = 16;
                shot[1].x = 400; shot[1].y = 8 * 32; // in the air
                shot[1].w = shot[1].h = 8;
                shot[0].type = shot[1].type = 1;
                shot[0].direction = shot[1].direction = 0;
                shots.nombreBullets = 2;
                Plateformes[] plateformes = run.Field<Plateformes[]>("plateformes");
                // Platform slot 0 starts at column 80, where it is removed; slot 1 at column 5
                // takes its place.
                Plateformes.initPlateforme(run.Jeu, plateformes, 80 * 32, 5 * 32, 1); // off the screen, where it ends
                Plateformes.initPlateforme(run.Jeu, plateformes, 5 * 32, 5 * 32, 1);
                run.Frames(1);
                Assert.Equal(1, shots.nombreBullets);
                // Slot 0 now holds the former shot 1, already moved 4 pixels left from 400 and
                // keeping its own 8-pixel size, not the removed shot's 16.
                Assert.Equal(new[] { 400 - 4, 8, 8 }, new[] { shot[0].x, shot[0].w, shot[0].h });
                Assert.Equal(1, run.Jeu.nombrePlateformes);
                Assert.Equal(5 * 32 - 2, plateformes[1].x); // its type moves left first
            });
        }

        [Fact]
        public void TheShooterOfLevel1ShootsAShotThatFliesToThePlayerAndHurts()
        {
            GameRun.Play(run =>
            {
                run.StartLevel1();
                // Column 84, pixel 2688, is where level 1's shooter can see the player.
                run.PlacePlayer(84 * 32, 366);
                Projectiles shots = run.Field<Projectiles>("projectilesAction");
                Projectiles[] shot = run.Field<Projectiles[]>("projectiles");
                run.Until(() => shots.nombreBullets > 0, 120);
                int x = shot[0].x;
                run.Frames(3);
                Assert.Equal(1, shots.nombreBullets);
                Assert.True(shot[0].x < x, "the shot flies left, to the player");
                // Within 60 frames the shot must hit, dropping coeurs below 3, and be removed.
                run.Until(() => run.Jeu.coeurs < 3, 60);
                Assert.Equal(0, shots.nombreBullets);
                // Waits up to 300 frames for invincibility to run out and a new shot to be in the
                // air.
                run.Until(() => run.Jeu.invincible == 0 && shots.nombreBullets > 0, 300);
                run.Jeu.nombreMonstres = 0; // the shooter and every other monster gone, its shot flies on
                run.Until(() => run.Jeu.coeurs < 2, 60);
            });
        }
    }
}
