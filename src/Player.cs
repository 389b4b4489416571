/*
 * Updates the playable character once per frame in one of three modes: the hero, Wiwi and the
 * wagon. Each mode's method runs the same sequence: expire timed invincibility, apply gravity and
 * input, handle jumps, check spikeballs, saws and rocks, then run the map pass. The methods share
 * state through the Gestion object (hearts, lives, invincibility, hazard counts, sound flags) and
 * the GameObject passed in, and change sprites through changeAnimation. A fatal hit sets thinkTime
 * to 1, so the countdown at the end of the same call reaches zero, runs playerDeath and removes
 * one life.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Calbedex
{
    /// <summary>
    /// Holds only static methods. All per-player state lives in the GameObject, Gestion, Sword and
    /// hazard arrays passed as arguments.
    /// </summary>
    class Player 
    {
        #region Updates
        /// <summary>
        /// Per-frame update for the hero. Hazard arrays are read from index 1 up to their counts in
        /// jeu, so index 0 is never used here.
        /// </summary>
        public static void Update(GameObject player, Gestion jeu, Input input, Animations playerAnimations, Sword sword, ContentManager Content, Plateformes[] plateformes, Spikeballs[] spikeballs, Map map, Sword[] fireballs, Saw[] saws, FallingRocks[] rocks, Menu menu)
        {
            // Restores the 50-pixel hero height every frame, because DoWiwi stores 40 and DoWagon
            // stores 50 in the same object.
            player.h = Constantes.HeroSpriteHeight;
            int i;


            // When both flags are set, both are cleared and the hero goes back to standing with
            // the idle strip, so the next frame starts from STAND.
            if (player.crache && player.crachefini)
            {
                player.crache = false;
                player.crachefini = false;
                player.state = Constantes.STAND;
                changeAnimation(playerAnimations.idle, player, 40);
            }

            // bonusTime holds the Environment.TickCount in milliseconds when the hit or bonus
            // started. Example: bonusTime 10000 ends super invincibility once TickCount passes
            // 21000 (SUPERBONUS 11000), or ordinary invincibility once it passes 13000 (BONUS
            // 3000).
            if (jeu.superInvincible == 1)
            {
                if (jeu.bonusTime + Constantes.SUPERBONUS < Environment.TickCount)
                {
                    jeu.invincible = 0;
                    jeu.superInvincible = 0;
                }
            }
            else
                if (jeu.invincible == 1)
                {
                    if (jeu.bonusTime + Constantes.BONUS < Environment.TickCount)
                    {
                        jeu.invincible = 0;
                    }
                }

            // A non-zero thinkTime means a fatal hit is pending, so movement, input and hazard
            // checks are skipped and only the countdown below runs.
            if (player.thinkTime == 0)
            {
                // Horizontal movement is rebuilt from zero each frame. Momentum is carried in
                // velocity, not in dirX.
                player.dirX = 0;

                // Wings lower gravity from 0.9 to 0.3 per frame. Falling from rest, the 15 cap is
                // reached after 17 frames without wings (0.9 × 17 = 15.3, clamped) and after 50
                // frames with wings.
                if (jeu.Ailes == 1)
                    player.dirY += 0.3f;
                else
                    player.dirY += Constantes.GravitySpeed;

                if (player.dirY >= Constantes.MaxFallSpeed)
                {
                    player.dirY = Constantes.MaxFallSpeed;
                }

                //input

                if (input.left)
                {
                    player.face = 0;
                }
                else
                    if (input.right)
                    {
                        player.face = 1;
                    }

                // Crouching needs ground contact and no horizontal input. Zeroing velocity means
                // the next walk starts again from a standstill.
                if ((input.down && player.onGround) && (!input.right && !input.left))
                {
                    if (player.state != Constantes.CROUCH)
                    {
                        player.state = Constantes.CROUCH;
                        player.velocity = 0;
                        changeAnimation(playerAnimations.crouch, player, 40);
                    }
                }
                else if (input.left && !input.down)
                {
                    // Speed ramps by 0.2 per frame held. From 0 it reaches the cap of 6 after 30
                    // frames, and dirX then moves 6 pixels that frame.
                    player.velocity += 0.2f;

                    if (player.velocity >= Constantes.MaxPlayerVelocity)
                    {
                        player.velocity = Constantes.MaxPlayerVelocity;
                    }

                    player.dirX -= player.velocity;

                    // The walk strip is not set while stopped, which leaves the PUSH state chosen
                    // below in place.
                    if (player.state != Constantes.WALK && player.onGround && !player.stopped)
                    {
                        player.state = Constantes.WALK;
                        changeAnimation(playerAnimations.walk, player, 40);
                    }

                }
                else if (input.right && !input.down)
                {
                    player.velocity += 0.2f;

                    if (player.velocity >= Constantes.MaxPlayerVelocity)
                    {
                        player.velocity = Constantes.MaxPlayerVelocity;
                    }

                    player.dirX += player.velocity;

                    if (player.state != Constantes.WALK && player.onGround && !player.stopped)
                    {
                        player.state = Constantes.WALK;
                        changeAnimation(playerAnimations.walk, player, 40);
                    }
                }
                else
                    if ((!input.left && !input.right && !input.down) && player.onGround)
                    {
                        player.velocity = 0;

                        if (player.state != Constantes.STAND)
                        {
                            player.state = Constantes.STAND;
                            changeAnimation(playerAnimations.idle, player, 40);
                        }
                    }

                // Checked after the movement branches so that a blocked hero on the ground shows
                // the push strip instead of walk or idle.
                if (player.stopped)
                {
                    if (player.state != Constantes.PUSH && player.onGround)
                    {
                        player.state = Constantes.PUSH;
                        changeAnimation(playerAnimations.push, player, 40);
                    }
                }

                // A ground jump sets an upward speed of 15 once evolution is above zero, otherwise
                // 14. It also sets jump1, which marks the second jump as still available.
                if (input.A)
                {
                    if (player.onGround)
                    {
                        if (jeu.evolution > 0)
                            player.dirY = -15;
                        else
                            player.dirY = -14;

                        player.jump1 = true;
                        player.onGround = false;

                        if (jeu.son == 1)
                            jeu.jump_sound.Play();
                    }
                    else if (player.jump1 && !player.onGround)
                    {
                        // The mid-air second jump needs evolution of at least 3. Clearing jump1
                        // uses it up until the hero lands, when it is set again further down.
                        if (jeu.evolution >= 3)
                        {

                            player.dirY = -14;
                            player.jump1 = false;

                            if (jeu.son == 1)
                                jeu.jump_sound.Play();
                        }
                    }
                }

                // A warp result of 1 ends the level through playerWin. The up flag is cleared so
                // the door check is not repeated until the input sets it again.
                if (input.up)
                {

                    if (map.doWarpDoors(player) == 1)
                    {
                        playerWin(jeu, Content, player);
                    }

                    input.up = false;
                }



                // Switching characters shifts y by the 10-pixel height difference, keeping the
                // feet in place. Example: the hero at y 100 with height 50 has feet at 150; Wiwi
                // at y 110 with height 40 also has feet at 150.
                if (input.Y)
                {
                    if (jeu.switchPersos >= 1)
                    {
                        if (jeu.persoControlle == Constantes.Calbedex)
                        {
                            jeu.persoControlle = Constantes.Wiwi;
                            player.y += 10;
                        }
                        else
                        {
                            jeu.persoControlle = Constantes.Calbedex;
                            player.y -= 10;
                        }
                    }
                }



                // In the air, jump1 still set means the first jump is in progress (JUMP strip);
                // cleared means the second jump was used (JUMP2 strip).
                if (!player.onGround)
                {

                    if (player.jump1)
                    {
                        if (player.state != Constantes.JUMP)
                        {
                            player.state = Constantes.JUMP;
                            changeAnimation(playerAnimations.jump1, player, 40);
                        }
                    }
                    else
                        if (!player.jump1)
                        {
                            if (player.state != Constantes.JUMP2)
                            {
                                player.state = Constantes.JUMP2;
                                changeAnimation(playerAnimations.jump2, player, 40);
                            }
                        }
                }


                // Landing restores the second jump for the next airborne phase.
                if (player.onGround)
                {
                    player.jump1 = true;
                }

                // Overlap uses collide3. Each touching spikeball knocks the hero up at speed 8,
                // but hearts are lost only while invincible is 0, so several spikeballs in one
                // frame cost one heart.
                if (jeu.nombreSpikeballs > 0)
                {
                    for (i = 1; i <= jeu.nombreSpikeballs; i++)
                    {

                        if (collide3(player, spikeballs[i]) == 1)
                        {
                            player.dirY = -8;

                            if (jeu.invincible == 0)
                            {
                                jeu.invincible = 1;
                                jeu.coeurs--;
                                
                                if (jeu.son == 1)
                                    jeu.hurt_sound.Play();

                                if (jeu.vibrations)
                                    jeu.AddVibrations(5, 20);

                                // Restarting bonusTime starts the 3000 ms invincibility window
                                // checked at the top of the next frames.
                                jeu.bonusTime = Environment.TickCount;

                                // Hearts are clamped at 0, and thinkTime 1 is decremented to 0
                                // later in this same call, which triggers playerDeath.
                                if (jeu.coeurs <= 0)
                                {
                                    jeu.coeurs = 0;
                                    player.thinkTime = 1;
                                }
                            }
                        }
                    }
                }

                // Same damage rule as spikeballs, with a weaker knockback of 4.
                if (jeu.nombreSaws > 0)
                {
                    for (i = 1; i <= jeu.nombreSaws; i++)
                    {
                        if (collideSaw(player, saws[i]) == 1)
                        {
                            player.dirY = -4;

                            if (jeu.invincible == 0)
                            {
                                jeu.invincible = 1;
                                jeu.coeurs--;

                                if (jeu.son == 1)
                                    jeu.hurt_sound.Play();

                                if (jeu.vibrations)
                                    jeu.AddVibrations(5, 20);

                                jeu.bonusTime = Environment.TickCount;

                                if (jeu.coeurs <= 0)
                                {
                                    jeu.coeurs = 0;
                                    player.thinkTime = 1;
                                }
                            }
                        }
                    }
                }

                // A falling rock kills outright, whatever the invincibility state or hearts. A
                // resting rock acts as a wall instead.
                if (jeu.nombreRocks > 0)
                {
                    for (i = 1; i <= jeu.nombreRocks; i++)
                    {
                        if (collideRocks(player, rocks[i]) == 1 && rocks[i].isFalling)
                        {
                            if (jeu.son == 1)
                                jeu.hurt_sound.Play();

                            jeu.coeurs = 0;
                            player.thinkTime = 1;

                        }
                        else if (collideRocks(player, rocks[i]) == 1 && !rocks[i].isFalling)
                        {
                            // The hero is moved to the side it was approaching from, using face:
                            // facing right (1) puts its right edge on the rock's left edge, and
                            // facing left puts its left edge on the rock's right edge.
                            if (player.face == 1)
                                player.x = rocks[i].x - player.w;
                            else
                                player.x = rocks[i].x + rocks[i].w;
                        }
                    }
                }

                // Runs once dirX and dirY are final for the frame. The view then scrolls, followed
                // by the background.
                Map.checkEntityToMap(player, jeu, Content, plateformes, menu);
                Map.doScrolling(player);
                map.scrollBackground(player);
            }

            // Counts down a pending death. Reaching zero swaps in the death strip and takes one
            // life, once per fatal hit because thinkTime stays 0 afterwards.
            if (player.thinkTime > 0)
            {
                player.thinkTime -= 1;

                if (player.thinkTime == 0)
                {
                    playerDeath(player, jeu, playerAnimations, sword);
                    jeu.vies--;
                }
            }
        }

        /// <summary>
        /// Shifts the recorded follower positions along the positionFollowers array by one slot
        /// each frame, then writes the current player position into the array.
        /// </summary>
        public static void DoFollowers(GameObject player, Gestion jeu, Input input, ContentManager Content, Plateformes[] plateforme)
        {

            int compteur;

            // Recomputed every frame: true when any platform from index 1 to nombrePlateformes
            // reports player_dessus as 1.
            jeu.onPlatform = false;

            if (jeu.nombrePlateformes > 0)
            {
                for (compteur = 1; compteur <= jeu.nombrePlateformes; compteur++)
                {
                    if (plateforme[compteur].player_dessus == 1)
                        jeu.onPlatform = true;
                }
            }

            if (jeu.onPlatform)
            {
                // While riding a platform, the shifted entries take the player's current y instead
                // of the older ones, so the followers stay level with the player as the platform
                // moves.
                for (compteur = 0; compteur < 49; compteur++)
                {
                    player.positionFollowers[compteur].X = player.positionFollowers[compteur + 1].X;
                    player.positionFollowers[compteur].Y = player.y;

                }
            }
            else
            {
                for (compteur = 0; compteur < 49; compteur++)
                {
                    player.positionFollowers[compteur].X = player.positionFollowers[compteur + 1].X;
                    player.positionFollowers[compteur].Y = player.positionFollowers[compteur + 1].Y;
                }
            }

            player.positionFollowers[15].X = player.x;
            player.positionFollowers[15].Y = player.y;

        }

        #endregion

        #region Collide detection

        /// <summary>
        /// Axis-aligned box overlap test returning 1 or 0. Touching edges do not count: player.x
        /// 100 with width 40 against a spikeball at x 140 gives 140 &lt;= 140 and returns 0.
        /// collideSaw and collideRocks use the same rule.
        /// </summary>
        public static int collide3(GameObject player, Spikeballs spikeball)
        {
            if (player.x >= spikeball.x + spikeball.w)
                return 0;
            if (player.x + player.w <= spikeball.x)
                return 0;
            if (player.y >= spikeball.y + spikeball.h)
                return 0;
            if (player.y + player.h <= spikeball.y)
                return 0;
            return 1;
        }

        public static int collideSaw(GameObject player, Saw saw)
        {
            if (player.x >= saw.x + saw.w)
                return 0;
            if (player.x + player.w <= saw.x)
                return 0;
            if (player.y >= saw.y + saw.h)
                return 0;
            if (player.y + player.h <= saw.y)
                return 0;
            return 1;
        }

        public static int collideRocks(GameObject player, FallingRocks rock)
        {
            if (player.x >= rock.x + rock.w)
                return 0;
            if (player.x + player.w <= rock.x)
                return 0;
            if (player.y >= rock.y + rock.h)
                return 0;
            if (player.y + player.h <= rock.y)
                return 0;
            return 1;
        }

        #endregion

        #region Player management

        /// <summary>
        /// Swaps the sprite strip and sets the frame width. The frame count is the strip width
        /// divided by that width, using integer division: a 320-pixel strip at 40 gives 8 frames.
        /// Resetting currentFrame keeps the index inside the new strip.
        /// </summary>
        public static void changeAnimation(Texture2D animation, GameObject entity, int width)
        {
            entity.sprite = animation;
            entity.w = width;
            entity.numberOfFrames = entity.sprite.Width / width;
            entity.currentFrame = 0;
        }

        /// <summary>
        /// Chooses the death strip from the controlled character: the hero at 40 pixels, Wiwi at
        /// 25, and anything else the wagon at 80. It then marks the player dead.
        /// </summary>
        public static void playerDeath(GameObject player, Gestion jeu, Animations playerAnimations, Sword sword)
        {
            if (jeu.persoControlle == Constantes.Calbedex)
                changeAnimation(playerAnimations.death, player, 40);
            else
                if (jeu.persoControlle == Constantes.Wiwi)
                    changeAnimation(playerAnimations.wiwideath, player, 25);
                else
                    changeAnimation(playerAnimations.wagondeath, player, 80);

            // Turns off the sword so it is not active on a dead player.
            sword.active = 0;
            player.alive = false;
            player.timer = 100;

            // Music is stopped before the death sound plays, and only when sound is enabled.
            if (jeu.son == 1)
                MediaPlayer.Stop();
            if (jeu.son == 1)
                jeu.death_sound.Play();
        }

        /// <summary>
        /// Clears the per-level hazard and platform counts so the map load can refill the arrays
        /// from index 1. Unlike reinitPlayer, it does not touch position, hearts or animation.
        /// </summary>
        public static void initPlayer(ContentManager Content, Gestion jeu, GameObject player, Sword sword, Animations playerAnimations, Lights lumiere)
        {
            sword.nombreFireballs = 0;

            jeu.nombrePlateformes = 0;
            jeu.nombreSpikeballs = 0;
            jeu.nombreSaws = 0;
            jeu.nombreRocks = 0;
            jeu.plateforme_tombante = Constantes.PLATEFORME_FALLING_TIME;

            jeu.onfirewater = jeu.onwater = jeu.firesplashactive = jeu.splashactive = 0;

            jeu.speed = 1;
            player.thinkTime = 0;

        }

        /// <summary>
        /// Restarts the player at the stored spawn point with full hearts, zero movement, facing
        /// right and the walk strip. It also clears the same counts as initPlayer.
        /// </summary>
        public static void reinitPlayer(ContentManager Content, Gestion jeu, GameObject player, Sword sword, Animations playerAnimations, Lights lumiere)
        {
            player.x = player.beginx;
            player.y = player.beginy;
            // savex and savey are set one pixel below x and y.
            player.savex = player.x - 1;
            player.savey = player.y - 1;
            player.dirX = player.dirY = 0;

            sword.nombreFireballs = 0;

            jeu.nombrePlateformes = 0;
            jeu.nombreSpikeballs = 0;
            jeu.nombreSaws = 0;
            jeu.nombreRocks = 0;
            jeu.plateforme_tombante = Constantes.PLATEFORME_FALLING_TIME;

            jeu.onfirewater = jeu.onwater = jeu.firesplashactive = jeu.splashactive = 0;

            jeu.speed = 1;

            // Hearts are refilled to coeursMax, while lives in jeu.vies are left unchanged.
            jeu.coeurs = jeu.coeursMax;
            player.thinkTime = 0;

            player.velocity = 3;
            player.face = 1;
            player.h = Constantes.HeroSpriteHeight;

            changeAnimation(playerAnimations.walk, player, 40);

            jeu.norespawn = false;

        }

        #endregion

        #region Wings display

        public static void drawWings(GameObject player, Gestion jeu, SpriteBatch spriteBatch, int startX, int startY)
        {
            int a;
            int b;

            if (jeu.Ailes == 1)
            {
                if (player.face == 1)
                {
                    a = (int)player.x - 5;
                    b = (int)player.y + 15;
                }
                else
                {
                    a = (int)player.x + 15;
                    b = (int)player.y + 15;
                }
            }
        }

        #endregion

        #region Calbedex utilities

        /// <summary>
        /// Applies one hit with the same invincibility, sound, vibration and death rules as the
        /// inline hazard checks. With direction 1, jumpHeight replaces the vertical speed as
        /// knockback.
        /// </summary>
        public static void playerHurt(Gestion jeu, GameObject player, int jump, int jumpHeight, int direction)
        {

            if (direction == 1)
                player.dirY = jumpHeight;

            if (jeu.invincible == 0)
            {
                jeu.invincible = 1;
                jeu.coeurs--;

                if (jeu.son == 1)
                    jeu.hurt_sound.Play();

                if (jeu.vibrations)
                    jeu.AddVibrations(5, 20);

                jeu.bonusTime = Environment.TickCount;

                if (jeu.coeurs <= 0)
                {
                    jeu.coeurs = 0;
                    player.thinkTime = 1;
                }
            }
        }

        #endregion

        #region Wiwi utilities

        /// <summary>
        /// Only raises the win flag in jeu; this method does nothing else on a win.
        /// </summary>
        public static void playerWin(Gestion jeu, ContentManager Content, GameObject player)
        {
            jeu.win = 1;
        }

        #endregion    

        #region Update Wiwi

        /// <summary>
        /// Per-frame update for Wiwi. It follows the hero's sequence with a 25-pixel strip, a fixed
        /// speed instead of acceleration, and jumps that depend on botte and wings. Rocks and the
        /// death countdown are checked even while thinkTime is non-zero.
        /// </summary>
        public static void DoWiwi(GameObject player, Gestion jeu, Input input, Animations playerAnimations, Sword sword, ContentManager Content, Plateformes[] plateformes, Spikeballs[] spikeballs, Map map, Saw[] saws, FallingRocks[] rocks, Menu menu)
        {
            player.h = Constantes.WiwiSpriteHeight;
            int i;

            if (jeu.superInvincible == 1)
            {
                if (jeu.bonusTime + Constantes.SUPERBONUS < Environment.TickCount)
                {
                    jeu.invincible = 0;
                    jeu.superInvincible = 0;
                }
            }
            else
                if (jeu.invincible == 1)
                {
                    if (jeu.bonusTime + Constantes.BONUS < Environment.TickCount)
                    {
                        jeu.invincible = 0;
                    }
                }

            if (player.thinkTime == 0)
            {
                player.dirX = 0;

                if (jeu.Ailes == 1)
                    player.dirY += 0.3f;
                else
                    player.dirY += Constantes.GravitySpeed;

                if (player.dirY >= Constantes.MaxFallSpeed)
                {
                    player.dirY = Constantes.MaxFallSpeed;
                }

                // Speed is fixed at 5 every frame and scaled by jeu.speed below. With jeu.speed 1,
                // Wiwi moves 5 pixels per frame at once, with no ramp-up.
                player.velocity = 5;

                //input

                if (input.left)
                {
                    player.face = 0;
                }
                else
                    if (input.right)
                    {
                        player.face = 1;
                    }

                if ((input.down && player.onGround) && (!input.right && !input.left))
                {
                    if (player.state != Constantes.CROUCH)
                    {
                        player.state = Constantes.CROUCH;
                        changeAnimation(playerAnimations.wiwicrouch, player, 25);
                    }
                }
                else if (input.left && !input.down)
                {
                    player.dirX -= player.velocity * jeu.speed;

                    if (player.state != Constantes.WALK && player.onGround)
                    {
                        player.state = Constantes.WALK;
                        changeAnimation(playerAnimations.wiwiwalk, player, 25);
                    }
                }
                else if (input.right && !input.down)
                {
                    player.dirX += player.velocity * jeu.speed;

                    if (player.state != Constantes.WALK && player.onGround)
                    {
                        player.state = Constantes.WALK;
                        changeAnimation(playerAnimations.wiwiwalk, player, 25);
                    }
                }
                else
                    if ((!input.left && !input.right && !input.down) && player.onGround)
                    {
                        if (player.state != Constantes.STAND)
                        {
                            player.state = Constantes.STAND;
                            changeAnimation(playerAnimations.wiwiidle, player, 25);
                        }
                }

                // With wings, every A press while y is above -100 gives a small upward push and
                // keeps Wiwi airborne, so holding A lets Wiwi fly instead of jump.
                if (input.A)
                {
                    if (jeu.Ailes == 1)
                    {
                        if (player.y > -100)
                        {

                            if (player.velocity == 3)
                                player.dirY = -2;
                            else
                                player.dirY = -4;
                        }
                        player.jump1 = true;
                        player.onGround = false;
                    }
                    else
                        if (player.onGround)
                        {
                            // Jump strength grows by 2 per botte: botte 0 gives 14, and botte 1
                            // gives 16.
                            player.dirY = -14 - jeu.botte * 2;
                            player.jump1 = true;
                            player.onGround = false;

                            if (jeu.son == 1)
                                jeu.jump_sound.Play();


                        }
                        else if (player.jump1 && !player.onGround)
                        {
                            // Wiwi's second jump needs no evolution level, unlike the hero's. It
                            // uses the same botte-based strength.
                            player.dirY = -14 - jeu.botte * 2;
                            player.jump1 = false;

                            if (jeu.son == 1)
                                jeu.jump_sound.Play();
                        }
                }

                if (input.up)
                {

                    if (map.doWarpDoors(player) == 1)
                    {
                        playerWin(jeu, Content, player);
                    }

                    input.up = false;
                }

                if (input.Y)
                {
                    if (jeu.switchPersos >= 1)
                    {
                        if (jeu.persoControlle == Constantes.Calbedex)
                        {
                            jeu.persoControlle = Constantes.Wiwi;
                            player.y += 10;
                        }
                        else
                        {
                            jeu.persoControlle = Constantes.Calbedex;
                            player.y -= 10;
                        }
                    }
                }

                if (!player.onGround)
                {

                    if (player.jump1)
                    {
                        if (player.state != Constantes.JUMP)
                        {
                            player.state = Constantes.JUMP;
                            changeAnimation(playerAnimations.wiwijump1, player, 25);
                        }
                    }
                    else
                        if (!player.jump1)
                        {
                            if (player.state != Constantes.JUMP2)
                            {
                                player.state = Constantes.JUMP2;
                                changeAnimation(playerAnimations.wiwijump2, player, 25);
                            }
                        }
                }

                if (player.onGround)
                {
                    player.jump1 = true;
                }

                if (jeu.nombreSpikeballs > 0)
                {
                    for (i = 1; i <= jeu.nombreSpikeballs; i++)
                    {

                        if (collide3(player, spikeballs[i]) == 1)
                        {
                            player.dirY = -8;

                            if (jeu.invincible == 0)
                            {
                                jeu.invincible = 1;
                                jeu.coeurs--;

                                if (jeu.son == 1)
                                    jeu.hurt_sound.Play();

                                if (jeu.vibrations)
                                    jeu.AddVibrations(5, 20);

                                jeu.bonusTime = Environment.TickCount;

                                if (jeu.coeurs <= 0)
                                {
                                    jeu.coeurs = 0;
                                    player.thinkTime = 1;
                                }
                            }
                        }
                    }
                }

                if (jeu.nombreSaws > 0)
                {
                    for (i = 1; i <= jeu.nombreSaws; i++)
                    {
                        if (collideSaw(player, saws[i]) == 1)
                        {
                            player.dirY = -4;

                            if (jeu.invincible == 0)
                            {
                                jeu.invincible = 1;
                                jeu.coeurs--;

                                if (jeu.son == 1)
                                    jeu.hurt_sound.Play();

                                if (jeu.vibrations)
                                    jeu.AddVibrations(5, 20);

                                jeu.bonusTime = Environment.TickCount;

                                if (jeu.coeurs <= 0)
                                {
                                    jeu.coeurs = 0;
                                    player.thinkTime = 1;
                                }
                            }
                        }
                    }
                }

                Map.checkEntityToMap(player, jeu, Content, plateformes, menu);
                Map.doScrolling(player);
            }

            // Placed outside the thinkTime check, so a falling rock can still reset the hearts and
            // thinkTime while a death is already pending.
            if (jeu.nombreRocks > 0)
            {
                for (i = 1; i <= jeu.nombreRocks; i++)
                {
                    if (collideRocks(player, rocks[i]) == 1 && rocks[i].isFalling)
                    {
                        if (jeu.son == 1)
                            jeu.hurt_sound.Play();

                        jeu.coeurs = 0;
                        player.thinkTime = 1;

                    }
                    else if (collideRocks(player, rocks[i]) == 1 && !rocks[i].isFalling)
                    {
                        if (player.face == 1)
                            player.x = rocks[i].x - player.w;
                        else
                            player.x = rocks[i].x + rocks[i].w;
                    }
                }
            }

            if (player.thinkTime > 0)
            {
                player.thinkTime -= 1;

                if (player.thinkTime == 0)
                {
                    playerDeath(player, jeu, playerAnimations, sword);
                    jeu.vies--;
                }
            }
        }
        #endregion

        #region Update Wagon

        /// <summary>
        /// Per-frame update for the wagon. It moves right on its own, input only changes its speed,
        /// and it has a single jump. It is otherwise checked against hazards like the other modes.
        /// </summary>
        public static void DoWagon(GameObject player, Gestion jeu, Input input, Animations playerAnimations, Sword sword, ContentManager Content, Plateformes[] plateformes, Spikeballs[] spikeballs, Map map, Saw[] saws, FallingRocks[] rocks, Menu menu)
        {
            player.h = 50;
            int i;

            // The first frame in this mode forces WALK, facing right, with the 80-pixel wagon
            // strip. Later frames keep it because the state is already WALK.
            if (player.state != Constantes.WALK)
            {
                player.state = Constantes.WALK;
                player.face = 1;
                changeAnimation(playerAnimations.wagon, player, 80);
            }

            if (jeu.superInvincible == 1)
            {
                if (jeu.bonusTime + Constantes.SUPERBONUS < Environment.TickCount)
                {
                    jeu.invincible = 0;
                    jeu.superInvincible = 0;
                }
            }
            else
                if (jeu.invincible == 1)
                {
                    if (jeu.bonusTime + Constantes.BONUS < Environment.TickCount)
                    {
                        jeu.invincible = 0;
                    }
                }

            if (player.thinkTime == 0)
            {
                player.dirX = 0;

                player.dirY += Constantes.GravitySpeed;

                if (player.dirY >= Constantes.MaxFallSpeed)
                {
                    player.dirY = Constantes.MaxFallSpeed;
                }

                player.velocity = 3;
                // Constant forward speed of 8 pixels per frame. Holding left gives 8 − 3 = 5, and
                // holding right gives 8 + 3 = 11, so the wagon never stops or reverses.
                player.dirX = Constantes.WagonSpeed;

                //input

                if (input.left)
                {
                    player.dirX -= player.velocity;
                }
                else if (input.right)
                {
                    player.dirX += player.velocity;
                }

                if (input.A)
                {
                    if (player.onGround)
                    {
                        // A stronger jump of 18, allowed only from the ground; nothing here sets a
                        // second jump.
                        player.dirY = -18;
                        player.onGround = false;

                        if (jeu.son == 1)
                            jeu.jump_sound.Play();
                    }
                }

                if (jeu.nombreSpikeballs > 0)
                {
                    for (i = 1; i <= jeu.nombreSpikeballs; i++)
                    {

                        if (collide3(player, spikeballs[i]) == 1)
                        {
                            player.dirY = -8;

                            if (jeu.invincible == 0)
                            {
                                jeu.invincible = 1;
                                jeu.coeurs--;

                                if (jeu.son == 1)
                                    jeu.hurt_sound.Play();

                                if (jeu.vibrations)
                                    jeu.AddVibrations(5, 20);

                                jeu.bonusTime = Environment.TickCount;

                                if (jeu.coeurs <= 0)
                                {
                                    jeu.coeurs = 0;
                                    player.thinkTime = 1;
                                }
                            }
                        }
                    }
                }

                if (jeu.nombreSaws > 0)
                {
                    for (i = 1; i <= jeu.nombreSaws; i++)
                    {
                        if (collideSaw(player, saws[i]) == 1)
                        {
                            player.dirY = -4;

                            if (jeu.invincible == 0)
                            {
                                jeu.invincible = 1;
                                jeu.coeurs--;

                                if (jeu.son == 1)
                                    jeu.hurt_sound.Play();

                                if (jeu.vibrations)
                                    jeu.AddVibrations(5, 20);

                                jeu.bonusTime = Environment.TickCount;

                                if (jeu.coeurs <= 0)
                                {
                                    jeu.coeurs = 0;
                                    player.thinkTime = 1;
                                }
                            }
                        }
                    }
                }

                Map.checkEntityToMap(player, jeu, Content, plateformes, menu);
                Map.doScrolling(player);
            }

            // As in DoWiwi, rock checks run even while a death is pending.
            if (jeu.nombreRocks > 0)
            {
                for (i = 1; i <= jeu.nombreRocks; i++)
                {
                    if (collideRocks(player, rocks[i]) == 1 && rocks[i].isFalling)
                    {
                        if (jeu.son == 1)
                            jeu.hurt_sound.Play();

                        jeu.coeurs = 0;
                        player.thinkTime = 1;

                    }
                    else if (collideRocks(player, rocks[i]) == 1 && !rocks[i].isFalling)
                    {
                        if (player.face == 1)
                            player.x = rocks[i].x - player.w;
                        else
                            player.x = rocks[i].x + rocks[i].w;
                    }
                }
            }

            if (player.thinkTime > 0)
            {
                player.thinkTime -= 1;

                if (player.thinkTime == 0)
                {
                    playerDeath(player, jeu, playerAnimations, sword);
                    jeu.vies--;
                }
            }
        }
        #endregion
    }
}
