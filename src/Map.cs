/*
 * Holds one level as three static grids of tile ids, each 100 rows by 150 columns. It loads them
 * from a text file and drives everything that reads or rewrites them: collision for the player,
 * monsters and hazards, camera scrolling, and drawing. loadMap fills the grids and the pixel
 * extent MaxX/MaxY, which collision, scrolling and detectLights rely on, so it has to run before
 * them. changeLevel and rechargeLevel wrap loadMap with counter resets, music and light
 * rebuilding. Many ids act as spawners or pickups: DrawMap and detectLights turn them into objects
 * and zero the cell, and the Transform methods write them back. Warps are flagged through
 * warpingTo by checkEntityToMap or doWarpDoors and carried out by changeLevel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Calbedex
{
    /// <summary>
    /// Grid, camera and warp state is static, so every instance and every static helper share one
    /// current level; the constructor mainly loads textures and resets that shared state.
    /// </summary>
    class Map
    {
        public const int maxTiles = 100;
        /// <summary>
        /// Main layer, indexed [row, column]; collision reads it for blocking ids above 81, one-way
        /// ledges 61 to 75, pickups 51 to 60, and the damage, menu, bumper and crumbling ids.
        /// </summary>
        public static int[,] tile = new int[100, 150];
        /// <summary>
        /// Second layer; besides drawing it with tileset2, only checkReturn2 reads it, to decide
        /// when a saw reports a hit.
        /// </summary>
        public static int[,] tile2 = new int[100, 150];
        /// <summary>
        /// Third layer; besides drawing, it is read for the door warp id 159 and the splash ids 37,
        /// 38, 143 and 144.
        /// </summary>
        public static int[,] tile3 = new int[100, 150];
        public static Texture2D[] mapImages = new Texture2D[406];
        public static Texture2D[] mapImages2 = new Texture2D[406];
        /// <summary>
        /// Sized 11 and filled from index 1, so backgroundNumber from the level header is used
        /// directly as the index.
        /// </summary>
        public static Texture2D[] backgroundTexture;
        /// <summary>
        /// Tile sheets for animation frame 1, indexed by tileset from 1 to 4; mapTilesB holds the
        /// matching sheets used when frame is 2.
        /// </summary>
        public static Texture2D[] mapTiles;
        public static Texture2D[] mapTilesB;
        public static Texture2D[] neige;
        public static Texture2D[] pluie;
        /// <summary>
        /// Map extent in pixels, set by loadMap from the furthest non-empty cell of the main layer;
        /// collision and scrolling use it as the right and bottom edge.
        /// </summary>
        public static int MaxX;
        public static int MaxY;
        /// <summary>
        /// Camera top-left in world pixels, moved by doScrolling and read by DrawMap and
        /// drawBackground to pick the visible cells.
        /// </summary>
        public static int startX;
        public static int startY;
        public static int backgroundScrollX;
        /// <summary>
        /// Countdown between tile animation swaps; frame alternates between 1 and 2 and selects
        /// both the sheet set and the weather sprite.
        /// </summary>
        public static int timer;
        public static int frame;
        public static int tileset;
        public static int tileset2;
        /// <summary>
        /// Weather animation phase, cycled from 0 to 63 by drawForeground.
        /// </summary>
        public static int foregroundScrollX;
        public static int foregroundScrollY;
        public static string name;
        public static int backgroundNumber;
        /// <summary>
        /// Selects the overlay in drawForeground: values 2, 3, 4 and 5 draw something, any other
        /// value draws nothing.
        /// </summary>
        public static int weatherType;
        /// <summary>
        /// Target level numbers read from the level header; a zero disables the matching left,
        /// right or door warp.
        /// </summary>
        public static int warp_gauche, warp_droite, warp_door;
        /// <summary>
        /// Which warp fired: 0 for the left edge, 1 for the right edge, 4 for a door; changeLevel
        /// reads it to pick both the target level and the entry position.
        /// </summary>
        public static int warpingTo;

        /// <summary>
        /// Loads each texture set into 1-based arrays, leaving slot 0 empty, and resets the shared
        /// scroll, warp, weather and animation state. The grids are not touched here, so loadMap
        /// still has to run before play.
        /// </summary>
        public Map(Gestion jeu, ContentManager Content)
        {
            //Chargement des images
            backgroundTexture = new Texture2D[11];
            for (int a = 1; a <= 10; a++)
            {
                backgroundTexture[a] = Content.Load<Texture2D>("Backgrounds//background" + a);
            }
            mapTiles = new Texture2D[5];
            for (int a = 1; a <= 4; a++)
            {
                mapTiles[a] = Content.Load<Texture2D>("MapTiles//map" + a);
            }
            mapTilesB = new Texture2D[5];
            for (int a = 1; a <= 4; a++)
            {
                mapTilesB[a] = Content.Load<Texture2D>("MapTiles//map" + a + "B");
            }
            backgroundScrollX = startY = startX = MaxY = MaxX = 0;
            frame = 1;
            // With timer at 8 the first frame swap happens on the ninth DrawMap call; after that
            // each swap reloads timer to 60, so later swaps come every 61 calls.
            timer = 8;
            tileset = tileset2 = 1;
            name = "level"+jeu.Level;
            foregroundScrollX = 0;
            // foregroundScrollY starts at -480 and is not read by the drawing code here.
            foregroundScrollY = -480;
            backgroundNumber = 1;
            weatherType = 1;
            neige = new Texture2D[3];
            for (int a = 1; a <= 2; a++)
            {
                neige[a] = Content.Load<Texture2D>("Gestion//neige" + a);
            }
            pluie = new Texture2D[4];
            for (int a = 1; a <= 3; a++)
            {
                pluie[a] = Content.Load<Texture2D>("Gestion//pluie" + a);
            }
            warpingTo = warp_door = warp_droite = warp_gauche = 0;
        }

        public int GetstartX()
        {
            return startX;
        }

        public int GetstartY()
        {
            return startY;
        }

        public int GetMaxX()
        {
            return MaxX;
        }

        public int GetMaxY()
        {
            return MaxY;
        }

        public int GetTileset()
        {
            return tileset;
        }

        /// <summary>
        /// Breaks destructible tiles hit by fireballs. For each active fireball it tests two points
        /// on the main layer: its top-left pixel and a point 20 pixels right and down. Ids 82 and
        /// 83 always break, while 84 to 86 break only when jeu.evolution is 7. A broken cell
        /// becomes 0, which also removes it from solid collision, and an explosion and optional
        /// sound are played at that point.
        /// </summary>
        public void CheckCollisionsToMap(Gestion jeu, Sword sword, Sword[] fireballs, Particles explosion, GameTime gameTime)
        {
            // Coordinates that map outside the grid make the array access throw; the empty catch
            // at the end of the body swallows that, so the remaining probes of that fireball are
            // skipped for this call and the loop moves on to the next one.
            for (int a = 0; a < sword.nombreFireballs; a++)
            {
                //Collisions
                try
                {
                    // Pixel to cell conversion: a fireball at (80, 100) tests row 3, column 2.
                    if (tile[fireballs[a].y / 32, fireballs[a].x / 32] >= 82 && tile[fireballs[a].y / 32, fireballs[a].x / 32] <= 86)
                    {
                        if (tile[fireballs[a].y / 32, fireballs[a].x / 32] <= 83)
                        {
                            explosion.AddExplosion(fireballs[a].x, fireballs[a].y, 8, 30, 1000, gameTime);
                            if (jeu.son == 1) jeu.destroy_sound.Play();
                            tile[fireballs[a].y / 32, fireballs[a].x / 32] = 0;
                        }
                        else
                        {
                            if (jeu.evolution == 7)
                            {
                                explosion.AddExplosion(fireballs[a].x, fireballs[a].y, 8, 30, 1000, gameTime);
                                if (jeu.son == 1) jeu.destroy_sound.Play();
                                tile[fireballs[a].y / 32, fireballs[a].x / 32] = 0;
                            }
                        }
                    }
                    // The second probe catches a fireball overlapping the next cell: at (80, 100)
                    // it tests (100, 120), which is row 3, column 3, a different cell from the
                    // first probe.
                    if (tile[(fireballs[a].y + 20) / 32, (fireballs[a].x + 20) / 32] >= 82 && tile[(fireballs[a].y + 20) / 32, (fireballs[a].x + 20) / 32] <= 86)
                    {
                        if (tile[(fireballs[a].y + 20) / 32, (fireballs[a].x + 20) / 32] <= 83)
                        {
                            explosion.AddExplosion(fireballs[a].x + 20, fireballs[a].y + 20, 8, 30, 1000, gameTime);
                            if (jeu.son == 1) jeu.destroy_sound.Play();
                            tile[(fireballs[a].y + 20) / 32, (fireballs[a].x + 20) / 32] = 0;
                        }
                        else
                        {
                            if (jeu.evolution == 7)
                            {
                                explosion.AddExplosion(fireballs[a].x + 20, fireballs[a].y + 20, 8, 30, 1000, gameTime);
                                if (jeu.son == 1) jeu.destroy_sound.Play();
                                tile[(fireballs[a].y + 20) / 32, (fireballs[a].x + 20) / 32] = 0;
                            }
                        }
                    }
                }
                catch { }
            }
        }

        public void loadMap(Gestion jeu, GameObject player, ContentManager Content)
        {
            //Chargement d'une map
            if (jeu.Level == 0) jeu.Level = 1;

            startX = startY = 0;
            MaxX = MaxY = 0;

            int x, y;
            List<int[]> tilefile;
            string line;
            int[] TampTile;
            //Ouvre le fichier
            tilefile = new List<int[]>();
            using (StreamReader reader = new StreamReader("Content/Leveldata/level" + jeu.Level + ".txt"))
            {
                while ((line = reader.ReadLine()) != null)
                {
                    // Splitting on single spaces yields an empty token for each doubled space;
                    // that slot stays 0 but still takes a column, and a trailing space adds one
                    // extra slot at the end.
                    string[] parsedLine = line.Split(' ');
                    TampTile = new int[parsedLine.Length];
                    for (int i = 0; i < parsedLine.Length; i++)
                    {
                        if (parsedLine[i] != "")
                            TampTile[i] = int.Parse(parsedLine[i]);
                    }
                    tilefile.Add(TampTile);
                }
            }

            // Header order: player start x and y, main tileset, second tileset, background, music,
            // weather, right warp, left warp, script number, door warp.
            player.beginx = tilefile[0][0];
            player.beginy = tilefile[0][1];
            tileset = tilefile[0][2];
            tileset2 = tilefile[0][3];
            backgroundNumber = tilefile[0][4];
            jeu.musicNumber = tilefile[0][5];
            weatherType = tilefile[0][6];
            warp_droite = tilefile[0][7];
            warp_gauche = tilefile[0][8];
            jeu.scriptnumber = tilefile[0][9];
            warp_door = tilefile[0][10];

            // Header values use indices 0 to 10, so row 0 of the grid is read from index 11 to
            // 160.
            for (x = 11; x < 161; x++)
            {
                tile[0, x - 11] = tilefile[0][x];
            }

            // The extent scan covers main-layer rows 1 to 99 only; non-empty cells in row 0 or in
            // the other two layers do not widen the map.
            for (y = 1; y < maxTiles; y++)
            {
                for (x = 0; x < 150; x++)
                {
                    tile[y, x] = tilefile[y][x];

                    if (tile[y, x] > 0)
                    {
                        if (x > MaxX) { MaxX = x; }
                        if (y > MaxY) { MaxY = y; }
                    }
                }
            }
            for (y = 0; y < maxTiles; y++)
            {
                for (x = 0; x < 150; x++)
                {
                    // Each layer's rows are offset by maxTiles lines in the file.
                    tile2[y, x] = tilefile[y+maxTiles][x];
                }
            }
            for (y = 0; y < maxTiles; y++)
            {
                for (x = 0; x < 150; x++)
                {
                    tile3[y, x] = tilefile[y+maxTiles*2][x];
                }
            }
            //Bonne taille
            MaxX = (MaxX + 1) * 32;
            MaxY = (MaxY + 1) * 32;

            startX = startY = 0;
        }

        /// <summary>
        /// Returns 1 and sets warpingTo to 4 when the door warp is enabled and the third-layer cell
        /// under the player's top-left pixel is 159. Otherwise it returns 0 and leaves warpingTo
        /// alone. changeLevel uses warpingTo 4 to load warp_door.
        /// </summary>
        public int doWarpDoors(GameObject player)
        {
            if (warp_door != 0)
            {
                if (tile3[(int)player.y / 32, (int)player.x / 32] == 159)
                {
                    warpingTo = 4;
                    return 1;
                }
                else return 0;
            }
            else return 0;
        }

        /// <summary>
        /// Moves the player by dirX and then dirY against the main layer, resolving collisions
        /// first and applying the move only after both passes. Each pass walks the body in 32-pixel
        /// slices, so tall or wide sprites test every tile they span. Along the way it collects
        /// pickups, triggers damage and menu tiles, bumpers, crumbling tiles, moving platforms and
        /// splashes. Finally it applies edge warps or clamps, and marks a fall below the map
        /// through thinkTime.
        /// </summary>
        public static void checkEntityToMap(GameObject player, Gestion jeu, ContentManager Content, Plateformes[] plateforme, Menu menu)
        {
            //Checker les collissions du joueur avec la map
            int d, g, a, b, c;
            // Set to 1 when the horizontal pass finds a wall; tile 136 in the vertical pass then
            // adds nothing to dirX.
            int bouge_donc_stop = 0;

            // Both flags are recomputed on every call; only the vertical landing code sets
            // onGround back to true.
            player.onGround = false;
            player.stopped = false;

            //Checker les collisions horizontales
            a = (player.h > 32) ? 32 : player.h;
            while (true)
            {
                //g = x0, c = x1, d = y0, b = y1
                g = (int)(player.x + player.dirX) / 32;
                c = (int)(player.x + player.dirX + player.w - 1) / 32;
                d = (int)(player.y) / 32;
                b = (int)(player.y + a - 1) / 32;
                b = b < 0 ? 0 : b;
                d = d < 0 ? 0 : d;

                // A slice outside the grid is skipped entirely, so nothing blocks it there and the
                // border code below takes over.
                if (g >= 0 && c < 150 && d >= 0 && b < 100)
                {
                    if (player.dirX > 0)
                    {
                        // Ids 51 to 60 go to getItem as 0 to 9 and vanish. At most one pickup per
                        // edge is taken per slice, and a pickup on either row skips the wall test
                        // for that slice.
                        if (tile[d, c] >= 51 && tile[d, c] <= 60)
                        {
                            jeu.getItem(tile[d, c] - 51);
                            tile[d, c] = 0;
                        }
                        else
                        {
                            if (tile[b, c] >= 51 && tile[b, c] <= 60)
                            {
                                jeu.getItem(tile[b, c] - 51);
                                tile[b, c] = 0;
                            }
                            else
                            {
                                if (tile[d, c] > 81 || tile[b, c] > 81)
                                {
                                    // Snaps the right edge to two pixels short of the wall column:
                                    // with c = 5 and w = 24, x becomes 160 - 25 = 135. Because
                                    // dirX becomes 0, later slices run the dirX == 0 branch
                                    // instead.
                                    player.x = c * 32;
                                    player.x -= player.w + 1;
                                    player.dirX = 0;
                                    player.stopped = true;
                                    bouge_donc_stop = 1;
                                }
                            }
                        }

                        // Tile 138 on the leading edge opens the end menu; this test runs whether
                        // or not the move was blocked.
                        if (tile[d, c] == 138)
                        {
                            menu.onMenu = true;
                            menu.menuType = Constantes.endMenu;
                        }
                        else
                        {
                            if (tile[b, c] == 138)
                            {
                                menu.onMenu = true;
                                menu.menuType = Constantes.endMenu;
                            }
                        }
                        // Tile 140 on the right edge hurts the player through Player.playerHurt
                        // with -10, while 141 on the left edge passes 10.
                        if ((tile[d, c] == 140) || (tile[b, c] == 140)) { Player.playerHurt(jeu, player, 1, -10, 2); if (jeu.son == 1) jeu.pics_sound.Play(); }
                    }
                    else if (player.dirX < 0)
                    {
                        if (tile[d, g] >= 51 && tile[d, g] <= 60)
                        {
                            jeu.getItem(tile[d, g] - 51);
                            tile[d, g] = 0;
                        }
                        else
                        {
                            if (tile[b, g] >= 51 && tile[b, g] <= 60)
                            {
                                jeu.getItem(tile[b, g] - 51);
                                tile[b, g] = 0;
                            }
                            else
                            {
                                if (tile[d, g] > 81 || tile[b, g] > 81)
                                {
                                    // Snaps the left edge flush against the right side of wall
                                    // column g: with g = 3, x becomes 128.
                                    player.x = (g + 1) * 32;
                                    player.dirX = 0;
                                    player.stopped = true;
                                    bouge_donc_stop = 1;
                                }
                            }
                        }

                        if (tile[d, g] == 138)
                        {
                            menu.onMenu = true;
                            menu.menuType = Constantes.endMenu;
                        }
                        else
                        {
                            if (tile[b, g] == 138)
                            {
                                menu.onMenu = true;
                                menu.menuType = Constantes.endMenu;
                            }
                        }
                        if ((tile[d, g] == 141) || (tile[b, g] == 141)) { Player.playerHurt(jeu, player, 1, 10, 2); if (jeu.son == 1) jeu.pics_sound.Play(); }
                    }
                    else if (player.dirX == 0)
                    {
                        // A player standing still next to a wall is still marked stopped; the
                        // left-edge column is tested first and the right one only if the left is
                        // clear.
                        if (tile[d, g] > 81 || tile[b, g] > 81)
                        {
                            bouge_donc_stop = 1;
                            player.stopped = true;
                        }
                        else
                        {
                            if (tile[d, c] > 81 || tile[b, c] > 81)
                            {
                                bouge_donc_stop = 1;
                                player.stopped = true;
                            }
                        }
                    }
                }
                if (a == player.h)
                    break;
                a += 32;
                if (a > player.h)
                {
                    a = player.h;
                }
            }

            //Checker les collisions verticales
            a = (player.w > 32) ? 32 : player.w;
            while (true)
            {
                g = (int)(player.x) / 32;
                // The right probe uses x + a instead of x + a - 1, and the bottom probe uses y +
                // dirY + h, one pixel below the feet, so a sprite resting exactly on a tile still
                // finds it.
                c = (int)(player.x + a) / 32;
                d = (int)(player.y + player.dirY) / 32;
                b = (int)(player.y + player.dirY + player.h) / 32;

                if (g >= 0 && c < 150 && d >= 0 && b < 100)
                {
                    if (player.dirY > 0)
                    {
                        // When falling, pickups under either foot are collected first, and a
                        // pickup there skips the landing tests for this slice.
                        if (tile[b, g] >= 51 && tile[b, g] <= 60)
                        {
                            jeu.getItem(tile[b, g] - 51);
                            tile[b, g] = 0;
                        }
                        else
                        {
                            if (tile[b, c] >= 51 && tile[b, c] <= 60)
                            {
                                jeu.getItem(tile[b, c] - 51);
                                tile[b, c] = 0;
                            }
                            else
                            {
                                // Ids 61 to 75 are landed on only when the new foot line stays in
                                // the top half of the tile. For b = 10, y + dirY + h must be below
                                // 336, within 16 pixels of the tile top at 320; otherwise the
                                // sprite passes through.
                                if (tile[b, g] >= 61 && tile[b, g] <= 75)
                                {
                                    if ((int)(player.y + player.dirY + player.h) < (b * 32 + 16))
                                    {
                                        player.y = b * 32;
                                        player.y -= player.h;
                                        player.dirY = 0;
                                        player.onGround = true;
                                    }
                                }
                                else
                                {
                                    if (tile[b, c] >= 61 && tile[b, c] <= 75)
                                    {
                                        if ((int)(player.y + player.dirY + player.h) < (b * 32 + 16))
                                        {
                                            player.y = b * 32;
                                            player.y -= player.h;
                                            player.dirY = 0;
                                            player.onGround = true;
                                        }
                                    }
                                    else
                                    {
                                        // Ids above 81 stop the fall with no half-tile condition.
                                        if (tile[b, g] > 81 || tile[b, c] > 81)
                                        {
                                            player.y = b * 32;
                                            player.y -= player.h;
                                            player.dirY = 0;
                                            player.onGround = true;
                                        }
                                    }
                                }
                            }
                        }

                        if (tile[b, g] == 149) { if (jeu.plateforme_tombante == 0) { tile[b, g] = 0; jeu.plateforme_tombante = Constantes.PLATEFORME_FALLING_TIME; if (jeu.vibrations == true) jeu.AddVibrations(5f, 20f);} else jeu.plateforme_tombante -= 1; }
                        if (tile[b, c] == 149) { if (jeu.plateforme_tombante == 0) { tile[b, c] = 0; jeu.plateforme_tombante = Constantes.PLATEFORME_FALLING_TIME; if (jeu.vibrations == true) jeu.AddVibrations(5f, 20f);} else jeu.plateforme_tombante -= 1; }

                        // Moving platforms are stored 1-based in plateforme. A platform catches
                        // the player when their horizontal spans overlap and the feet are within
                        // its top 32 pixels; player_dessus is set on that platform and cleared on
                        // the others. This runs only while dirY is positive and is repeated for
                        // each width slice.
                        if (jeu.nombrePlateformes > 0)
                        {
                            for (int e = 1; e <= jeu.nombrePlateformes; e++)
                            {
                                if (player.x + player.w >= plateforme[e].x && player.x <= plateforme[e].x + plateforme[e].w && player.y + player.h >= plateforme[e].y && player.y + player.h < plateforme[e].y + 32)
                                {
                                    player.y = plateforme[e].y - player.h;
                                    player.dirY = 0;
                                    player.onGround = true;
                                    plateforme[e].player_dessus = 1;
                                }
                                else plateforme[e].player_dessus = 0;
                            }
                        }

                        // Tile 136 under either foot changes dirX by 2 toward the facing side
                        // (face 0 subtracts), unless the horizontal pass hit a wall on this call.
                        if (tile[b, g] == 136 || tile[b, c] == 136)
                        {
                            if (player.face == 0)
                            {
                                if (bouge_donc_stop == 0) player.dirX -= 2;
                            }

                            else
                            {
                                if (bouge_donc_stop == 0) player.dirX += 2;
                            }
                        }
                        // Tile 137 sets dirY to -20, replacing the zero set by the landing code
                        // above, since 137 is also above 81.
                        if (tile[b, g] == 137 || tile[b, c] == 137)
                        {
                            player.dirY = -20;
                            if (jeu.son == 1) jeu.bumper_sound.Play();
                            if (jeu.vibrations == true) jeu.AddVibrations(5f, 20f);
                        }
                        if (tile[b, g] == 138)
                        {
                            menu.onMenu = true;
                            menu.menuType = Constantes.endMenu;
                        }
                        else
                        {
                            if (tile[b, c] == 138)
                            {
                                menu.onMenu = true;
                                menu.menuType = Constantes.endMenu;
                            }
                        }
                        if ((tile[b, g] == 142) || (tile[b, c] == 142)) { Player.playerHurt(jeu, player, 1, -12, 1); if (jeu.son == 1) jeu.pics_sound.Play(); }
                        // Splash checks read the third layer. onfirewater makes 143 or 144 splash
                        // and hurt only once on entry, and it is cleared when neither foot touches
                        // those ids while firesplashactive is not positive. The splash is placed
                        // one row above the tile that was hit.
                        if (jeu.firesplashactive <= 0)
                        {
                            if (tile3[b, g] == 143 || tile3[b, g] == 144)
                            {
                                if (jeu.onfirewater == 0) { jeu.setSplash(g, b - 1, 2); Player.playerHurt(jeu, player, 0, 0, 1); jeu.onfirewater = 1; }
                            }
                            else
                            {
                                if (tile3[b, c] == 143 || tile3[b, c] == 144)
                                {
                                    if (jeu.onfirewater == 0) { jeu.setSplash(c, b - 1, 2); Player.playerHurt(jeu, player, 0, 0, 1); jeu.onfirewater = 1; }
                                }
                                else
                                {
                                    jeu.onfirewater = 0;
                                } 
                            }
                        }
                        // Splashes for ids 37 and 38 are skipped for tilesets 4 and 6; onwater
                        // latches the same way as onfirewater.
                        if (tileset != 4 && tileset != 6)
                        {
                            if (jeu.splashactive <= 0)
                            {
                                if (tile3[b, g] == 37 || tile3[b, g] == 38)
                                {
                                    if (jeu.onwater == 0) { jeu.setSplash(g, b - 1, 1); jeu.onwater = 1; }
                                }
                                else
                                {
                                    if (tile3[b, c] == 37 || tile3[b, c] == 38)
                                    {
                                        if (jeu.onwater == 0) { jeu.setSplash(c, b - 1, 1); jeu.onwater = 1; }
                                    }
                                    else
                                    {
                                        jeu.onwater = 0;
                                    }
                                }
                            }
                        }
                    }
                    else if (player.dirY < 0)
                    {
                        // When rising, pickups at the head row are collected. The solid test then
                        // runs regardless of pickups, unlike the other directions.
                        if (tile[d, g] >= 51 && tile[d, g] <= 60)
                        {
                            jeu.getItem(tile[d, g] - 51);
                            tile[d, g] = 0;
                        }
                        else
                        {
                            if (tile[d, c] >= 51 && tile[d, c] <= 60)
                            {
                                jeu.getItem(tile[d, c] - 51);
                                tile[d, c] = 0;
                            }
                        }

                        if (tile[d, g] > 81 || tile[d, c] > 81)
                        {
                            // The top edge goes to the bottom of the blocking row: d = 4 gives y =
                            // 160.
                            player.y = (d + 1) * 32;
                            player.dirY = 0;
                        }

                        if (tile[d, g] == 138)
                        {
                            menu.onMenu = true;
                            menu.menuType = Constantes.endMenu;
                        }
                        else
                        {
                            if (tile[d, c] == 138)
                            {
                                menu.onMenu = true;
                                menu.menuType = Constantes.endMenu;
                            }
                        }
                        // Tile 139 above the head hurts the player through Player.playerHurt with
                        // 6.
                        if ((tile[d, g] == 139) || (tile[d, c] == 139)) { Player.playerHurt(jeu, player, 1, 6, 1); if (jeu.son == 1) jeu.pics_sound.Play(); }
                    }
                }

                if (a == player.w)
                    break;
                a += 32;
                if (a > player.w)
                {
                    a = player.w;
                }
            }

            // The move uses dirX and dirY as left by the passes, zeroed where blocked or changed
            // by tiles 136 and 137.
            player.x += player.dirX;
            player.y += player.dirY;

            //Verifier les bordures
            if (player.x < 0)
            {
                // Leaving the left edge warps when warp_gauche is set; otherwise the player is
                // clamped to x = 0.
                if (warp_gauche != 0)
                {
                    warpingTo = 0;
                    Player.playerWin(jeu, Content, player);
                }
                else player.x = 0;
            }
            else
            {
                // The right edge is compared against MaxX. Clamping leaves a one-pixel gap: with
                // MaxX 640 and w 24, x becomes 615.
                if (player.x + player.w >= MaxX)
                {
                    if (warp_droite != 0)
                    {
                        warpingTo = 1;
                        Player.playerWin(jeu, Content, player);
                    }
                    else player.x = MaxX - player.w - 1;
                }
            }
            // A player below the bottom of the map gets thinkTime 60; nothing else in this method
            // reacts to it.
            if (player.y > MaxY)
            {
                player.thinkTime = 60;
            }
        }

        
        /// <summary>
        /// Looks at the cell just below the leading foot after the move and returns 1 when it holds
        /// an id under 61, 0 otherwise. Direction 1 probes at the left edge and any other direction
        /// at the right edge. Rows are clamped so that y + 1 never exceeds 99, and a column past
        /// either end becomes 1 or 149.
        /// </summary>
        public static int checkFall(GameObject monster, Gestion jeu, ContentManager Content)
        {
            //Définition des variables
            int x, y;

            if (monster.direction == 1)
            {
                x = (int)(monster.x + monster.dirX) / 32;
                y = (int)(monster.y + monster.h - 1) / 32;
                // In this branch a row of 0 is kept, while the other branch raises 0 to 1.
                if (y < 0) { y = 1; }
                if (y > 98) { y = 98; }
                if (x < 0) { x = 1; }
                if (x > 149) { x = 149; }

                if (tile[y + 1, x] < 61)
                {
                    return 1;
                }
                else { return 0; }

            }
            else
            {
                x = (int)(monster.x + monster.w + monster.dirX) / 32;
                y = (int)(monster.y + monster.h - 1) / 32;
                if (y <= 0) { y = 1; }
                if (y >= 99) { y = 98; }
                if (x <= 0) { x = 1; }
                if (x >= 150) { x = 149; }

                if (tile[y + 1, x] < 61)
                {
                    return 1;
                }
                else { return 0; }
            }
        }

        /// <summary>
        /// Returns 1 when a single probe pixel of the spikeball lies on a main-layer id above 81,
        /// and 0 otherwise. Type 2 probes the top-left pixel for direction 2 and the bottom-left
        /// pixel for any other direction. Other types probe bottom-left for direction 0 and
        /// bottom-right otherwise. Out-of-range rows and columns are clamped into the grid, with
        /// negatives becoming 1.
        /// </summary>
        public static int checkReturn(Spikeballs spikeball, Gestion jeu)
        {
            //Définition des variables
            int x, y;

            if (spikeball.type == 2)
            {
                if (spikeball.direction == 2)
                {
                    x = (int)(spikeball.x) / 32;
                    y = (int)(spikeball.y) / 32;
                    if (y < 0) { y = 1; }
                    if (y > 99) { y = 99; }
                    if (x < 0) { x = 1; }
                    if (x > 149) { x = 149; }

                    if (tile[y, x] > 81)
                    {
                        return 1;
                    }
                    else { return 0; }
                }
                else
                {
                    x = (int)(spikeball.x) / 32;
                    y = (int)(spikeball.y + spikeball.h - 1) / 32;
                    if (y <= 0) { y = 1; }
                    if (y >= 100) { y = 99; }
                    if (x <= 0) { x = 1; }
                    if (x >= 150) { x = 149; }

                    if (tile[y, x] > 81)
                    {
                        return 1;
                    }
                    else { return 0; }
                }
            }
            else
            {
                if (spikeball.direction == 0)
                {
                    x = (int)(spikeball.x) / 32;
                    y = (int)(spikeball.y + spikeball.h - 1) / 32;
                    if (y < 0) { y = 1; }
                    if (y > 99) { y = 99; }
                    if (x < 0) { x = 1; }
                    if (x > 149) { x = 149; }

                    if (tile[y, x] > 81)
                    {
                        return 1;
                    }
                    else { return 0; }

                }
                else
                {
                    x = (int)(spikeball.x + spikeball.w) / 32;
                    y = (int)(spikeball.y + spikeball.h - 1) / 32;
                    if (y <= 0) { y = 1; }
                    if (y >= 100) { y = 99; }
                    if (x <= 0) { x = 1; }
                    if (x >= 150) { x = 149; }

                    if (tile[y, x] > 81)
                    {
                        return 1;
                    }
                    else { return 0; }
                }
            }
        }

        /// <summary>
        /// Returns 1 when the rock's bottom-left pixel lies on a main-layer id above 81; rows and
        /// columns are clamped into the grid as in the other probes.
        /// </summary>
        public static int checkExplodingRocks(FallingRocks rock, Gestion jeu)
        {
            //Définition des variables
            int x, y;

            x = (int)(rock.x) / 32;
            y = (int)(rock.y + rock.h - 1) / 32;
            if (y <= 0) { y = 1; }
            if (y >= 100) { y = 99; }
            if (x <= 0) { x = 1; }
            if (x >= 150) { x = 149; }

            if (tile[y, x] > 81)
            {
                return 1;
            }
            else { return 0; }
        }

        /// <summary>
        /// Same probe for projectiles on integer coordinates: direction 0 tests the bottom-left
        /// pixel and any other direction the bottom-right pixel, on the main layer.
        /// </summary>
        public static int checkBullets(Projectiles bullet, Gestion jeu)
        {
            //Définition des variables
            int x, y;

            if (bullet.direction == 0)
            {
                x = bullet.x / 32;
                y = (bullet.y + bullet.h - 1) / 32;
                if (y < 0) { y = 1; }
                if (y > 99) { y = 99; }
                if (x < 0) { x = 1; }
                if (x > 149) { x = 149; }

                if (tile[y, x] > 81)
                {
                    return 1;
                }
                else { return 0; }

            }
            else
            {
                x = (bullet.x + bullet.w) / 32;
                y = (bullet.y + bullet.h - 1) / 32;
                if (y <= 0) { y = 1; }
                if (y >= 100) { y = 99; }
                if (x <= 0) { x = 1; }
                if (x >= 150) { x = 149; }

                if (tile[y, x] > 81)
                {
                    return 1;
                }
                else { return 0; }
            }
        }

        /// <summary>
        /// Follows the same probe choice as checkReturn, but tests the second layer, so blocking
        /// ids for saws live in tile2.
        /// </summary>
        public static int checkReturn2(Saw saws, Gestion jeu)
        {
            //Définition des variables
            int x, y;

            if (saws.type == 2)
            {
                if (saws.direction == 2)
                {
                    x = (int)(saws.x) / 32;
                    y = (int)(saws.y) / 32;
                    if (y < 0) { y = 1; }
                    if (y > 99) { y = 99; }
                    if (x < 0) { x = 1; }
                    if (x > 149) { x = 149; }

                    if (tile2[y, x] > 81)
                    {
                        return 1;
                    }
                    else { return 0; }
                }
                else
                {
                    x = (int)(saws.x) / 32;
                    y = (int)(saws.y + saws.h - 1) / 32;
                    if (y <= 0) { y = 1; }
                    if (y >= 100) { y = 99; }
                    if (x <= 0) { x = 1; }
                    if (x >= 150) { x = 149; }

                    if (tile2[y, x] > 81)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }
            else
            {
                if (saws.direction == 0)
                {
                    x = (int)(saws.x) / 32;
                    y = (int)(saws.y + saws.h - 1) / 32;
                    if (y < 0) { y = 1; }
                    if (y > 99) { y = 99; }
                    if (x < 0) { x = 1; }
                    if (x > 149) { x = 149; }

                    if (tile2[y, x] > 81)
                    {
                        return 1;
                    }
                    else { return 0; }

                }
                else
                {
                    x = (int)(saws.x + saws.w) / 32;
                    y = (int)(saws.y + saws.h - 1) / 32;
                    if (y <= 0) { y = 1; }
                    if (y >= 100) { y = 99; }
                    if (x <= 0) { x = 1; }
                    if (x >= 150) { x = 149; }

                    if (tile2[y, x] > 81)
                    {
                        return 1;
                    }
                    else { return 0; }
                }
            }
        }

        /// <summary>
        /// Monster version of checkEntityToMap, with the same sliced horizontal and vertical passes
        /// on the main layer but no pickups, menus, platforms or splashes. Tiles 140, 141, 142 and
        /// 139 on the matching side pass the monster to stars.setdead and set thinkTime to 1.
        /// Monsters of type 3 ignore 139 above them. The map edges only clamp, with no warping.
        /// </summary>
        public static void checkMonsterToMap(GameObject monster, Gestion jeu, ContentManager Content, Stars stars)
        {
            //Réinitialise la possibilité de sauter
            monster.onGround = false;

            //Checker les collisions horizontales
            int d, e, a, b, c;
            a = (monster.h > 32) ? 32 : monster.h;
            while (true)
            {
                //b = x0, c = x1, d = y0, e = y1
                b = (int)(monster.x + monster.dirX) / 32;
                c = (int)(monster.x + monster.dirX + monster.w - 1) / 32;
                d = (int)(monster.y) / 32;
                e = (int)(monster.y + a - 1) / 32;

                // Rows are not floored at 0 here, so a slice whose top row comes out negative is
                // skipped.
                if (b >= 0 && c < 150 && d >= 0 && e < 100)
                {
                    if (monster.dirX > 0)
                    {
                        // Same snap as for the player: the right edge stops two pixels short of
                        // wall column c.
                        if (tile[d, c] > 81 || tile[e, c] > 81)
                        {
                            monster.x = c * 32;
                            monster.x -= monster.w + 1;
                            monster.dirX = 0;
                        }

                        if ((tile[d, c] == 140) || (tile[e, c] == 140)) { stars.setdead(jeu, (int)monster.x, (int)monster.y, 1); monster.thinkTime = 1; if (jeu.son == 1) jeu.pics_sound.Play(); }
                    }
                    else if (monster.dirX < 0)
                    {
                        if (tile[d, b] > 81 || tile[e, b] > 81)
                        {
                            monster.x = (b + 1) * 32;
                            monster.dirX = 0;
                        }

                        if ((tile[d, b] == 141) || (tile[e, b] == 141)) { stars.setdead(jeu, (int)monster.x, (int)monster.y, 1); monster.thinkTime = 1; if (jeu.son == 1) jeu.pics_sound.Play(); }
                    }
                }

                if (a == monster.h)
                    break;
                a += 32;
                if (a > monster.h)
                {
                    a = monster.h;
                }
            }

            //Checker les collisions verticales
            a = (monster.w > 32) ? 32 : monster.w;
            while (true)
            {
                //b = x0, c = x1, d = y0, e = y1
                b = (int)(monster.x) / 32;
                c = (int)(monster.x + a) / 32;
                d = (int)(monster.y + monster.dirY) / 32;
                e = (int)(monster.y + monster.dirY + monster.h) / 32;

                if (b >= 0 && c < 150 && d >= 0 && e < 100)
                {
                    if (monster.dirY > 0)
                    {
                        // Ledges 61 to 75 follow the same half-tile rule as for the player.
                        if (tile[e, b] >= 61 && tile[e, b] <= 75)
                        {
                            if ((int)(monster.y + monster.dirY + monster.h) < (e * 32 + 16))
                            {
                                monster.y = e * 32;
                                monster.y -= monster.h;
                                monster.dirY = 0;
                                monster.onGround = true;
                            }
                        }
                        else
                        {
                            if (tile[e, c] >= 61 && tile[e, c] <= 75)
                            {
                                if ((int)(monster.y + monster.dirY + monster.h) < (e * 32 + 16))
                                {
                                    monster.y = e * 32;
                                    monster.y -= monster.h;
                                    monster.dirY = 0;
                                    monster.onGround = true;
                                }
                            }
                            else
                            {
                                if (tile[e, b] > 81 || tile[e, c] > 81)
                                {
                                    monster.y = e * 32;
                                    monster.y -= monster.h;
                                    monster.dirY = 0;
                                    monster.onGround = true;
                                }
                            }
                        }
                        if ((tile[e, b] == 142) || (tile[e, c] == 142)) { stars.setdead(jeu, (int)monster.x, (int)monster.y, 1); monster.thinkTime = 1; if (jeu.son == 1) jeu.pics_sound.Play(); }
                    }
                    else if (monster.dirY < 0)
                    {
                        if (tile[d, b] > 81 || tile[d, c] > 81)
                        {
                            monster.y = (d + 1) * 32;
                            monster.dirY = 0;
                        }
                        // Monsters of type 3 are spared by 139 overhead, though the solid test
                        // above still stops their rise.
                        if ((tile[d, b] == 139) || (tile[d, c] == 139)) {
                            if (monster.type != 3)
                            {
                                stars.setdead(jeu, (int)monster.x, (int)monster.y, 1); monster.thinkTime = 1;
                                if (jeu.son == 1) jeu.pics_sound.Play();
                            }
                        }
                    }
                }

                if (a == monster.w)
                    break;
                a += 32;
                if (a > monster.w)
                {
                    a = monster.w;
                }
            }

            // The move is applied after both passes; falling below MaxY sets thinkTime to 60.
            monster.x += monster.dirX;
            monster.y += monster.dirY;

            //Verifier les bordures
            if (monster.x < 0)
            {
                monster.x = 0;
            }
            else
            {
                if (monster.x + monster.w >= MaxX)
                {
                    monster.x = MaxX - monster.w - 1;
                }
            }
            if (monster.y > MaxY)
            {
                monster.thinkTime = 60;
            }
        }

        /// <summary>
        /// Keeps the player's centre inside a dead zone of the 640 by 480 view: 300 to 340 pixels
        /// across and 120 to 360 down, measured from the camera. When the centre leaves the zone,
        /// the camera shifts by exactly the overshoot and is then clamped to the map.
        /// </summary>
        public static void doScrolling(GameObject player)
        {
            //Scrolling horizontal
            int viewX = (int)(player.x) + player.w / 2;
            int leftViewBoundary = startX + 300;
            int rightViewBoundary = leftViewBoundary + 40;
            // Example: with startX 0 and a centre at 350, the overshoot past the right boundary
            // 340 is 10, so startX becomes 10.
            if (viewX < leftViewBoundary)
                startX -= (leftViewBoundary - viewX);
            if (viewX > rightViewBoundary)
                startX += (viewX - rightViewBoundary);
            // Clamps the camera to 0 on the left and to MaxX - 640 once the view would reach the
            // right edge.
            if (startX < 0)
            {
                startX = 0;
            }
            else
            {
                if (startX + 640 >= MaxX)
                {
                    startX = MaxX - 640;
                }
            }

            //Scrolling vertical
            int viewY = (int)(player.y) + player.h / 2;
            // The vertical dead zone is 240 pixels tall, starting 120 pixels below the camera top.
            int topViewBoundary = startY + 120;
            int bottomViewBoundary = topViewBoundary + 240;
            if (viewY < topViewBoundary)
                startY -= (topViewBoundary - viewY);
            if (viewY > bottomViewBoundary)
                startY += (viewY - bottomViewBoundary);
            if (startY < 0)
            {
                startY = 0;
            }
            else
            {
                // The bottom clamp keeps a 480-pixel view inside MaxY.
                if (startY + 480 >= MaxY)
                {
                    startY = MaxY - 480;
                }
            }
        }

        /// <summary>
        /// Backgrounds 1, 3, 5 and 10 are tiled in 640 by 480 blocks that move with the camera; any
        /// other number is stretched once over viewportRect.
        /// </summary>
        public void drawBackground(Rectangle viewportRect, Gestion jeu, SpriteBatch spriteBatch)
        {
            if (backgroundNumber == 1 || backgroundNumber == 3 || backgroundNumber == 5 || backgroundNumber == 10)
            {
                //Calcul du mouvement du background
                int Scrollx = startX - (startX / 640) * 640;
                // Scrollx on the line above and Scrolly here are the camera offsets within the
                // current block: startX 700 gives Scrollx 60.
                int Scrolly = startY - (startY / 480) * 480;
                spriteBatch.Draw(backgroundTexture[backgroundNumber], new Rectangle(-Scrollx, -Scrolly, 640, 480), Color.White);
                // A second copy fills the gap on the right when Scrollx is positive, so with
                // Scrollx 60 the copies sit at -60 and 580. At 0 the extra copy is drawn at -640,
                // off screen.
                if (Scrollx > 0) spriteBatch.Draw(backgroundTexture[backgroundNumber], new Rectangle(-Scrollx+640,-Scrolly,640,480), Color.White);
                else spriteBatch.Draw(backgroundTexture[backgroundNumber], new Rectangle(-Scrollx - 640, -Scrolly, 640, 480), Color.White);
                // The vertical copy works the same way with a 480-pixel block height.
                if (Scrolly > 0) spriteBatch.Draw(backgroundTexture[backgroundNumber], new Rectangle(-Scrollx, -Scrolly + 480, 640, 480), Color.White);
                else spriteBatch.Draw(backgroundTexture[backgroundNumber], new Rectangle(-Scrollx, -Scrolly - 480, 640, 480 ), Color.White);
                // The diagonal copy is needed only when both offsets are positive, to cover the
                // bottom-right corner.
                if (Scrollx > 0 && Scrolly > 0) spriteBatch.Draw(backgroundTexture[backgroundNumber], new Rectangle(-Scrollx + 640, -Scrolly + 480, 640, 480), Color.White);
            }
            else
            {
                spriteBatch.Draw(backgroundTexture[backgroundNumber], viewportRect, Color.White);
            }

        }

        /// <summary>
        /// Writes an id into the cell at column x, row y of layer 1, 2 or 3; any other layer number
        /// is ignored. x must be below 150 and y below 100 or the write throws.
        /// </summary>
        public static void AddTile(int x, int y, int layer, int tileNumber)
        {
            if (layer == 1) tile[y, x] = tileNumber;
            else if (layer == 2) tile2[y, x] = tileNumber;
            else if (layer == 3) tile3[y, x] = tileNumber;
        }

        /// <summary>
        /// Draws one layer of visible cells. The first time a special id comes into view, it hands
        /// the cell's pixel position and a type derived from the id to the matching init method,
        /// then zeroes the cell so it spawns only once. It also advances the tile animation, whose
        /// frame flips between 1 and 2 each time timer runs out, applies pending door changes, and
        /// draws the background first on the layer 2 call.
        /// </summary>
        public void DrawMap(SpriteBatch spriteBatch, Rectangle viewportRect, int layer, Gestion jeu, GameObject[] enemies, ContentManager Content, Plateformes[] plateformes, Spikeballs[] spikeballs, GameObject[] boss, GameObject player, Lights lumiere, GameObject[] PNJ, PNJ PNJaction, Saw[] saws, FallingRocks[] rocks)
        {
            //Définition des variables
            int x = startX / 32;
            // offsetx is the negative pixel shift of the first column, and xx is the right limit,
            // one column wider when the camera is unaligned. Example: startX 40 gives x 1, offsetx
            // -8 and xx 664, so a runs from -8 to 632 and 21 columns are drawn.
            int offsetx = (startX % 32) * -1;
            int xx = offsetx + 640 + ((offsetx == 0) ? 0 : 32);
            int y = startY / 32;
            int offsety = (startY % 32) * -1;
            // yy works the same way but one row shorter, and the loop runs while b < yy + 1.
            // startY 0 draws rows at 0 to 448 (15 rows); startY 10 draws rows at -10 to 470 (16
            // rows).
            int yy = offsety + 480 + ((offsety == 0) ? 0 : 32) - 32;

            //Animation des tiles
            if (timer > 0) { timer--; } else { if (frame == 1) frame = 2; else frame = 1; timer = 60; }

            //Activer les portes fermées par des boutons
            if (jeu.activeDoors == true) { tile[10, 0] = 155; tile[11, 0] = 155; tile[12, 0] = 155; tile[10, 19] = 155; tile[11, 19] = 155; tile[12, 19] = 155; jeu.activeDoors = false; }
            // activeDoors on the line above writes id 155 into rows 10 to 12 of columns 0 and 19,
            // and closeDoors clears the same six cells. Each flag is reset after use, so the
            // change happens once per request.
            if (jeu.closeDoors == true) { tile[10, 0] = 0; tile[11, 0] = 0; tile[12, 0] = 0; tile[10, 19] = 0; tile[11, 19] = 0; tile[12, 19] = 0; jeu.closeDoors = false; }

            //**********DRAW BACKGROUND
            if (layer == 2)
            {
                // The background is drawn only on the layer 2 call, beneath the tiles drawn after
                // it in this call.
                drawBackground(viewportRect, jeu, spriteBatch);
            }

            // The outer loop advances grid row y together with screen row b, and x is reset to the
            // first visible column for each row.
            for (int b = offsety; b < yy+1; y++, b += 32)
            {
                x = startX / 32;
                for (int a = offsetx; a < xx; x++, a += 32)
                {
                    //Si il n'y a rien, ne pas loop
                    if (layer == 1)
                    {
                        if (tile[y, x] != 0)
                        {
                            // Ids 51 to 60 disappear once already earned: id 51 + i is cleared
                            // when jeu.evolution exceeds i, so evolution 3 removes 51, 52 and 53.
                            // Id 60 is also cleared when clefs is above 0.
                            if (tile[y, x] >= 51 && tile[y, x] <= 60)
                            {
                                //Faire disparaître les portes sans clés
                                for (int i = 0; i < 10; i++)
                                {
                                    if (tile[y, x] == 51 + i)
                                        if (jeu.evolution > i)
                                            tile[y, x] = 0;
                                }
                                if (tile[y, x] == 60)
                                {
                                    if (jeu.clefs > 0)
                                        tile[y, x] = 0;
                                }
                            }
                            // Spawner ids are checked in this order: 172 to 185 for monsters of
                            // type 1 to 14, 192 to 201 for bosses 1 to 10, 145 to 148 for
                            // platforms 1 to 4, 150 and 151 for spikeballs 1 and 2, 160 to 162 for
                            // saws 0 to 2, 163 for falling rocks, and 152 for a script trigger.
                            if (tile[y, x] >= 172 && tile[y, x] <= 185)
                            {
                                Monster.initMonster(jeu, enemies, Content, jeu.nombreMonstres, (x * 32), (y * 32), tile[y, x] - 171);
                                tile[y, x] = 0;
                            }
                            else
                            {
                                if (tile[y, x] >= 192 && tile[y, x] <= 201)
                                {
                                    Boss.initBoss(jeu, boss, Content, (x * 32), (y * 32), tile[y, x] - 191);
                                    tile[y, x] = 0;
                                }
                                else
                                {
                                    if (tile[y, x] >= 145 && tile[y, x] <= 148)
                                    {
                                        Plateformes.initPlateforme(jeu, plateformes, (x * 32), (y * 32), tile[y, x] - 144);
                                        tile[y, x] = 0;
                                    }
                                    else
                                    {
                                        if (tile[y, x] >= 150 && tile[y, x] <= 151)
                                        {
                                            Spikeballs.initSpikeballs(jeu, spikeballs, (x * 32), (y * 32), tile[y, x] - 149);
                                            tile[y, x] = 0;
                                        }
                                        else
                                        {
                                             if (tile[y, x] >= 160 && tile[y, x] <= 162)
                                             {
                                                 Saw.initSaws(jeu, saws, (x * 32), (y * 32), tile[y, x] - 160);
                                                 tile[y, x] = 0;
                                             }
                                             else
                                             {
                                                 if (tile[y, x] == 163)
                                                 {
                                                     FallingRocks.initRocks(jeu, rocks, (x * 32), (y * 32));
                                                     tile[y, x] = 0;
                                                 }
                                                 else
                                                 {
                                                     if (tile[y, x] == 152)
                                                     {
                                                         // The script starts only when this level's
                                                         // scriptnumber is above scriptnumberMax, which is
                                                         // then raised by one, so the same trigger does not
                                                         // start it a second time.
                                                         if (jeu.scriptnumber > jeu.scriptnumberMax)
                                                         {
                                                             jeu.onScript = true;
                                                             jeu.scriptnumberMax += 1;
                                                         }
                                                         tile[y, x] = 0;
                                                     }
                                                 }
                                             }
                                        }
                                    }
                                }
                            }
                            // Ids 186 to 189 create PNJ of type 1 to 4. This check sits outside
                            // the chain above and runs after it.
                            if (tile[y, x] >= 186 && tile[y, x] <= 189)
                            {
                                PNJaction.initPNJ(jeu, PNJ, Content, jeu.nombrePNJ, (x * 32), (y * 32), tile[y, x] - 185);
                                tile[y, x] = 0;
                            }
                            Vector2 location = new Vector2(a, b);
                            // Tile sheets are 10 ids wide: id 23 reads the 32 by 32 block at (96,
                            // 64).
                            int flooryy = (tile[y, x] / 10) * 32;
                            int floorxx = (tile[y, x] % 10) * 32;
                            Rectangle sourceRectangle = new Rectangle(floorxx, flooryy, 32, 32);
                            // frame chooses between mapTiles and mapTilesB; layers 1 and 3 use
                            // tileset and layer 2 uses tileset2.
                            if (frame == 1) spriteBatch.Draw(mapTiles[tileset], location, sourceRectangle, Color.White); else spriteBatch.Draw(mapTilesB[tileset], location, sourceRectangle, Color.White);
                        }
                    }
                    else if (layer == 2)
                    {
                        // Same removal, spawning and drawing as layer 1, applied to tile2.
                        if (tile2[y, x] != 0)
                        {
                            if (tile2[y, x] >= 51 && tile2[y, x] <= 60)
                            {
                                //Faire disparaître les portes sans clés
                                for (int i = 0; i < 10; i++)
                                {
                                    if (tile2[y, x] == 51 + i)
                                        if (jeu.evolution > i)
                                            tile2[y, x] = 0;
                                }
                                if (tile2[y, x] == 60)
                                {
                                    if (jeu.clefs > 0)
                                        tile2[y, x] = 0;
                                }
                            }
                            if (tile2[y, x] >= 172 && tile2[y, x] <= 185)
                            {
                                Monster.initMonster(jeu, enemies, Content, jeu.nombreMonstres, (x * 32), (y * 32), tile2[y, x]-171);
                                tile2[y, x] = 0;
                            }
                            else
                            {
                                if (tile2[y, x] >= 192 && tile2[y, x] <= 201)
                                {
                                    Boss.initBoss(jeu, boss, Content, (x * 32), (y * 32), tile2[y, x] - 191);
                                    tile2[y, x] = 0;
                                }
                                else
                                {
                                    if (tile2[y, x] >= 145 && tile2[y, x] <= 148)
                                    {
                                        Plateformes.initPlateforme(jeu, plateformes, (x * 32), (y * 32), tile2[y, x] - 144);
                                        tile2[y, x] = 0;
                                    }
                                    else
                                    {
                                        if (tile2[y, x] >= 150 && tile2[y, x] <= 151)
                                        {
                                            Spikeballs.initSpikeballs(jeu, spikeballs, (x * 32), (y * 32), tile2[y, x] - 149);
                                            tile2[y, x] = 0;
                                        }
                                        else
                                        {
                                            if (tile2[y, x] >= 160 && tile2[y, x] <= 162)
                                            {
                                                Saw.initSaws(jeu, saws, (x * 32), (y * 32), tile2[y, x] - 160);
                                                tile2[y, x] = 0;
                                            }
                                            else
                                            {
                                                if (tile2[y, x] == 163)
                                                {
                                                    FallingRocks.initRocks(jeu, rocks, (x * 32), (y * 32));
                                                    tile2[y, x] = 0;
                                                }
                                                else
                                                {
                                                    if (tile2[y, x] == 152)
                                                    {
                                                        if (jeu.scriptnumber > jeu.scriptnumberMax)
                                                        {
                                                            jeu.onScript = true;
                                                            jeu.scriptnumberMax += 1;
                                                        }
                                                        tile2[y, x] = 0;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            if (tile2[y, x] >= 186 && tile2[y, x] <= 189)
                            {
                                PNJaction.initPNJ(jeu, PNJ, Content, jeu.nombrePNJ, (x * 32), (y * 32), tile2[y, x] - 185);
                                tile2[y, x] = 0;
                            }
                            Vector2 location = new Vector2(a, b);
                            int flooryy = (tile2[y, x] / 10) * 32;
                            int floorxx = (tile2[y, x] % 10) * 32;
                            Rectangle sourceRectangle = new Rectangle(floorxx, flooryy, 32, 32);
                            // Layer 2 draws from the tileset2 sheets.
                            if (frame == 1) spriteBatch.Draw(mapTiles[tileset2], location, sourceRectangle, Color.White); else spriteBatch.Draw(mapTilesB[tileset2], location, sourceRectangle, Color.White);
                        }
                    }
                    else if (layer == 3)
                    {
                        // Same processing again for tile3, drawn with the main tileset.
                        if (tile3[y, x] != 0)
                        {
                            if (tile3[y, x] >= 51 && tile3[y, x] <= 60)
                            {
                                //Faire disparaître les portes sans clés
                                for (int i = 0; i < 10; i++)
                                {
                                    if (tile3[y, x] == 51 + i)
                                        if (jeu.evolution > i)
                                            tile3[y, x] = 0;
                                }
                                if (tile3[y, x] == 60)
                                {
                                    if (jeu.clefs > 0)
                                        tile3[y, x] = 0;
                                }
                            }
                            if (tile3[y, x] >= 172 && tile3[y, x] <= 185)
                            {
                                Monster.initMonster(jeu, enemies, Content, jeu.nombreMonstres, (x * 32), (y * 32), tile3[y, x] - 171);
                                tile3[y, x] = 0;
                            }
                            else
                            {
                                if (tile3[y, x] >= 192 && tile3[y, x] <= 201)
                                {
                                    Boss.initBoss(jeu, boss, Content, (x * 32), (y * 32), tile3[y, x] - 191);
                                    tile3[y, x] = 0;
                                }
                                else
                                {
                                    if (tile3[y, x] >= 145 && tile3[y, x] <= 148)
                                    {
                                        Plateformes.initPlateforme(jeu, plateformes, (x * 32), (y * 32), tile3[y, x] - 144);
                                        tile3[y, x] = 0;
                                    }
                                    else
                                    {
                                        if (tile3[y, x] >= 150 && tile3[y, x] <= 151)
                                        {
                                            Spikeballs.initSpikeballs(jeu, spikeballs, (x * 32), (y * 32), tile3[y, x] - 149);
                                            tile3[y, x] = 0;
                                        }
                                        else
                                        {
                                            if (tile3[y, x] >= 160 && tile3[y, x] <= 162)
                                            {
                                                Saw.initSaws(jeu, saws, (x * 32), (y * 32), tile3[y, x] - 160);
                                                tile3[y, x] = 0;
                                            }
                                            else
                                            {
                                                if (tile3[y, x] == 163)
                                                {
                                                    FallingRocks.initRocks(jeu, rocks, (x * 32), (y * 32));
                                                    tile3[y, x] = 0;
                                                }
                                                else
                                                {
                                                    if (tile3[y, x] == 152)
                                                    {
                                                        if (jeu.scriptnumber > jeu.scriptnumberMax)
                                                        {
                                                            jeu.onScript = true;
                                                            jeu.scriptnumberMax += 1;
                                                        }
                                                        tile3[y, x] = 0;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            if (tile3[y, x] >= 186 && tile3[y, x] <= 189)
                            {
                                PNJaction.initPNJ(jeu, PNJ, Content, jeu.nombrePNJ, (x * 32), (y * 32), tile3[y, x] - 185);
                                tile3[y, x] = 0;
                            }
                            Vector2 location = new Vector2(a, b);
                            int flooryy = (tile3[y, x] / 10) * 32;
                            int floorxx = (tile3[y, x] % 10) * 32;
                            Rectangle sourceRectangle = new Rectangle(floorxx, flooryy, 32, 32);
                            if (frame == 1) spriteBatch.Draw(mapTiles[tileset], location, sourceRectangle, Color.White); else spriteBatch.Draw(mapTilesB[tileset], location, sourceRectangle, Color.White);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Converts light ids 76 to 81 in any layer into lights of kind 1 to 6 at the cell's pixel
        /// position, then clears the cells. Only the region inside MaxX by MaxY is scanned, and
        /// that region comes from the main layer alone, so lights placed beyond it in other layers
        /// stay as tiles.
        /// </summary>
        public void detectLights(Lights lumiere)
        {
            int x, y;
            x = y = 0;
            // Example: MaxX 640 and MaxY 480 scan columns 0 to 19 and rows 0 to 14.
            int xxx = MaxX / 32;
            int yyy = MaxY / 32;
            for (y=0; y < yyy; y++)
            {
                for (x = 0; x < xxx; x++)
                {
                    if (tile[y, x] >= 76 && tile[y, x] <= 81)
                    {
                        lumiere.AddLight(x * 32, y * 32, 1f, x, y, 1, tile[y, x] - 75);
                        tile[y, x] = 0;
                    }
                    if (tile2[y, x] >= 76 && tile2[y, x] <= 81)
                    {
                        lumiere.AddLight(x * 32, y * 32, 1f, x, y, 1, tile2[y, x] - 75);
                        tile2[y, x] = 0;
                    }
                    if (tile3[y, x] >= 76 && tile3[y, x] <= 81)
                    {
                        lumiere.AddLight(x * 32, y * 32, 1f, x, y, 1, tile3[y, x] - 75);
                        tile3[y, x] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Restarts the current level. It clears the monster, boss, PNJ and bullet counts and
        /// reloads the file, so spawner and pickup ids come back and respawn when seen. It then
        /// restarts the music and rebuilds the lights from the fresh grids.
        /// </summary>
        public void rechargeLevel(Gestion jeu, GameObject player, ContentManager Content, Lights lumiere, Projectiles projectiles)
        {
            //Permet de recharger la map actuelle
            jeu.nombreMonstres = 0;
            jeu.boss_exists = 0;
            jeu.nombrePNJ = 0;
            projectiles.nombreBullets = 0;

            loadMap(jeu, player, Content);
            jeu.changeSong(Content);
            // destroyLights runs only when lumiere is given; detectLights runs in either case,
            // after the old lights are gone.
            if (lumiere != null) lumiere.destroyLights(); detectLights(lumiere);
        }

        /// <summary>
        /// Loads the level chosen by warpingTo and places the player at the matching entrance. A
        /// right-edge exit enters at x = 5 on the new map's left side, and a left-edge exit enters
        /// 5 pixels inside its right edge. A door enters at the new start point, 14 pixels lower.
        /// For edge warps the vertical position is kept. loadMap must run before placement because
        /// the left-edge case uses the new MaxX.
        /// </summary>
        public void changeLevel(Gestion jeu, GameObject player, ContentManager Content, Sword sword, Animations playerAnimations, Lights lumiere, Projectiles projectiles)
        {
            //Changer de map
            jeu.nombreMonstres = 0;
            jeu.boss_exists = 0;
            jeu.nombrePNJ = 0;
            projectiles.nombreBullets = 0;
            jeu.checkpoint = 0;

            // warpingTo 1 came from the right edge, 0 from the left and 4 from a door; any other
            // value keeps jeu.Level and reloads the same level.
            if (warpingTo == 1) { jeu.Level = warp_droite; }
            else { if (warpingTo == 0) { jeu.Level = warp_gauche; }
            else { if (warpingTo == 4) { jeu.Level = warp_door; } } }

            loadMap(jeu, player, Content);
            // The respawn point is offset inward from the entry: 10 pixels right after a right
            // exit and 20 pixels left after a left exit.
            if (warpingTo == 1) { player.x = 5; jeu.respawnPoint.X = (int)player.x + 10; jeu.respawnPoint.Y = (int)player.y; }
            else { if (warpingTo == 0) { player.x = MaxX - player.w - 5; jeu.respawnPoint.X = (int)player.x - 20; jeu.respawnPoint.Y = (int)player.y; } 
            else { if (warpingTo == 4) { player.x = player.beginx; player.y = player.beginy + 14; jeu.respawnPoint.X = (int)player.x; jeu.respawnPoint.Y = (int)player.y; } } }
            // All 49 follower positions jump to the new spot, so followers do not trail back
            // toward coordinates from the previous map.
            for (int a = 0; a < 49; a++) { player.positionFollowers[a].X = player.x; player.positionFollowers[a].Y = player.y; }

            jeu.changeSong(Content);
            // One scroll pass moves the camera at once so the player sits inside the dead zone of
            // the new map.
            doScrolling(player);

            if (lumiere != null) lumiere.destroyLights(); detectLights(lumiere);
        }

        /// <summary>
        /// x and y are truncated before the multiply, so they act as tile coordinates: x 5.7 and y
        /// 10 give checkpointX 160 and checkpointY 320 - 38 = 282.
        /// </summary>
        public static void activateCheckpoint(Gestion jeu, float x, float y)
        {
            jeu.checkpoint = 1;
            jeu.checkpointX = (int)(x) * 32;
            jeu.checkpointY = (int)(y) * 32 - 38;
        }

        /// <summary>
        /// Turns a monster back into its spawner id 171 + type, the inverse of DrawMap's 172 to 185
        /// mapping. It tries up to five cells, stepping up and right from (x, y), and writes into
        /// the first empty one. Cells in row 0 or column 0 are never used, and if none of the five
        /// is empty nothing is written.
        /// </summary>
        public void TransformMonsterIntoTile(int x, int y, int type)
        {
            for (int i = 0; i < 5; i++)
            {
                if (y - i > 0 && x + i > 0) { if (tile[y - i, x + i] == 0) { tile[y - i, x + i] = 171 + type; break; } }
            }
        }

        /// <summary>
        /// Same diagonal search, writing 144 + type, the inverse of the 145 to 148 platform range.
        /// </summary>
        public void TransformPlatformIntoTile(int x, int y, int type)
        {
            for (int i = 0; i < 5; i++)
            {
                if (y - i > 0 && x + i > 0) { if (tile[y - i, x + i] == 0) { tile[y - i, x + i] = 144 + type; break; } }
            }
        }

        /// <summary>
        /// Same diagonal search, writing 149 + type, the inverse of the 150 and 151 spikeball
        /// range.
        /// </summary>
        public void TransformSpikeballIntoTile(int x, int y, int type)
        {
            for (int i = 0; i < 5; i++)
            {
                if (y - i > 0 && x + i > 0) { if (tile[y - i, x + i] == 0) { tile[y - i, x + i] = 149 + type; break; } }
            }
        }

        /// <summary>
        /// Writes the saw spawner id 160 + type into the exact cell of the chosen layer, matching
        /// DrawMap passing id - 160 to initSaws.
        /// </summary>
        public void TransformSawIntoTile(int x, int y, int type, int layer)
        {
            if (layer == 1) tile[y, x] = 160 + type;
            else if (layer == 2) tile2[y, x] = 160 + type;
            else if (layer == 3) tile3[y, x] = 160 + type;
        }

        /// <summary>
        /// Writes the falling-rock spawner id 163 into the exact cell of the chosen layer.
        /// </summary>
        public void TransformRockIntoTile(int x, int y, int layer)
        {
            if (layer == 1) tile[y, x] = 163;
            else if (layer == 2) tile2[y, x] = 163;
            else if (layer == 3) tile3[y, x] = 163;
        }

        /// <summary>
        /// Writes type unchanged into the chosen layer; ids 76 to 81 written here become lights
        /// again the next time detectLights runs.
        /// </summary>
        public void TransformLightIntoTile(int x, int y, int type, int layer)
        {
            if (layer == 1) tile[y, x] = type;
            else if (layer == 2) tile2[y, x] = type;
            else if (layer == 3) tile3[y, x] = type;
        }

        /// <summary>
        /// Moves backgroundScrollX one step left per call and wraps it to 640 once it drops below
        /// -640; drawBackground does not read it.
        /// </summary>
        public void scrollBackground(GameObject player)
        {
            backgroundScrollX--;
            if (backgroundScrollX > 640) backgroundScrollX = 0;
            if (backgroundScrollX < -640) backgroundScrollX = 640; 
        }
        /// <summary>
        /// Draws a weather overlay in screen coordinates across the 640 by 480 view, animated by
        /// foregroundScrollX, which advances one step per call and wraps after 63. weatherType 4
        /// draws neige and types 2 and 5 draw pluie, both using the animation frame. Type 3 draws
        /// pluie[3], and type 5 also runs the eclair timer.
        /// </summary>
        public void drawForeground(Rectangle viewportRect, Gestion jeu, SpriteBatch spriteBatch, GameObject player)
        {
            //Intempéries
            if (weatherType == 4)
            {
                foregroundScrollX += 1;
                if (foregroundScrollX > 63) foregroundScrollX = 0;
                // Columns -1 to 23 and rows -1 to 18 reach past the screen edges, so sprites
                // shifted by the scroll still cover the borders.
                for (int a = -1; a<24; a++)
                {
                    for (int b = -1; b<19; b++)
                    {
                        // The first neige layer moves 1 pixel left and 2 pixels down per step; the
                        // second moves 1 pixel left and 1 pixel down, with a sideways sway of up
                        // to 8 pixels.
                        Rectangle sourceRectangle = new Rectangle(64 * a - foregroundScrollX, 32 * b + 2 * (foregroundScrollX - 64), 32, 32);
                        spriteBatch.Draw(neige[frame], sourceRectangle, Color.White);
                        // The sway angle is computed in integer math before the conversion: at
                        // step 10, 10 * 360 / 31 = 116 degrees, about 2.02 radians, giving (int)(8
                        // * 0.90) = 7.
                        Rectangle sourceRectangle2 = new Rectangle(32 * a - foregroundScrollX + (int)(8 * Math.Sin(foregroundScrollX*360/31 * 3.14 / 180)), 32 * b + (foregroundScrollX - 32), 32, 32);
                        spriteBatch.Draw(neige[frame], sourceRectangle2, Color.White);
                    }
                }
            }
            if (weatherType == 2 || weatherType == 5)
            {
                foregroundScrollX += 1;
                if (foregroundScrollX > 63) foregroundScrollX = 0;
                for (int a = -1; a<24; a++)
                {
                    // Rows start at -31, far above the screen. The first pluie layer moves 4
                    // pixels left and 4 down per step, and the second moves 2 and 2.
                    for (int b = -31; b<19; b++)
                    {
                        Rectangle sourceRectangle = new Rectangle(32 * a - 4 * foregroundScrollX, 32 * b + 4 * (foregroundScrollX - 32), 32, 32);
                        spriteBatch.Draw(pluie[frame], sourceRectangle, Color.White);
                        Rectangle sourceRectangle2 = new Rectangle(32 * a - 2 * foregroundScrollX, 32 * b + 2 * (foregroundScrollX - 32), 32, 32);
                        spriteBatch.Draw(pluie[frame], sourceRectangle2, Color.White);
                    }
                }
            }
            if (weatherType == 3)
            {
                foregroundScrollX += 1;
                if (foregroundScrollX > 63) foregroundScrollX = 0;
                for (int a = -1; a < 24; a++)
                {
                    for (int b = -31; b < 19; b++)
                    {
                        Rectangle sourceRectangle = new Rectangle(32 * a - 4 * foregroundScrollX, 32 * b + 4 * (foregroundScrollX - 32), 32, 32);
                        // Type 3 uses pluie[3] on every call instead of following the animation
                        // frame.
                        spriteBatch.Draw(pluie[3], sourceRectangle, Color.White);
                        Rectangle sourceRectangle2 = new Rectangle(32 * a - 2 * foregroundScrollX, 32 * b + 2 * (foregroundScrollX - 32), 32, 32);
                        spriteBatch.Draw(pluie[3], sourceRectangle2, Color.White);
                    }
                }
            }
            if (weatherType == 5)
            {
                // eclairTimer counts down once per call. At zero, eclair is set, the timer reloads
                // to a value from 300 to 499, and thunder_sound plays when son is 1.
                jeu.eclairTimer--;
                if (jeu.eclairTimer <= 0)
                {
                    jeu.eclair = true;
                    Random random = new Random();
                    int hasard = random.Next(200);
                    jeu.eclairTimer = 300 + hasard;
                    if (jeu.son == 1) jeu.thunder_sound.Play();
                }
            }
        }
    }
}
