/*
 * Keeps a pool of rocks that hang until the player passes beneath them, then fall and burst when
 * the map reports a hit. Slots 1 to jeu.nombreRocks are live and slot 0 stays unused. initRocks
 * fills the next slot, doRocks moves, triggers and removes rocks, and drawRocks renders them
 * against the Map.startX/startY camera. A rock that leaves the area around the view goes back to
 * the map as a tile at its start.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Graphics;
namespace Calbedex
{
    class FallingRocks
    {
        public float x;
        public float y;
        public float beginX;
        public float beginY;
        public int w;
        public int h;
        public bool isFalling;

        public FallingRocks()
        {
            beginY = beginX = y = x = 0;
            w = 64;
            h = 64;
            isFalling = false;
        }

        public static void initRocks(Gestion jeu, FallingRocks[] rocks, int x, int y)
        {
            // Because the count is incremented before use, the highest slot ever filled is
            // ROCKS_MAX - 1. Further calls are ignored.
            if (jeu.nombreRocks < Constantes.ROCKS_MAX - 1)
            {
                jeu.nombreRocks++;
                rocks[jeu.nombreRocks].beginX = x;
                rocks[jeu.nombreRocks].x = x;
                rocks[jeu.nombreRocks].beginY = y;
                rocks[jeu.nombreRocks].y = y;
                rocks[jeu.nombreRocks].isFalling = false;
            }
        }

        public static void doRocks(Gestion jeu, FallingRocks[] rocks, Map map, Particles explosion, GameTime gameTime, GameObject player)
        {
            for (int i = 1; i <= jeu.nombreRocks; i++)
            {
                if (rocks[i].isFalling)
                {
                    rocks[i].y += 5;
                    // Rocks fall 5 px per update. Where Map.checkExplodingRocks reports 1, they
                    // burst at their centre, x + 32 and y + 32 for the 64 px sprite.
                    if (Map.checkExplodingRocks(rocks[i], jeu) == 1)
                    {
                        explosion.AddExplosion(rocks[i].x + 32, rocks[i].y + 32, 8, 30, 1000, gameTime);
                        if (jeu.son == 1) jeu.destroy_sound.Play();
                        // Removal copies the last live rock's fields into slot i and shrinks the
                        // count, so slots 1..nombreRocks stay packed.
                        rocks[i].x = rocks[jeu.nombreRocks].x;
                        rocks[i].y = rocks[jeu.nombreRocks].y;
                        rocks[i].beginX = rocks[jeu.nombreRocks].beginX;
                        rocks[i].beginY = rocks[jeu.nombreRocks].beginY;
                        rocks[i].isFalling = rocks[jeu.nombreRocks].isFalling;
                        jeu.nombreRocks--;
                    }
                }
                else
                {
                    // The fall starts when the player's x lies within the rock's width and the
                    // player is lower on screen, with a larger y.
                    if ((player.x >= rocks[i].x) && (player.x <= rocks[i].x + rocks[i].w))
                    {
                        if (player.y > rocks[i].y)
                            rocks[i].isFalling = true;
                    }
                }
                if (rockOnScreen(rocks[i]) == 0)
                {
                    // The start position in pixels divided by 32 gives the tile, so beginX 320
                    // becomes column 10.
                    map.TransformRockIntoTile((int)rocks[i].beginX / 32, (int)rocks[i].beginY / 32, 1);
                    rocks[i].x = rocks[jeu.nombreRocks].x;
                    rocks[i].y = rocks[jeu.nombreRocks].y;
                    rocks[i].beginX = rocks[jeu.nombreRocks].beginX;
                    rocks[i].beginY = rocks[jeu.nombreRocks].beginY;
                    rocks[i].isFalling = rocks[jeu.nombreRocks].isFalling;
                    jeu.nombreRocks--;
                    // Steps back so the rock just moved into slot i is checked on this pass.
                    i--;
                }
            }
        }

        public static void drawRocks(Gestion jeu, FallingRocks[] rocks, SpriteBatch spriteBatch)
        {
            for (int i = 1; i <= jeu.nombreRocks; i++)
            {
                Rectangle rect = new Rectangle(0, 0, rocks[i].w, rocks[i].h);
                // The origin is the sprite centre, so adding w/2 and h/2 puts the top-left at (x,
                // y) minus the camera.
                spriteBatch.Draw(jeu.rock, new Vector2(rocks[i].x + rocks[i].w / 2 - Map.startX, rocks[i].y + rocks[i].h / 2 - Map.startY), rect, Color.White, 0, new Vector2(rocks[i].w / 2, rocks[i].h / 2), 1f, SpriteEffects.None, 0);
            }
        }

        public static int rockOnScreen(FallingRocks rocks)
        {
            // The live band runs from 640 px before to 1280 px past startX, and from 480 px above
            // to 960 px below startY.
            if ((rocks.x > Map.startX - 640) && (rocks.x < Map.startX + 1280) &&
                (rocks.y > Map.startY - 480) && (rocks.y < Map.startY + 960))return 1; else return 0;
        }
    }
}
