/*
 * Spinning saw hazards stored like platforms, in a shared array with live entries at indices 1
 * through jeu.nombreSaws. initSaws places a saw and sets its patrol, doSaws moves each type 1 or 2
 * saw 4 pixels per call between its start and a limit 10 tiles away, reversing early when
 * Map.checkReturn2 returns 1, and drawSaws renders and spins them. Saws that leave the window
 * around the camera are written back into the map as a tile and removed by copying the last entry
 * over them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace Calbedex
{
    class Saw
    {
        // type 1 : saw mobile horizontale
        //   2 : saw mobile verticale


        public float x;
        public float y;
        public float beginX;
        public float beginY;
        public int type;
        public int longueur_deplacement;
        public int direction;
        /// <summary>
        /// Size in pixels, 64 by 64 from the constructor; drawSaws uses it both as the source
        /// rectangle and to find the sprite centre.
        /// </summary>
        public int w;
        public int h;
        public float rotation; // the rotation angle, in degrees


        public Saw()
        {
            y = x = beginY = beginX = 0;
            type = direction = longueur_deplacement =  0;
            w = 64;
            h = 64;
            rotation = 0;
        }


        public static void initSaws(Gestion jeu, Saw[] saws, int x, int y, int type)
        {
            // Capacity is fixed at 25 slots; because filling starts at index 1, at most 24 saws
            // are live.
            if (jeu.nombreSaws < 25 - 1)
            {
                jeu.nombreSaws++;
                saws[jeu.nombreSaws].beginX = saws[jeu.nombreSaws].x = x;
                saws[jeu.nombreSaws].beginY = saws[jeu.nombreSaws].y = y;
                saws[jeu.nombreSaws].type = type;
                saws[jeu.nombreSaws].longueur_deplacement = 10;
                // Vertical saws start with direction 2, moving up, and turn down on the first
                // update once y falls below beginY; horizontal ones start moving right. Other
                // types keep whatever direction the slot already holds and are not moved by
                // doSaws.
                if (saws[jeu.nombreSaws].type == 2) 
                    saws[jeu.nombreSaws].direction = 2; 
                else if (saws[jeu.nombreSaws].type == 1) 
                    saws[jeu.nombreSaws].direction = 1;
                 
            }
        }

        public static void doSaws(Gestion jeu, Saw[] saws, Map map)
        {
            for (int c = 1; c <= jeu.nombreSaws; c++)
            {
                if (saws[c].type == 2)
                {
                    if (saws[c].direction == 2)
                    {
                        saws[c].y -= 4;
                       
                    }
                    else
                    {
                        saws[c].y += 4;
                        
                    }
                    // The patrol spans beginY to beginY + 320 pixels; the test runs after the
                    // 4-pixel step, so either end can be passed by up to 4 pixels.
                    if (saws[c].y > saws[c].beginY + saws[c].longueur_deplacement * 32) saws[c].direction = 2;
                    if (saws[c].y < saws[c].beginY) saws[c].direction = 3;
                    // A result of 1 from Map.checkReturn2 reverses the saw wherever it is, so it
                    // can turn before reaching either end of its range.
                    if (Map.checkReturn2(saws[c], jeu) == 1)
                    {
                        if (saws[c].direction == 2) saws[c].direction = 3;
                        else
                            saws[c].direction = 2;
                    }
                }
                else if (saws[c].type == 1)
                {
                    if (saws[c].direction == 1)
                    {
                        saws[c].x += 4;

                    }
                    else
                    {
                        saws[c].x -= 4;

                    }
                    if (saws[c].x > saws[c].beginX + saws[c].longueur_deplacement * 32) saws[c].direction = 0;
                    if (saws[c].x < saws[c].beginX) saws[c].direction = 1;
                    if (Map.checkReturn2(saws[c], jeu) == 1)
                    {
                        if (saws[c].direction == 1) saws[c].direction = 0;
                        else
                            saws[c].direction = 1; 
                    }
                }
                
                
                if (sawsOnScreen(saws[c]) == 0)
                {
                    // The saw goes back into the map at the tile cell of its start position, so
                    // beginX 640 and beginY 96 give column 20, row 3.
                    map.TransformSawIntoTile((int)(saws[c].beginX / 32), (int)(saws[c].beginY / 32), saws[c].type, 2);
                    // Removal copies the last entry into this slot; rotation, w and h are not
                    // copied, so the moved saw keeps this slot's spin angle, and c-- makes the
                    // loop process the moved entry.
                    saws[c].x = saws[jeu.nombreSaws].x;
                    saws[c].y = saws[jeu.nombreSaws].y;
                    saws[c].beginX = saws[jeu.nombreSaws].beginX;
                    saws[c].beginY = saws[jeu.nombreSaws].beginY;
                    saws[c].type = saws[jeu.nombreSaws].type;
                    saws[c].longueur_deplacement = saws[jeu.nombreSaws].longueur_deplacement;
                    saws[c].direction = saws[jeu.nombreSaws].direction;
                    
                    jeu.nombreSaws--;
                    c--;
                }
            }
        }

        public static void drawSaws(Gestion jeu, Saw[] saws, SpriteBatch spriteBatch)
        {
            for (int c = 1; c <= jeu.nombreSaws; c++)
            {
                Rectangle source = new Rectangle(0, 0, saws[c].w, saws[c].h);
                // The position adds half the size and the origin is the centre, so the sprite
                // spins about its centre while its box keeps its top-left at x, y.
                spriteBatch.Draw(jeu.saw, new Vector2((saws[c].x + saws[c].w/2)  - Map.startX ,(saws[c].y + saws[c].h/2) - Map.startY), source, Color.White, MathHelper.ToRadians(saws[c].rotation), new Vector2(saws[c].w/2,saws[c].h/2), 1.0f, SpriteEffects.None, 0f);
                // Spin advances 30 degrees per draw call, a full turn every 12 calls, and is reset
                // to 0 on reaching 360.
                saws[c].rotation += 30f;
                if (saws[c].rotation >= 360f) { saws[c].rotation = 0;} 
                
                
            }

        }

        public static int sawsOnScreen(Saw saws)
        {

            // Same window as platforms: x between startX - 640 and startX + 1280, y between startY
            // - 480 and startY + 960; 1 means inside.
            if ((saws.x > Map.startX - 640) && (saws.x < Map.startX + 640 * 2) && (saws.y > Map.startY - 640 * 3 / 4) && (saws.y < Map.startY + 640 * 3 / 2))
                return 1;
            else
                return 0;
        }

    }
}
