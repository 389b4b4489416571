/*
 * Moving platforms kept in a shared array whose live entries run from index 1 to
 * jeu.nombrePlateformes. initPlateforme fills the next slot from a level position and type,
 * doPlateforme advances every platform by 2 pixels per call and drags the player along when
 * flagged, and drawPlateforme renders them relative to the camera offset Map.startX/startY. Once a
 * platform leaves a wide window around the camera, doPlateforme writes it back into the map as a
 * tile at its starting cell and removes it by moving the last entry into its slot.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;

namespace Calbedex
{
    class Plateformes
    {
        public float x;
        public float y;
        /// <summary>
        /// Anchor of the travel range; the platform oscillates between this coordinate and this
        /// plus longueur_deplacement tiles of 32 pixels.
        /// </summary>
        public float beginX;
        public float beginY;
        public int type;
        public int longueur_deplacement;
        /// <summary>
        /// Horizontal platforms move right when this is 1 and left otherwise; vertical ones move up
        /// when it is 2 and down otherwise.
        /// </summary>
        public int direction;
        /// <summary>
        /// When 1, doPlateforme shifts the player by the same 2 pixels the platform moves, carrying
        /// the player along.
        /// </summary>
        public int player_dessus;
        public int w;
        public int h;

        public Plateformes()
        {
            y = x = beginY = beginX = 0;
            type = direction = longueur_deplacement = player_dessus = 0;
            w = 80;
            h = 15;
        }


        public static void initPlateforme(Gestion jeu, Plateformes[] plateforme, int x, int y, int type)
        {
            // Slot 0 is never filled: the count is incremented before indexing, so with this guard
            // the highest slot used is PLATEFORMES_MAX - 1.
            if (jeu.nombrePlateformes < Constantes.PLATEFORMES_MAX - 1)
            {
                jeu.nombrePlateformes++;
                plateforme[jeu.nombrePlateformes].beginX = plateforme[jeu.nombrePlateformes].x = x;
                plateforme[jeu.nombrePlateformes].beginY = plateforme[jeu.nombrePlateformes].y = y;
                plateforme[jeu.nombrePlateformes].type = type;
                // Types 1 and 2 travel horizontally and start with direction 2, moving left, which
                // flips to right on the first update because x drops below beginX; types above 2
                // travel vertically and start moving down.
                if (plateforme[jeu.nombrePlateformes].type <= 2) plateforme[jeu.nombrePlateformes].direction = 2; else plateforme[jeu.nombrePlateformes].direction = 1;
                // Range in tiles: type 1 or 3 gives 5 (160 pixels), any other type gives 10 (320
                // pixels).
                if (plateforme[jeu.nombrePlateformes].type == 1 || plateforme[jeu.nombrePlateformes].type == 3) plateforme[jeu.nombrePlateformes].longueur_deplacement = 5; else plateforme[jeu.nombrePlateformes].longueur_deplacement = 10;
            }
        }

        public static void doPlateforme(Gestion jeu, Plateformes[] plateforme, GameObject player, Map map)
        {
            int d = 0, i = 0;
            for (int c = 1; c <= jeu.nombrePlateformes; c++)
            {
                if (plateforme[c].type > 2)
                {
                    if (plateforme[c].direction == 2)
                    {
                        plateforme[c].y -= 2;
                        if (plateforme[c].player_dessus == 1) player.y -= 2;
                    }
                    else
                    {
                        plateforme[c].y += 2;
                        if (plateforme[c].player_dessus == 1) player.y += 2;
                    }
                    // Bounds are tested after the step, so the platform can pass either end by up
                    // to 2 pixels before turning; with beginY 64 and range 5 it reverses once y
                    // exceeds 224.
                    if (plateforme[c].y > plateforme[c].beginY + plateforme[c].longueur_deplacement * 32) plateforme[c].direction = 2;
                    if (plateforme[c].y < plateforme[c].beginY) plateforme[c].direction = 3;

                }
                else
                {
                    if (plateforme[c].direction == 1)
                    {
                        plateforme[c].x += 2;
                        if (plateforme[c].player_dessus == 1) player.x += 2;

                    }
                    else
                    {
                        plateforme[c].x -= 2;
                        if (plateforme[c].player_dessus == 1) player.x -= 2;
                    }
                    if (plateforme[c].x > plateforme[c].beginX + plateforme[c].longueur_deplacement * 32) plateforme[c].direction = 0;
                    if (plateforme[c].x < plateforme[c].beginX) plateforme[c].direction = 1;
                }
                // An off-screen platform becomes a map tile at the cell of its start position
                // (beginX 320 gives column 10), then the last live entry is copied over this slot
                // and the count shrinks; c is decremented so the copied entry is still updated
                // this frame.
                if (plateformeOnScreen(plateforme[c]) == 0)
                {
                    d = (int)(plateforme[c].beginY / 32);
                    i = (int)(plateforme[c].beginX / 32);
                    map.TransformPlatformIntoTile(i, d, plateforme[c].type);
                    plateforme[c].x = plateforme[jeu.nombrePlateformes].x;
                    plateforme[c].y = plateforme[jeu.nombrePlateformes].y;
                    plateforme[c].beginX = plateforme[jeu.nombrePlateformes].beginX;
                    plateforme[c].beginY = plateforme[jeu.nombrePlateformes].beginY;
                    plateforme[c].type = plateforme[jeu.nombrePlateformes].type;
                    plateforme[c].longueur_deplacement = plateforme[jeu.nombrePlateformes].longueur_deplacement;
                    plateforme[c].direction = plateforme[jeu.nombrePlateformes].direction;
                    plateforme[c].player_dessus = plateforme[jeu.nombrePlateformes].player_dessus;
                    jeu.nombrePlateformes--;
                    c--;
                }
            }
        }

        public static void drawPlateforme(Gestion jeu, Plateformes[] plateforme, SpriteBatch spriteBatch, int tileset)
        {
            for (int c = 1; c <= jeu.nombrePlateformes; c++)
            {
                // tileset 1 selects jeu.plateforme and any other value jeu.plateforme2; positions
                // are world coordinates minus the camera offset.
                if (tileset == 1)
                    spriteBatch.Draw(jeu.plateforme, new Vector2((plateforme[c].x) - Map.startX, (plateforme[c].y) - Map.startY), Color.White);
                else
                    spriteBatch.Draw(jeu.plateforme2, new Vector2((plateforme[c].x) - Map.startX, (plateforme[c].y) - Map.startY), Color.White);
            }
        }

        public static int plateformeOnScreen(Plateformes plateforme)
        {

            // The window runs from 640 pixels left of startX to 1280 right of it, and from 480
            // above startY to 960 below (integer 640 * 3 / 4 and 640 * 3 / 2); returns 1 inside
            // and 0 outside.
            if ((plateforme.x > Map.startX - 640) && (plateforme.x < Map.startX + 640 * 2) && (plateforme.y > Map.startY - 640 * 3 / 4) && (plateforme.y < Map.startY + 640 * 3 / 2))
                return 1;
            else
                return 0;
        }
    }
}
