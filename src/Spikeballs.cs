/*
 * Moves spiked balls back and forth along a fixed run from their spawn point and spins them as
 * they are drawn. Slots 1 to jeu.nombreSpikeballs are live. initSpikeballs fills the next slot,
 * doSpikeballs moves and retires balls, and drawSpikeballs renders them and advances their
 * rotation. A ball that leaves the area around the view goes back to the map as a tile of its type
 * at its spawn tile.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Graphics;
namespace Calbedex
{
    class Spikeballs
    {
        public float x;
        public float y;
        public float beginX;
        public float beginY;
        /// <summary>
        /// Type 2 moves vertically; any other type moves horizontally.
        /// </summary>
        public int type;
        /// <summary>
        /// Length of the run in 32 px tiles beyond the start.
        /// </summary>
        public int longueur_deplacement;
        /// <summary>
        /// Vertical balls use 2 for up and 3 for down. Horizontal balls use 1 for right and 0 for
        /// left.
        /// </summary>
        public int direction;
        public int w;
        public int h;
        public float rotation;

        public Spikeballs(ContentManager Content)
        {
            beginY = beginX = y = x = 0;
            type = longueur_deplacement = direction = 0;
            w = 64;
            h = 64;
            rotation = 0f;
        }

        public static void initSpikeballs(Gestion jeu, Spikeballs[] spikeball, int x, int y, int type)
        {
            if (jeu.nombreSpikeballs < Constantes.SPIKEBALLS_MAX - 1)
            {
                jeu.nombreSpikeballs++;
                spikeball[jeu.nombreSpikeballs].beginX = x;
                spikeball[jeu.nombreSpikeballs].x = x;
                spikeball[jeu.nombreSpikeballs].beginY = y;
                spikeball[jeu.nombreSpikeballs].y = y;
                spikeball[jeu.nombreSpikeballs].type = type;
                // A length of 10 tiles gives every ball a 320 px run.
                spikeball[jeu.nombreSpikeballs].longueur_deplacement = 10; // Provisoire
                if (spikeball[jeu.nombreSpikeballs].type == 2) spikeball[jeu.nombreSpikeballs].direction = 2;
                else spikeball[jeu.nombreSpikeballs].direction = 1;
            }
        }

        public static void doSpikeballs(Gestion jeu, Spikeballs[] spikeball, Map map)
        {
            for (int i = 1; i <= jeu.nombreSpikeballs; i++)
            {
                // Mouvement ballon vertical.
                if (spikeball[i].type == 2)
                {
                    // Trace for beginY 100: the first step to y 96 drops below the start and turns
                    // the ball down. It then descends until y reaches 424, past 420, and climbs
                    // back toward 100.
                    if (spikeball[i].direction == 2)
                    {
                        spikeball[i].y -= 4;
                    }
                    else
                    {
                        spikeball[i].y += 4;
                    }
                    if (spikeball[i].y > spikeball[i].beginY + spikeball[i].longueur_deplacement * 32)
                        spikeball[i].direction = 2;
                    if (spikeball[i].y < spikeball[i].beginY)
                        spikeball[i].direction = 3;
                    // When Map.checkReturn reports 1, the direction is reversed before the run
                    // ends.
                    if (Map.checkReturn(spikeball[i], jeu) == 1)
                    {
                        if (spikeball[i].direction == 2)
                            spikeball[i].direction = 3;
                        else spikeball[i].direction = 2;
                    }
                }
                // Mouvement ballon horizontal.
                else
                {
                    if (spikeball[i].direction == 1)
                    {
                        spikeball[i].x += 4;
                    }
                    else
                    {
                        spikeball[i].x -= 4;
                    }
                    // Horizontal balls start moving right and turn back past beginX + 320, then
                    // again below beginX.
                    if (spikeball[i].x > spikeball[i].beginX + spikeball[i].longueur_deplacement * 32)
                        spikeball[i].direction = 0;
                    if (spikeball[i].x < spikeball[i].beginX)
                        spikeball[i].direction = 1;
                    if (Map.checkReturn(spikeball[i], jeu) == 1)
                    {
                        if (spikeball[i].direction == 1)
                            spikeball[i].direction = 0;
                        else spikeball[i].direction = 1;
                    }
                }
                // Pour éviter de perdre trop de temps à développer on peut simplement vérifier la position par rapport au point d'origine \o/

                if (spikeballsOnScreen(spikeball[i]) == 0)
                {
                    // The spawn position divided by 32 gives the tile, so beginX 640 becomes
                    // column 20. The ball's type is passed along.
                    int divY = (int)spikeball[i].beginY / 32;
                    int divX = (int)spikeball[i].beginX / 32;
                    map.TransformSpikeballIntoTile(divX, divY, spikeball[i].type);
                    // The last live ball's fields fill slot i, the count drops and i-- revisits
                    // the moved ball. rotation, w and h stay with the slot.
                    spikeball[i].x = spikeball[jeu.nombreSpikeballs].x;
                    spikeball[i].y = spikeball[jeu.nombreSpikeballs].y;
                    spikeball[i].beginX = spikeball[jeu.nombreSpikeballs].beginX;
                    spikeball[i].beginY = spikeball[jeu.nombreSpikeballs].beginY;
                    spikeball[i].type = spikeball[jeu.nombreSpikeballs].type;
                    spikeball[i].longueur_deplacement = spikeball[jeu.nombreSpikeballs].longueur_deplacement;
                    spikeball[i].direction = spikeball[jeu.nombreSpikeballs].direction;
                    jeu.nombreSpikeballs--;
                    i--;
                }
            }
        }

        public static void drawSpikeballs(Gestion jeu, Spikeballs[] spikeball, SpriteBatch spriteBatch)
        {
            for (int i = 1; i <= jeu.nombreSpikeballs; i++)
            {
                Rectangle rect = new Rectangle(0, 0, spikeball[i].w, spikeball[i].h);
                // The centre origin makes the ball spin in place, while adding w/2 and h/2 keeps
                // its top-left at (x, y) minus the camera.
                spriteBatch.Draw(jeu.spikeball, new Vector2(spikeball[i].x + spikeball[i].w / 2 - Map.startX, spikeball[i].y + spikeball[i].h / 2 - Map.startY), rect, Color.White, MathHelper.ToRadians(spikeball[i].rotation), new Vector2(spikeball[i].w / 2, spikeball[i].h / 2), 1f, SpriteEffects.None, 0);
                // Rotation advances 30 degrees per draw call and wraps to 0 at 360, so a full turn
                // takes 12 draws.
                spikeball[i].rotation += 30;
                if (spikeball[i].rotation >= 360f) spikeball[i].rotation = 0;
            }
        }

        public static int spikeballsOnScreen(Spikeballs spikeball)
        {
            // Uses the same band as the rocks: 640 px before to 1280 px past startX, and 480 px
            // above to 960 px below startY.
            if ((spikeball.x > Map.startX - 640) && (spikeball.x < Map.startX + 1280) &&
                (spikeball.y > Map.startY - 480) && (spikeball.y < Map.startY + 960)) return 1;
            else return 0;
        }
    }
}
