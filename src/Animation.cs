/*
 * Loads every character, follower and wagon sprite sheet once through the content manager and
 * draws animated entities and the player's followers from those sheets. DrawAnimatedEntity turns
 * world coordinates into screen coordinates with Map.startX/startY, steps each entity's frame
 * counter, and flips a shared static blink state that tints an invincible player. DrawFollowers
 * draws companions at earlier points stored in the player's positionFollowers. The textures it
 * picks depend on which character is controlled and on whether the player is standing. Both draw
 * methods issue SpriteBatch.Draw calls, so they must run between SpriteBatch Begin and End.
 * DrawFollowers also needs a constructed Animations instance for its textures.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion
namespace Calbedex
{
    /// <summary>
    /// Holds the loaded textures on the instance, while the blink timing is static and shared by
    /// every drawn entity.
    /// </summary>
    class Animations
    {
        /// <summary>
        /// Each texture is a horizontal strip of equal-width frames, and source rectangles select
        /// one frame as currentFrame times the frame width at y 0.
        /// </summary>
        public Texture2D walk, idle, crouch, jump1, jump2, death, win, push, crache,
                         wiwiwalk, wiwiidle, wiwicrouch, wiwijump1, wiwijump2, wiwideath,
                         arwellwalk,arwellidle,wagon,wagondeath;
        /// <summary>
        /// Toggles between 1 and 2, and only state 1 shows the Salmon tint. It is static, so every
        /// entity shares one blink phase.
        /// </summary>
        public static int invincibleState;
        /// <summary>
        /// Counts down once per DrawAnimatedEntity call rather than once per game frame, so drawing
        /// more entities per frame makes the blink faster.
        /// </summary>
        public static int invincibleTimer;

        /// <summary>
        /// Asset names are relative to the content root. arwellidle is loaded from the PNJ folder
        /// instead of Sprites.
        /// </summary>
        public Animations(ContentManager Content)
        {
            walk = Content.Load<Texture2D>("Sprites//walk");
            idle = Content.Load<Texture2D>("Sprites//idle");
            crouch = Content.Load<Texture2D>("Sprites//crouch");
            jump1 = Content.Load<Texture2D>("Sprites//jump1");
            jump2 = Content.Load<Texture2D>("Sprites//jump2");
            death = Content.Load<Texture2D>("Sprites//dead");
            win = Content.Load<Texture2D>("Sprites//win");
            push = Content.Load<Texture2D>("Sprites//push");
            crache = Content.Load<Texture2D>("Sprites//crache");

            wiwiwalk = Content.Load<Texture2D>("Sprites//wiwiwalk");
            wiwiidle = Content.Load<Texture2D>("Sprites//wiwiidle");
            wiwicrouch = Content.Load<Texture2D>("Sprites//wiwicrouch");
            wiwijump1 = Content.Load<Texture2D>("Sprites//wiwijump1");
            wiwijump2 = Content.Load<Texture2D>("Sprites//wiwijump2");
            wiwideath = Content.Load<Texture2D>("Sprites//wiwidead");

            arwellwalk = Content.Load<Texture2D>("Sprites//arwellwalk");
            arwellidle = Content.Load<Texture2D>("PNJ//PNJ2");

            wagon = Content.Load<Texture2D>("Sprites//wagonsprite");
            wagondeath = Content.Load<Texture2D>("Sprites//wagondeath");

            // Resets the static blink state, so building a new Animations restarts the blink from
            // the tinted phase.
            invincibleState = 1;
            invincibleTimer = 10;
        }

        #region DrawAnimatedEntity
        public static void DrawAnimatedEntity(SpriteBatch spriteBatch, GameObject Entity, bool isplayer, Gestion jeu)
        {
            // Screen position is the world position minus the camera origin, so x 500 with startX
            // 320 draws at 180.
            Entity.position.X = Entity.x - Map.startX;
            Entity.position.Y = Entity.y - Map.startY;
            // Advances one animation frame once the per-entity timer has run down.
            if (Entity.frameTimer <= 0)
            {
                // The delay is 8 minus the integer part of velocity divided by 2, so velocity 6.7
                // gives 6 / 2 = 3 and a delay of 5. Faster entities therefore animate faster. A
                // stopped player keeps the full delay of 8. A velocity of 16 or more gives a delay
                // of 0 or less, which advances the frame on every call.
                if (!isplayer || !Entity.stopped)
                
                        Entity.frameTimer = 8 - (int)Entity.velocity / 2;
                
                else
                        Entity.frameTimer = 8;


                Entity.currentFrame++;
                // Wraps back to the first frame after the last one.
                if (Entity.currentFrame >= Entity.numberOfFrames)
                {
                    // When the crache flag is set, the frame still wraps to 0, and crachefini is
                    // also raised to mark that the sequence ran to its end.
                    if (!Entity.crache)
                        Entity.currentFrame = 0;
                    else
                    {
                        Entity.currentFrame = 0;
                        Entity.crachefini = true;
                    }
                }
            }
            // Selects the current frame's column, so frame 3 of a 40-pixel-wide strip starts at x
            // 120.
            Rectangle sourceRectangle = new Rectangle(Entity.currentFrame * Entity.w, 0, Entity.w, Entity.h);
            // The timer runs from 10 down to -1 and then resets, so with a start value of 10 the
            // state flips on every 12th call.
            if (invincibleTimer < 0)
            {
                if (invincibleState == 1) invincibleState = 2;
                else invincibleState = 1;
                invincibleTimer = 10;
            }
            else
                invincibleTimer--;

            // Only the player is tinted, and only while jeu.invincible is 1 and the blink is in
            // state 1. In every other case it is drawn White, so the two colours alternate.
            if (isplayer && jeu.invincible == 1 && invincibleState == 1)
            {
                // A face value of 0 draws the frame as stored, and any other value mirrors it
                // horizontally.
                if (Entity.face == 0)
                    spriteBatch.Draw(Entity.sprite, Entity.position, sourceRectangle, Color.Salmon, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                else
                {
                    spriteBatch.Draw(Entity.sprite, Entity.position, sourceRectangle, Color.Salmon, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                }
            }
            else
            {
                if (Entity.face == 0)
                    spriteBatch.Draw(Entity.sprite, Entity.position, sourceRectangle, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                else
                {
                    spriteBatch.Draw(Entity.sprite, Entity.position, sourceRectangle, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                }
            }
            // The decrement runs after the timer is reset in the same call, so a delay of 8 holds
            // each frame for 8 calls.
            Entity.frameTimer--;
        }
        #endregion

        #region DrawFollowers
        /// <summary>
        /// Followers reuse the player's currentFrame, state and face, so they animate and turn in
        /// step with the player. positionFollowers must hold at least 11 entries because indices 0,
        /// 8 and 10 are read.
        /// </summary>
        public static void DrawFollowers(SpriteBatch spriteBatch, GameObject player, bool isplayer, Gestion jeu, Animations animation)
        {
            // With Calbedex controlled, the follower at positionFollowers[0] uses the wiwi sheets
            // with 25x40 frames and is shifted 10 pixels down.
            if (jeu.persoControlle == Constantes.Calbedex)
            {
                // The frame column is currentFrame times 25, so frame 2 starts at x 50.
                Rectangle sourceRectangleWiwi = new Rectangle(player.currentFrame * 25, 0, 25, 40);
                // Only STAND selects the idle sheet, and every other player state uses the walk
                // sheet.
                if (player.state == Constantes.STAND)
                {
                    if (player.face == 0)
                        spriteBatch.Draw(animation.wiwiidle, new Vector2(player.positionFollowers[0].X - Map.startX, player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangleWiwi, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                    else
                    {
                        spriteBatch.Draw(animation.wiwiidle, new Vector2(player.positionFollowers[0].X - Map.startX, player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangleWiwi, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                    }
                }
                else
                {
                    if (player.face == 0)
                        spriteBatch.Draw(animation.wiwiwalk, new Vector2(player.positionFollowers[0].X - Map.startX, player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangleWiwi, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                    else
                    {
                        spriteBatch.Draw(animation.wiwiwalk, new Vector2(player.positionFollowers[0].X - Map.startX, player.positionFollowers[0].Y + 10 - Map.startY), sourceRectangleWiwi, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                    }
                }
            }
            else if (jeu.persoControlle == Constantes.Wiwi)
            {
                Rectangle sourceRectangleWell = new Rectangle(player.currentFrame * 40, 0, 40, 50);
                if (player.state == Constantes.STAND)
                {
                    if (player.face == 0)
                        spriteBatch.Draw(animation.idle, new Vector2(player.positionFollowers[0].X - Map.startX, player.positionFollowers[0].Y - 10 - Map.startY), sourceRectangleWell, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                    else
                    {
                        spriteBatch.Draw(animation.idle, new Vector2(player.positionFollowers[0].X - Map.startX, player.positionFollowers[0].Y - 10 - Map.startY), sourceRectangleWell, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                    }
                }
                else
                {
                    if (player.face == 0)
                        spriteBatch.Draw(animation.walk, new Vector2(player.positionFollowers[0].X - Map.startX, player.positionFollowers[0].Y - 10 - Map.startY), sourceRectangleWell, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                    else
                    {
                        spriteBatch.Draw(animation.walk, new Vector2(player.positionFollowers[0].X - Map.startX, player.positionFollowers[0].Y - 10 - Map.startY), sourceRectangleWell, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                    }
                }
            }
            // A switchPersos value of 2 adds a third character, drawn in addition to whichever
            // follower was drawn above.
            if (jeu.switchPersos == 2)
            {
                // X comes from history entry 8 and Y from entry 10, so this follower trails
                // further behind than the one at entry 0.
                Rectangle sourceRectangleArwell = new Rectangle(player.currentFrame * 40, 0, 40, 50);
                // No vertical offset is applied while Calbedex is controlled.
                if (jeu.persoControlle == Constantes.Calbedex)
                {
                    if (player.state == Constantes.STAND)
                    {
                        if (player.face == 0)
                            spriteBatch.Draw(animation.arwellidle, new Vector2(player.positionFollowers[8].X - Map.startX, player.positionFollowers[10].Y - Map.startY), sourceRectangleArwell, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                        else
                        {
                            spriteBatch.Draw(animation.arwellidle, new Vector2(player.positionFollowers[8].X - Map.startX, player.positionFollowers[10].Y - Map.startY), sourceRectangleArwell, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                        }
                    }
                    else
                    {
                        if (player.face == 0)
                            spriteBatch.Draw(animation.arwellwalk, new Vector2(player.positionFollowers[8].X - Map.startX, player.positionFollowers[10].Y - Map.startY), sourceRectangleArwell, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                        else
                        {
                            spriteBatch.Draw(animation.arwellwalk, new Vector2(player.positionFollowers[8].X - Map.startX, player.positionFollowers[10].Y - Map.startY), sourceRectangleArwell, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                        }
                    }
                }
                else
                {
                    if (player.state == Constantes.STAND)
                    {
                        if (player.face == 0)
                            spriteBatch.Draw(animation.arwellidle, new Vector2(player.positionFollowers[8].X - Map.startX, player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangleArwell, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                        else
                        {
                            spriteBatch.Draw(animation.arwellidle, new Vector2(player.positionFollowers[8].X - Map.startX, player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangleArwell, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                        }
                    }
                    else
                    {
                        if (player.face == 0)
                            spriteBatch.Draw(animation.arwellwalk, new Vector2(player.positionFollowers[8].X - Map.startX, player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangleArwell, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
                        else
                        {
                            spriteBatch.Draw(animation.arwellwalk, new Vector2(player.positionFollowers[8].X - Map.startX, player.positionFollowers[10].Y - 10 - Map.startY), sourceRectangleArwell, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.FlipHorizontally, 0);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
