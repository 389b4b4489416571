/*
 * Sets up, updates and draws the non-player characters kept in a GameObject array whose first
 * jeu.nombrePNJ entries are live. initPNJ fills a slot and raises that count. doPNJ applies
 * gravity, turns each character toward the player and passes it to Map.checkMonsterToMap. drawPNJ
 * draws each one against the map's scroll while cycling its frames.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Calbedex
{
    class PNJ
    {
        public void initPNJ(Gestion jeu, GameObject[] PNJ, ContentManager Content, int i, int x, int y, int type)
        {
            // Slot i is written whatever i is, yet the loops below read slots 0 to nombrePNJ - 1,
            // so i has to equal the current count.
            if (jeu.nombrePNJ < Constantes.maxPNJ)
            {
                PNJ[i].type = type;
                PNJ[i].dirY = PNJ[i].dirX = 0;
                PNJ[i].face = jeu.FACE_LEFT;
                PNJ[i].w = Constantes.HeroSpriteWidth;
                PNJ[i].h = jeu.PNJSprites[type].Height;
                PNJ[i].numberOfFrames = jeu.PNJSprites[type].Width / PNJ[i].w;
                PNJ[i].currentFrame = 0;
                PNJ[i].beginx = PNJ[i].x = x;
                // Puts the sprite's bottom on the bottom of the tile at y: with y 320, h 48 and a
                // TileSize of 32, y becomes 304 and the bottom lands at 352.
                PNJ[i].beginy = PNJ[i].y = (y - PNJ[i].h + Constantes.TileSize);
                jeu.nombrePNJ++;
            }
        }

        public void doPNJ(Gestion jeu, GameObject[] PNJ, ContentManager Content, Map map, Sword sword, GameObject player, Sword[] fireballs, Stars stars, Particles explosion, GameTime gameTime, Projectiles projectilesAction, Projectiles[] projectiles)
        {
            for (int i = 0; i < jeu.nombrePNJ; i++)
            {
                // Horizontal speed is cleared on every update, so characters never walk; only
                // falling speed builds, up to MaxFallSpeed.
                PNJ[i].dirX = 0;
                PNJ[i].dirY += Constantes.GravitySpeed;
                if (PNJ[i].dirY >= Constantes.MaxFallSpeed)
                {
                    PNJ[i].dirY = Constantes.MaxFallSpeed;
                }

                if (player.x < PNJ[i].x + PNJ[i].w)
                    PNJ[i].face = jeu.FACE_LEFT;
                else
                    PNJ[i].face = jeu.FACE_RIGHT;

                Map.checkMonsterToMap(PNJ[i], jeu, Content, stars);
            }
        }

        public void drawPNJ(GameObject[] PNJ, SpriteBatch spriteBatch, Gestion jeu)
        {
            for (int i = 0; i < jeu.nombrePNJ; i++)
            {
                PNJ[i].position.X = PNJ[i].x - Map.startX;
                PNJ[i].position.Y = PNJ[i].y - Map.startY;
                // The timer drops once per draw and resets to 8, so each frame stays on screen for
                // 8 draws, not 8 updates.
                if (PNJ[i].frameTimer <= 0)
                {
                    PNJ[i].frameTimer = 8;
                    PNJ[i].currentFrame += 1;
                    if (PNJ[i].currentFrame >= PNJ[i].numberOfFrames) PNJ[i].currentFrame = 0;
                }
                Rectangle R = new Rectangle(PNJ[i].currentFrame * PNJ[i].w, 0, PNJ[i].w, PNJ[i].h);
                if (PNJ[i].face == jeu.FACE_LEFT)
                    spriteBatch.Draw(jeu.PNJSprites[PNJ[i].type], PNJ[i].position, R, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                else
                    spriteBatch.Draw(jeu.PNJSprites[PNJ[i].type], PNJ[i].position, R, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.FlipHorizontally, 0f);

                PNJ[i].frameTimer -= 1;
            }
        }
    }
}
