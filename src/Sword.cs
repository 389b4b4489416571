/*
 * Handles the fireballs the player spits. doSword checks the X button and, once evolution reaches
 * 5 while Calbedex is the controlled character, stops the player, spawns a ball and switches to
 * the crache animation. createFireBall places the ball beside the player, doFireballs moves and
 * retires balls, and the draw methods render them with a light. Live balls sit in slots 0 to
 * nombreFireballs - 1 of the passed array, while the count belongs to the calling instance.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace Calbedex
{
    class Sword
    {
        public int x; // posX de l'element
        public int y; // posY
        public int w; // width
        public int h; // hauteur

        public int active;
        public int timer;

        public Texture2D PlasmaBallImage;
        public Texture2D FireBallImage;
        public Texture2D lightTexture;

        /// <summary>
        /// Live fireball count. Only the instance that calls createFireBall and doFireballs keeps
        /// it current.
        /// </summary>
        public int nombreFireballs;
        public int direction;

        public Sword(ContentManager Content)
        {
            y = x = w = h = 0;
            timer = active = 0;
            FireBallImage = Content.Load<Texture2D>("Gestion//fireball");
            PlasmaBallImage = Content.Load<Texture2D>("Gestion//plasmaball");
            lightTexture = Content.Load<Texture2D>("Lights//firelight");
            nombreFireballs = 0;
            direction = 0;
        }

        public void doSword(Input input, Gestion jeu, GameObject player, Map map, Sword[] fireballs, Stars stars, Animations playerAnimations)
        {
            if (input.X)
            {
                if (jeu.evolution >= 5 && jeu.persoControlle == Constantes.Calbedex)
                {
                    // The player is halted before the ball is created. createFireBall may spawn
                    // nothing once maxFireballs balls are live, but the halt and the animation
                    // switch still apply.
                    player.velocity = 0;
                    createFireBall(jeu, player, fireballs);
                    player.crache = true;
                    Player.changeAnimation(playerAnimations.crache, player, 40);
                }
            }
        }

        public void drawSword(SpriteBatch spriteBatch, GameObject player, Gestion jeu, int startX, int startY)
        {
        }

        public void swordCollision(Map map, Gestion jeu, Particles explosion, GameTime gametime)
        {
        }

        public void createFireBall(Gestion jeu, GameObject player, Sword[] fireballs)
        {
            if (nombreFireballs < Constantes.maxFireballs)
            {
                if (jeu.son == 1)
                    {
                        // Shares jeu.fireBallSoundTimer with enemy shots: the sound stays silent
                        // while it is above 0 and resets it to 10 after playing.
                        if (jeu.fireBallSoundTimer <= 0)
                        {
                            jeu.fireball_sound.Play();
                            jeu.fireBallSoundTimer = 10;
                        }
                    }

                fireballs[nombreFireballs].w = FireBallImage.Width;
                fireballs[nombreFireballs].h = FireBallImage.Height;
                // Facing right starts the ball 18 px right of the player's x, and facing left
                // starts it 10 px right. Both start 10 px below the player's top.
                if (player.face == 1)
                {
                    fireballs[nombreFireballs].x = (int)player.x + 18;
                    fireballs[nombreFireballs].y = (int)player.y + 10;
                    fireballs[nombreFireballs].direction = 1;
                }
                else
                {
                    fireballs[nombreFireballs].x = (int)player.x + 10;
                    fireballs[nombreFireballs].y = (int)player.y + 10;
                    fireballs[nombreFireballs].direction = 0;
                }
                nombreFireballs++;
            }
        }

        public void doFireballs(Gestion jeu, int startX, int startY, Sword[] fireballs)
        {
            for (int i = 0; i < nombreFireballs; i++)
            {
                if (fireballs[i].direction == 1)
                {
                    // Fireballs travel 12 px per update, three times the speed of enemy bullets.
                    fireballs[i].x += 12;
                }
                else
                {
                    fireballs[i].x -= 12;
                }

                // A ball is retired once x leaves startX to startX + 640. The last ball's x, y and
                // direction overwrite slot i, and i-- processes it on this pass. w and h keep the
                // slot's own values.
                if ((fireballs[i].x < startX) || (fireballs[i].x > startX + 640))
                {
                    fireballs[i].x = fireballs[nombreFireballs - 1].x;
                    fireballs[i].y = fireballs[nombreFireballs - 1].y;
                    fireballs[i].direction = fireballs[nombreFireballs - 1].direction;
                    nombreFireballs--;
                    i--;
                }
            }
        }

        public void drawFireballs(SpriteBatch spriteBatch, Gestion jeu, int startX, int startY, Sword[] fireballs)
        {
            for (int i = 0; i < nombreFireballs; i++)
            {
                if (fireballs[i].direction == 1)
                {
                    // Evolution 7 swaps the look to the plasma image; movement stays the same.
                    if (jeu.evolution == 7)
                        spriteBatch.Draw(fireballs[i].PlasmaBallImage, new Vector2(fireballs[i].x - startX, fireballs[i].y - startY), Color.White);
                    else
                        spriteBatch.Draw(fireballs[i].FireBallImage, new Vector2(fireballs[i].x - startX, fireballs[i].y - startY), Color.White);
                }
                else
                {
                    // Left-moving balls are flipped and cut to the 20×20 top-left part of their
                    // image.
                    Rectangle rect = new Rectangle(0, 0, 20, 20);
                    if (jeu.evolution == 7)
                        spriteBatch.Draw(fireballs[i].PlasmaBallImage, new Vector2(fireballs[i].x - startX, fireballs[i].y - startY), rect, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.FlipHorizontally, 0);
                    else
                        spriteBatch.Draw(fireballs[i].FireBallImage, new Vector2(fireballs[i].x - startX, fireballs[i].y - startY), rect, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.FlipHorizontally, 0);
                }
            }
        }

        public void drawFireballsLights(SpriteBatch spriteBatch, Gestion jeu, int startX, int startY, Sword[] fireballs)
        {
            for (int i = 0; i < nombreFireballs; i++)
            {
                // Every ball gets a light, with origin (20, 20) placed on its x, y at layer depth
                // 1.
                spriteBatch.Draw(lightTexture, new Vector2(fireballs[i].x - startX, fireballs[i].y - startY), null, Color.White, 0, new Vector2(20, 20), 1f, SpriteEffects.None, 1);
            }
        }
    }
}
