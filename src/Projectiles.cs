/*
 * Handles enemy shots. createProjectile spawns them beside a GameObject or at its centre,
 * doProjectiles moves and retires them each update, and two draw methods render the bullets and a
 * glow. Live bullets fill slots 0 to nombreBullets - 1 of the passed array, but the count lives on
 * the instance whose methods are called, so every call must go through that instance. Types up to
 * 2 fly level and vanish on a map hit. Higher types climb and vanish once they leave the 640 px
 * strip right of startX.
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
    class Projectiles
    {
        public int x; // posX de l'element
        public int y; // posY
        public int w; // width
        public int h; // hauteur

        public int active;
        public int timer;

        /// <summary>
        /// The draw methods use the textures held by each array element, while createProjectile
        /// sizes bullets from the calling instance's textures.
        /// </summary>
        public Texture2D Bullet_image1;
        public Texture2D Bullet_image2;
        public Texture2D lightTexture;

        /// <summary>
        /// Count of live bullets in the array. It is kept current only on the instance that calls
        /// createProjectile and doProjectiles.
        /// </summary>
        public int nombreBullets;
        public int direction;
        public int type;

        public Projectiles(ContentManager Content)
        {
            y = x = w = h = 0;
            timer = active = 0;
            Bullet_image1 = Content.Load<Texture2D>("Gestion//bullet1");
            Bullet_image2 = Content.Load<Texture2D>("Gestion//bullet2");
            lightTexture = Content.Load<Texture2D>("Lights//firelight");
            nombreBullets = 0;
            direction = 0;
        }

        public void createProjectile(Gestion jeu, GameObject ennemy, Projectiles[] projectiles, int type)
        {
            if (nombreBullets < Constantes.maxBullets)
            {
                if (jeu.son == 1)
                {
                    // fireBallSoundTimer is shared with the player's fireballs in Sword. A shot
                    // fired while it is above 0 stays silent, and playing the sound resets it to
                    // 10.
                    if (jeu.fireBallSoundTimer <= 0)
                    {
                        jeu.fireball_sound.Play();
                        jeu.fireBallSoundTimer = 10;
                    }
                }
                projectiles[nombreBullets].type = type;
                // w and h are taken from the image that is drawn for that type.
                if (type <= 2)
                {
                    projectiles[nombreBullets].w = Bullet_image1.Width;
                    projectiles[nombreBullets].h = Bullet_image1.Height;
                }
                else
                {
                    projectiles[nombreBullets].w = Bullet_image2.Width;
                    projectiles[nombreBullets].h = Bullet_image2.Height;
                }
                if (type <= 2)
                {
                    // With face 1 the bullet starts at the enemy's right edge and heads right.
                    // Otherwise its right edge sits at the enemy's x and it heads left. Both start
                    // 27 px below the enemy's top.
                    if (ennemy.face == 1)
                    {
                        projectiles[nombreBullets].x = (int)ennemy.x + ennemy.w;
                        projectiles[nombreBullets].y = (int)ennemy.y + 27;
                        projectiles[nombreBullets].direction = 1;
                    }
                    else
                    {
                        projectiles[nombreBullets].x = (int)ennemy.x - projectiles[nombreBullets].w;
                        projectiles[nombreBullets].y = (int)ennemy.y + 27;
                        projectiles[nombreBullets].direction = 0;
                    }
                }
                else
                {
                    // Higher types fire a pair at mid-height: one from the enemy's centre heading
                    // right and one from its left edge heading left. The inner increment moves to
                    // the second slot, and the one after the block counts it.
                    projectiles[nombreBullets].x = (int)ennemy.x + ennemy.w / 2;
                    projectiles[nombreBullets].y = (int)ennemy.y + ennemy.h / 2;
                    projectiles[nombreBullets].direction = 1;
                    nombreBullets++;
                    projectiles[nombreBullets].x = (int)ennemy.x;
                    projectiles[nombreBullets].y = (int)ennemy.y + ennemy.h / 2;
                    projectiles[nombreBullets].type = type;
                    projectiles[nombreBullets].w = Bullet_image2.Width;
                    projectiles[nombreBullets].h = Bullet_image2.Height;
                    projectiles[nombreBullets].direction = 0;
                }
                nombreBullets++;
            }
        }

        public void doProjectiles(Gestion jeu, int startX, int startY, Projectiles[] projectiles)
        {
            for (int i = 0; i < nombreBullets; i++)
            {
                // Types up to 2 move 4 px per update sideways. Higher types also rise 2 px, so
                // after 10 updates a right-flying one is 40 px right and 20 px higher.
                if (projectiles[i].type <= 2)
                {
                    if (projectiles[i].direction == 1)
                    {
                        projectiles[i].x += 4;
                    }
                    else
                    {
                        projectiles[i].x -= 4;
                    }
                }
                else
                {
                    if (projectiles[i].direction == 1)
                    {
                        projectiles[i].x += 4;
                        projectiles[i].y -= 2;
                    }
                    else
                    {
                        projectiles[i].x -= 4;
                        projectiles[i].y -= 2;
                    }
                }
                if (projectiles[i].type <= 2)
                {
                    if (Map.checkBullets(projectiles[i], jeu) == 1)
                    {
                        // The final live bullet's fields overwrite slot i, the count drops, and
                        // i-- makes the loop handle the moved bullet on this pass. For example,
                        // with 3 bullets and slot 0 hit, slot 2's data moves to slot 0 and is then
                        // moved and tested.
                        projectiles[i].x = projectiles[nombreBullets - 1].x;
                        projectiles[i].y = projectiles[nombreBullets - 1].y;
                        projectiles[i].direction = projectiles[nombreBullets - 1].direction;
                        projectiles[i].type = projectiles[nombreBullets - 1].type;
                        projectiles[i].w = projectiles[nombreBullets - 1].w;
                        projectiles[i].h = projectiles[nombreBullets - 1].h;
                        nombreBullets--;
                        i--;
                    }
                }
                else
                {
                    // Only x is tested, so a climbing bullet stays while it is between startX and
                    // startX + 640, whatever its height.
                    if ((projectiles[i].x < startX) || (projectiles[i].x > startX + 640))
                    {
                        projectiles[i].x = projectiles[nombreBullets - 1].x;
                        projectiles[i].y = projectiles[nombreBullets - 1].y;
                        projectiles[i].direction = projectiles[nombreBullets - 1].direction;
                        projectiles[i].type = projectiles[nombreBullets - 1].type;
                        projectiles[i].w = projectiles[nombreBullets - 1].w;
                        projectiles[i].h = projectiles[nombreBullets - 1].h;
                        nombreBullets--;
                        i--;
                    }
                }
            }
        }

        public void drawProjectiles(SpriteBatch spriteBatch, Gestion jeu, int startX, int startY, Projectiles[] projectiles)
        {
            for (int i = 0; i < nombreBullets; i++)
            {
                if (projectiles[i].direction == 1)
                {
                    if (projectiles[i].type <= 2)
                        spriteBatch.Draw(projectiles[i].Bullet_image1, new Vector2(projectiles[i].x - startX, projectiles[i].y - startY), Color.White);
                    else
                        spriteBatch.Draw(projectiles[i].Bullet_image2, new Vector2(projectiles[i].x - startX, projectiles[i].y - startY), Color.White);
                }
                else
                {
                    // Left-moving bullets are flipped and draw only the 16×16 top-left part of
                    // their image.
                    Rectangle rect = new Rectangle(0, 0, 16, 16);
                    if (projectiles[i].type <= 2)
                        spriteBatch.Draw(projectiles[i].Bullet_image1, new Vector2(projectiles[i].x - startX, projectiles[i].y - startY), rect, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.FlipHorizontally, 0);
                    else
                        spriteBatch.Draw(projectiles[i].Bullet_image2, new Vector2(projectiles[i].x - startX, projectiles[i].y - startY), rect, Color.White, 0, Vector2.Zero, 1f, SpriteEffects.FlipHorizontally, 0);
                }
            }
        }

        public void drawProjectilesLights(SpriteBatch spriteBatch, int startX, int startY, Projectiles[] projectiles)
        {
            for (int i = 0; i < nombreBullets; i++)
            {
                // Only the higher types get a glow. The origin (20, 20) puts that point of the
                // light on the bullet's x, y, at layer depth 1.
                if (projectiles[i].type > 2)
                    spriteBatch.Draw(lightTexture, new Vector2(projectiles[i].x - startX, projectiles[i].y - startY), null, Color.White, 0, new Vector2(20, 20), 1f, SpriteEffects.None, 1);
            }
        }
    }
}
