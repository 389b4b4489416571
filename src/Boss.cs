/*
 * Runs the boss fights: initBoss writes the fight state shared on Gestion (type, stage, life, part
 * count, grace counter) and fills slots 1 to boss_parts of a GameObject array, leaving slot 0
 * alone. Once per update, doBoss routes by boss_type to a routine that moves the parts through
 * Map.checkMonsterToMap, resolves contact and sword hits, and counts down the boss's grace frames.
 * drawBoss draws the same slots. A defeat goes through bossExplode, and the fight ends when a
 * part's positive thinkTime counts down to zero. initBoss must run first, and the array needs at
 * least five entries because type 4 touches boss[4].
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace Calbedex
{
    /// <summary>
    /// Holds no state of its own; everything it reads or changes lives on the Gestion and
    /// GameObject instances passed in, so calls from different places act on the same fight.
    /// </summary>
    class Boss
    {
        /// <summary>
        /// Swaps an entity's sprite sheet and rebuilds its frame data, treating the texture as a
        /// horizontal strip of equal frames of the given width and the full texture height.
        /// </summary>
        public static void changeAnimation(Texture2D animation, GameObject entity, int width)
        {
            entity.sprite = animation;
            entity.w = width;
            entity.h = entity.sprite.Height;
            // Integer division: a 360-pixel-wide strip with width 120 gives 3 frames, and any
            // leftover pixels narrower than one frame are dropped.
            entity.numberOfFrames = entity.sprite.Width / entity.w;
            // Restarts the animation so a frame index from the old sheet can't point past the end
            // of the new one.
            entity.currentFrame = 0;
        }

        /// <summary>
        /// Sets the shared fight state for the given type and places the parts relative to (x, y).
        /// Types 1, 2, 3, 4 and 6 have a branch; for any other value only boss_exists, boss_type
        /// and boss_etape are set. Each branch loads its textures through Content and sets
        /// boss_parts, which doBoss and drawBoss use as the inclusive upper bound of slots to run
        /// and draw.
        /// </summary>
        public static void initBoss(Gestion jeu, GameObject[] boss, ContentManager Content, int x, int y, int type)
        {
            int i;
            // Stage 1 is the default; type 3 overwrites it below with its own stage count.
            jeu.boss_exists = 1;
            jeu.boss_type = type;
            jeu.boss_etape = 1;

            if (jeu.boss_type == 1)
            {
                jeu.boss_parts = 2;
                jeu.boss_life = 3;
                jeu.boss_invincible = 0;

                // savex and savey start one pixel off the real position because the movement
                // routines read savex == x as "the body stopped moving" and reverse it; matching
                // values here would trigger a turn on the very first update.
                boss[2].beginx = boss[2].x = x;
                boss[2].beginy = boss[2].y = y - 10;
                boss[2].savex = x + 1;
                boss[2].savey = y - 9;
                boss[2].jump1 = false;
                // For type 1, boss[2] is the moving body and boss[1] rides 20 pixels right and 60
                // pixels above it; doBoss1a re-applies this offset after every move.
                boss[1].x = (boss[2].x) + 20;
                boss[1].y = (boss[2].y) - 60;

                boss[2].dirX =  boss[2].dirY = 0;

                boss[2].velocity = 8;
                boss[2].thinkTime = 0;
                boss[2].face = 0;
                boss[2].direction = 1;
                boss[2].state = 1;
                // The body sheet is cut into 120-pixel frames and the rider's into 80-pixel
                // frames, so their w and h come from the textures rather than from constants.
                changeAnimation(Content.Load<Texture2D>("Boss//boss1"), boss[2], 120);
                changeAnimation(Content.Load<Texture2D>("Boss//boss1B"), boss[1], 80);
                // Starting both clocks at the current tick makes doBoss1a hold still for about
                // 2000 ms before the first step.
                boss[2].timer = boss[2].timer2 = Environment.TickCount;
            }
            else if (jeu.boss_type == 2)
            {
                jeu.boss_parts = 2;
                jeu.boss_life = 5;
                jeu.boss_invincible = 0;

                // Type 2 reverses the roles: boss[1] is the moving body and boss[2] is kept 320
                // pixels above it.
                boss[1].beginx = boss[1].x = x;
                boss[1].beginy = boss[1].y = y-60;
                boss[1].savex = x + 1;
                boss[1].savey = y - 59;

                boss[2].x = boss[1].x;
                boss[2].y = boss[1].y - 320;

                boss[1].jump1 = false;

                boss[1].dirX = boss[1].dirY = 0;
                // For type 2, velocity is not a speed. doBoss2 uses it as the number of idle
                // updates between speed changes, so 15 means one change every 16 updates.
                boss[1].velocity = 15;
                boss[1].thinkTime = 0;
                if (jeu.boss_type == 2)
                {
                    boss[1].face = 0;
                    boss[1].direction = 1;
                }
                else
                {
                    boss[1].face = (int)SpriteEffects.FlipHorizontally;
                    boss[1].direction = 2;
                }
                // state is set to 1 in every branch; this file never reads it.
                boss[1].state = 1;

                changeAnimation(Content.Load<Texture2D>("Boss//boss2"), boss[1], 50);
                changeAnimation(Content.Load<Texture2D>("Boss//boss2B"), boss[2], 50);

                // doBoss2 applies a speed change only on an update where timer is 0, so starting
                // at 0 makes the first change happen immediately.
                boss[1].timer = 0;
            }
            else if (jeu.boss_type == 3)
            {
                jeu.boss_parts = 3;
                // Type 3 counts its stage down from 3. doBoss3 lowers it each time boss_life runs
                // out and refills life to 3, so the whole fight takes 9 damaging hits.
                jeu.boss_etape = 3;
                jeu.boss_life = 3;
                jeu.boss_invincible = 0;

                // The loop runs inclusively from 1 to boss_parts (1 to 3), giving each part the
                // same start position and a tick-based timer.
                for (i = 1; i < jeu.boss_parts + 1; i++)
                {
                    boss[i].beginx = boss[i].x = x;
                    boss[i].beginy = boss[i].y = y - 60;
                    boss[i].savex = x + 1;
                    boss[i].savey = y - 59;
                    boss[i].jump1 = false;
                    boss[i].dirX = boss[i].dirY = 0;
                    boss[i].velocity = 4;
                    boss[i].thinkTime = 0;
                    boss[i].face = 0;
                    boss[i].direction = 1;
                    boss[i].state = 1;
                    boss[i].timer = Environment.TickCount;
                }

                // Two rock parts and the boss share one spawn point; doBoss3 later moves the
                // surviving parts down a slot as stages fall.
                changeAnimation(Content.Load<Texture2D>("Gestion//rock"), boss[1], 64);
                changeAnimation(Content.Load<Texture2D>("Gestion//rock"), boss[2], 64);
                changeAnimation(Content.Load<Texture2D>("Boss//boss3"), boss[3], 64);
            }
            else if (jeu.boss_type == 4)
            {
                // Type 4 starts with a single part. doBoss4 reads boss_parts == 1 as the signal to
                // fire a three-bullet volley using slots 2 to 4, which are prepared below.
                jeu.boss_parts = 1;
                jeu.boss_etape = 1;
                jeu.boss_life = 9;
                jeu.boss_invincible = 0;
                // timer here counts updates, not milliseconds: doBoss4 decrements it once per call
                // and swaps the armour phase when it reaches 0.
                boss[1].timer = 50;

                for (i = 1; i < jeu.boss_parts + 1; i++)
                {
                    boss[i].beginx = boss[i].x = x;
                    boss[i].beginy = boss[i].y = y - 48;
                    boss[i].savex = x + 1;
                    boss[i].savey = y - 47;
                    boss[i].jump1 = false;
                    boss[i].dirX = boss[i].dirY = 0;
                    boss[i].velocity = 4;
                    boss[i].thinkTime = 0;
                    boss[i].face = 0;
                    boss[i].direction = 1;
                    boss[i].state = 1;
                }

                // Slots 2 to 4 get bullet sprites now so their w and h are ready before doBoss4
                // first places them and tests them against the screen edge.
                changeAnimation(Content.Load<Texture2D>("Boss//boss1"), boss[1], 120);
                changeAnimation(Content.Load<Texture2D>("Gestion//bullet2"), boss[2], 16);
                changeAnimation(Content.Load<Texture2D>("Gestion//bullet2"), boss[3], 16);
                changeAnimation(Content.Load<Texture2D>("Gestion//bullet2"), boss[4], 16);
            }
            else if (jeu.boss_type == 6)
            {
                jeu.boss_parts = 1;
                jeu.boss_life = 5;
                jeu.boss_invincible = 0;
                jeu.boss_etape = 1;

                // limiteBasse and limiteHaute are the lowest and highest y the flying body bounces
                // between. monstres is the monster type passed to Monster.initMonster when the
                // boss summons.
                boss[1].limiteBasse = 80;
                boss[1].limiteHaute = 0;
                boss[1].monstres = 1;

                // With boss_parts at 1 this loop runs only for i = 1, so boss[2] gets no position
                // until doBoss6 launches it as a projectile.
                for (i = 1; i < jeu.boss_parts + 1; i++)
                {
                    boss[i].beginx = boss[i].x = x;
                    boss[1].beginy = boss[1].y = y;
                    boss[1].savex = x + 1;
                    boss[1].savey = y + 1;
                    boss[i].jump1 = false;
                    boss[i].dirX = boss[i].dirY = 0;
                    boss[i].velocity = 4;
                    boss[i].thinkTime = 0;
                    boss[i].face = 0;
                    boss[i].direction = 1;
                    boss[i].direction2 = 1;
                    boss[i].state = 1;
                    boss[i].timer = Environment.TickCount;
                }

                changeAnimation(Content.Load<Texture2D>("Boss//boss5"), boss[1], 80);
                // The projectile sheet is loaded now so boss[2].h is known for the off-screen test
                // in doBoss6.
                changeAnimation(Content.Load<Texture2D>("Boss//projectile"), boss[2], 15);

            }
        }

        /// <summary>
        /// Per-update entry point. It picks the routine for boss_type; type 1 also splits on
        /// boss_etape between the two-part routine (stage 1) and the single jumping routine (any
        /// other stage). Types not listed do nothing.
        /// </summary>
        public static void doBoss(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars, GameObject[] monsters, Particles explosion, GameTime gameTime)
        {
            if (jeu.boss_type == 1)
            {
                if (jeu.boss_etape == 1)
                {
                    doBoss1a(jeu, boss, Content, map, sword, player, stars, explosion, gameTime);
                }
                else
                {
                    doBoss1b(jeu, boss, Content, map, sword, player, stars);
                }
            }
            else if (jeu.boss_type == 2)
            {
                doBoss2(jeu, boss, Content, map, sword, player, stars, explosion, gameTime);
            }
            else if (jeu.boss_type == 3)
            {
                doBoss3(jeu, boss, Content, map, sword, player, stars, explosion, gameTime);
            }
            else if (jeu.boss_type == 4)
            {
                doBoss4(jeu, boss, Content, map, sword, player, stars, explosion, gameTime);
            }
            else if (jeu.boss_type == 5)
            {
                doBoss5(jeu, boss, Content, map, sword, player, stars);
            }
            else if (jeu.boss_type == 6)
            {
                doBoss6(jeu, boss, Content, map, sword, player, stars, monsters);
            }
        }

        /// <summary>
        /// First type-1 routine. The body walks at a constant speed until blocked, then shakes the
        /// screen, turns, and pauses about two seconds. Player contact either hurts the player or
        /// the boss, depending on what Monster.collide2 returns. The boss's grace counter and a
        /// thinkTime countdown on boss[1] end the fight.
        /// </summary>
        public static void doBoss1a(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars, Particles explosion, GameTime gameTime)
        {
            // A body that didn't move since the last step (savex == x after checkMonsterToMap) is
            // treated as having hit something. jump1 stops this from re-firing on each frame of
            // the pause, and it is cleared again only once movement resumes.
            if ((boss[2].savex == boss[2].x) && (boss[2].jump1 == false))
            {
                boss[2].timer = Environment.TickCount;
                boss[2].jump1 = true;
                shakeScreen(jeu);
                if (boss[2].direction == 1)
                {
                    boss[2].direction = 2;
                }
                else
                {
                    boss[2].direction = 1;
                }
            }
            // timer holds the tick of the last turn, so movement is skipped until more than 2000
            // ms have passed. For example, a turn at tick 10000 blocks movement until TickCount
            // reaches 10001 or more.
            if ((boss[2].thinkTime == 0) && (boss[2].timer + 2000 < Environment.TickCount))
            {
                if (boss[2].timer2 + 2000 < Environment.TickCount)
                {
                    boss[2].timer2 = Environment.TickCount;
                }
                boss[2].jump1 = false;
                // dirX is zeroed before the velocity is added, so horizontal speed never builds
                // up: it is exactly 8 pixels per step left or right. dirY, by contrast, keeps
                // gaining gravity up to MaxFallSpeed.
                boss[2].dirX = 0;
                boss[2].dirY += Constantes.GravitySpeed;

                if (boss[2].dirY >= Constantes.MaxFallSpeed)
                {
                    boss[2].dirY = Constantes.MaxFallSpeed;
                }

                // Direction 1 moves left with the unflipped sprite; direction 2 moves right with
                // the sprite mirrored.
                if (boss[2].direction == 1)
                {
                    boss[2].face = (int)SpriteEffects.None;
                }
                else if (boss[2].direction == 2)
                {
                    boss[2].face = (int)SpriteEffects.FlipHorizontally;
                }

                if (boss[2].direction == 1)
                {
                    boss[2].dirX -= boss[2].velocity;
                }
                else if (boss[2].direction == 2)
                {
                    boss[2].dirX += boss[2].velocity;
                }

                // The position is saved just before the map step so the stall test at the top of
                // the next call can compare against it.
                boss[2].savex = boss[2].x;
                boss[2].savey = boss[2].y;
                Map.checkMonsterToMap(boss[2], jeu, Content, stars);
                // The rider is re-attached only on updates where the body moved, so it stays with
                // the body during the two-second pause.
                boss[1].x = (boss[2].x) + 20;
                boss[1].y = (boss[2].y) - 60;
            }

            // Both parts are tested against the player, inclusively up to boss_parts.
            // Monster.collide2 is called again in the else-if, so a result of 2 needs the first
            // call to return something other than 1.
            for (int i = 1; i <= jeu.boss_parts; i++)
            {
                if (Monster.collide2(player, boss[i]) == 1)
                {
                    // The player is always bounced upward on contact, even during their own
                    // invincibility; only the heart loss is gated by jeu.invincible.
                    player.dirY = -8;
                    if (jeu.invincible == 0)
                    {
                        jeu.invincible = 1;
                        jeu.coeurs--;
                        if (jeu.son == 1)
                            jeu.hurt_sound.Play();
                        if (jeu.vibrations)
                            jeu.AddVibrations(5, 20);
                        // bonusTime records when the hit happened in ticks; this file only sets
                        // it.
                        jeu.bonusTime = Environment.TickCount;
                        if (jeu.coeurs <= 0)
                        {
                            jeu.coeurs = 0;
                            // Hearts are clamped at 0, and player.thinkTime = 1 is the death
                            // signal handed to the player code.
                            player.thinkTime = 1;
                        }
                    }
                }
                else if (Monster.collide2(player, boss[i]) == 2)
                {
                    if (jeu.boss_invincible == 0)
                    {
                        // Sets 60 grace updates during which further hits are ignored. The counter
                        // drops by one per call at the end of this method.
                        jeu.boss_invincible = 60;
                        if (jeu.vibrations)
                            jeu.AddVibrations(5, 20);
                        jeu.boss_life--;
                        // The explosion is placed at the rider's x, or 100 pixels to its right,
                        // depending on boss[1].direction.
                        if (boss[1].direction == 1)
                            explosion.AddExplosion((int)boss[1].x, (int)boss[1].y, 8, 30, 1000, gameTime);
                        else
                            explosion.AddExplosion((int)boss[1].x + 100, (int)boss[1].y, 8, 30, 1000, gameTime);
                        if (jeu.son == 1)
                            jeu.destroy_sound.Play();
                        if (jeu.boss_life <= 0)
                        {
                            jeu.boss_life = 0;
                            // death = 1 marks this explosion as the end of the fight rather than a
                            // move to the next stage.
                            bossExplode(jeu, (int)boss[1].x, (int)boss[1].y, boss[1].w, boss[1].h, 1);
                        }
                    }
                }
            }


            if (jeu.boss_invincible > 0)
                jeu.boss_invincible--;

            // A positive thinkTime on boss[1] acts as a frame countdown. On the update where it
            // reaches 0 the boss is removed and closeDoors is raised; a value of 0 means no
            // countdown is running.
            if (boss[1].thinkTime > 0)
            {
                boss[1].thinkTime--;
                if (boss[1].thinkTime == 0)
                {
                    jeu.boss_exists = 0;
                    jeu.closeDoors = true;
                }
            }
        }


        /// <summary>
        /// Second type-1 routine: boss[1] alone patrols, hops whenever it lands, takes damage only
        /// from the active sword, and hurts the player on any contact.
        /// </summary>
        public static void doBoss1b(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars)
        {
            // Without the jump1 gate or a timed pause used in doBoss1a, a stall reverses direction
            // on the very next update.
            if (boss[1].savex == boss[1].x)
            {
                if (boss[1].direction == 1)
                {
                    boss[1].direction = 2;
                }
                else
                {
                    boss[1].direction = 1;
                }
            }
            if (boss[1].thinkTime == 0)
            {
                boss[1].dirX = 0;
                boss[1].dirY += Constantes.GravitySpeed;

                if (boss[1].dirY >= Constantes.MaxFallSpeed)
                {
                    boss[1].dirY = Constantes.MaxFallSpeed;
                }

                if (boss[1].direction == 1)
                {
                    boss[1].face = (int)SpriteEffects.None;
                }
                else if (boss[1].direction == 2)
                {
                    boss[1].face = (int)SpriteEffects.FlipHorizontally;
                }

                if (boss[1].direction == 1)
                {
                    // Horizontal speed is derived from boss[2].velocity: with the type-1 setup of
                    // 8, this gives 8 - 6 = 2 pixels per step.
                    boss[1].dirX -= (boss[2].velocity - 6);
                }
                else if (boss[1].direction == 2)
                {
                    boss[1].dirX += (boss[2].velocity - 6);
                }

                // Each landing launches a new hop of -14, so the boss bounces continuously while
                // walking.
                if (boss[1].onGround)
                {
                    boss[1].dirY = -14;
                }

                boss[1].savex = boss[1].x;
                boss[1].savey = boss[1].y;
                Map.checkMonsterToMap(boss[1], jeu, Content, stars);
            }

            // Only the sword can hurt this form; Monster.collide returning 1 counts as a hit.
            if (sword.active == 1)
            {
                if (Monster.collide(boss[1], sword) == 1)
                {
                    if (jeu.boss_invincible == 0)
                    {
                        // The 120-update grace is twice the 60 used by the contact-damage
                        // routines.
                        jeu.boss_invincible = 120;
                        if (jeu.vibrations)
                            jeu.AddVibrations(5, 20);
                        jeu.boss_life--;
                        // The star burst is offset 40 pixels right when the boss is facing
                        // direction 2.
                        if (boss[1].direction == 1)
                            stars.setdead(jeu, (int)boss[1].x, (int)boss[1].y, 2);
                        else
                            stars.setdead(jeu, (int)boss[1].x + 40, (int)boss[1].y, 2);
                        if (jeu.boss_life <= 0)
                        {
                            jeu.boss_life = 0;
                            bossExplode(jeu, (int)boss[1].x, (int)boss[1].y, boss[1].w, boss[1].h, 1);
                        }
                    }
                }
            }

            // Grace drops before the contact loop, so a hit sets 120 and it has already fallen to
            // 119 by the end of the same call.
            if (jeu.boss_invincible > 0)
                jeu.boss_invincible--;

            // Every part touching the player hurts them here; there is no branch where the player
            // damages the boss by contact.
            for (int i = 1; i <= jeu.boss_parts; i++)
            {
                if (Monster.collide2(player, boss[i]) == 1)
                {
                    player.dirY = -10;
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

            // Same end-of-fight countdown as doBoss1a: raises closeDoors once thinkTime on boss[1]
            // reaches 0.
            if (boss[1].thinkTime > 0)
            {
                boss[1].thinkTime--;
                if (boss[1].thinkTime == 0)
                {
                    jeu.boss_exists = 0;
                    jeu.closeDoors = true;
                }
            }
        }

        /// <summary>
        /// Type 2: boss[1] drifts inside a box by nudging its speed by 1 at fixed intervals and
        /// reversing each axis at the box edges, while boss[2] stays 320 pixels above it. Damage is
        /// handled only for boss[1] by doCollisionOnePart.
        /// </summary>
        public static void doBoss2(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars, Particles explosion, GameTime gameTime)
        {
            // The horizontal box runs from 192 to 352 (12*16 and 22*16). Left of 192 the target
            // becomes right (1); right of 352 it becomes left (0). Inside the box the last
            // direction is kept.
            if (boss[1].x < 12*16)
            {
                boss[1].direction = 1;
            }
            else if (boss[1].x > 22*16)
            {
                boss[1].direction = 0;
            }

            // The vertical box runs from 160 to 224. Above 160 (smaller y) the target becomes down
            // (3); below 224 it becomes up (2).
            if (boss[1].y < 10*16)
            {
                boss[1].direction2 = 3;
            }
            else if (boss[1].y > 14*16)
            {
                boss[1].direction2 = 2;
            }

            // dirX and dirY are never reset here, so each nudge adds to the running speed. After a
            // reversal, the speed first winds down and then builds the other way, which gives a
            // swinging path.
            if (boss[1].timer == 0)
            {
                if (boss[1].direction == 0)
                {
                    boss[1].dirX -= 1f;
                }
                else if (boss[1].direction == 1)
                {
                    boss[1].dirX += 1f;
                }

                if (boss[1].direction2 == 2)
                {
                    boss[1].dirY -= 1f;
                }
                else if (boss[1].direction2 == 3)
                {
                    boss[1].dirY += 1f;
                }
                boss[1].timer++;
            }
            else
            {
                // Counter trace with velocity 15: a nudge happens at timer 0 and sets timer to 1.
                // The next updates step it from 1 up to 16, and 16 > 15 resets it to 0. That is
                // one nudge every 16 updates.
                boss[1].timer++;
                if (boss[1].timer > boss[1].velocity)
                    boss[1].timer = 0;
            }

            // The position is saved on every update, even without a nudge, so checkMonsterToMap
            // always has an up-to-date previous position.
            boss[1].savex = boss[1].x;
            boss[1].savey = boss[1].y;
            Map.checkMonsterToMap(boss[1], jeu, Content, stars);

            // The top part is placed after the move, so it matches the body's final position for
            // this update.
            boss[2].x = boss[1].x;
            boss[2].y = (boss[1].y) - 320;

            // Only boss[1] is checked for contact, so touching boss[2] has no effect.
            doCollisionOnePart(jeu, boss, Content, map, sword, player, stars, explosion, gameTime);
        }

        /// <summary>
        /// General contact handler for every part up to boss_parts: result 1 hurts the player,
        /// result 2 hurts the boss and shows an explosion at that part.
        /// </summary>
        public static void doCollisionMerePart(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars, Particles explosion, GameTime gameTime)
        {
            for (int i = 1; i <= jeu.boss_parts; i++)
            {
                if (Monster.collide2(player, boss[i]) == 1)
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
                else if (Monster.collide2(player, boss[i]) == 2)
                {
                    if (jeu.boss_invincible == 0)
                    {
                        jeu.boss_invincible = 60;
                        if (jeu.vibrations)
                            jeu.AddVibrations(5, 20);
                        jeu.boss_life--;
                        // The explosion and, on defeat, the explode rectangle use the part that
                        // was touched, not always boss[1].
                        explosion.AddExplosion((int)boss[i].x, (int)boss[i].y, 8, 30, 1000, gameTime);
                        if (jeu.son == 1)
                            jeu.destroy_sound.Play();
                        if (jeu.boss_life <= 0)
                        {
                            jeu.boss_life = 0;
                            bossExplode(jeu, (int)boss[i].x, (int)boss[i].y, boss[i].w, boss[i].h, 1);
                        }
                    }
                }

                // This decrement sits inside the loop, so grace drops once per part on each call.
                // With boss_parts = 2, the 60-update grace runs out after about 30 calls.
                if (jeu.boss_invincible > 0)
                    jeu.boss_invincible--;

                // Each part's thinkTime counts down on its own, and whichever reaches 0 first ends
                // the fight and raises closeDoors.
                if (boss[i].thinkTime > 0)
                {
                    boss[i].thinkTime--;
                    if (boss[i].thinkTime == 0)
                    {
                        jeu.boss_exists = 0;
                        jeu.closeDoors = true;
                    }
                }
            }
        }

        /// <summary>
        /// Contact handler for type 4, where boss[1] switches between an armoured stage 1 and a
        /// vulnerable stage 2 and slots 2 to 4 are bullets. The branches are tried in order for
        /// each part.
        /// </summary>
        public static void doCollisionTankBoss4(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars, Particles explosion, GameTime gameTime)
        {
            for (int i = 1; i <= jeu.boss_parts; i++)
            {
                // Result 1 against any part hurts the player.
                if (Monster.collide2(player, boss[i]) == 1)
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
                else if ((Monster.collide2(player, boss[1]) == 2) && (jeu.boss_etape == 2))
                {
                    // This branch tests boss[1] whatever i is, so during stage 2 a result of 2
                    // against the tank damages the boss. The explosion and defeat rectangle use
                    // boss[i]. The shared grace counter limits this to one hit per 60 updates.
                    if (jeu.boss_invincible == 0)
                    {
                        jeu.boss_invincible = 60;
                        if (jeu.vibrations)
                            jeu.AddVibrations(5, 20);
                        jeu.boss_life--;
                        explosion.AddExplosion((int)boss[i].x, (int)boss[i].y, 8, 30, 1000, gameTime);
                        if (jeu.son == 1)
                            jeu.destroy_sound.Play();
                        if (jeu.boss_life <= 0)
                        {
                            jeu.boss_life = 0;
                            bossExplode(jeu, (int)boss[i].x, (int)boss[i].y, boss[i].w, boss[i].h, 1);
                        }
                    }
                }
                else if ((Monster.collide2(player, boss[1]) == 2) && (jeu.boss_etape == 1))
                {
                    // During stage 1, the same result of 2 against boss[1] hurts the player
                    // instead, so the tank is only open while it shows its stage-2 sprite.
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
                else if ((Monster.collide2(player, boss[i]) == 2) && (i > 1))
                {
                    // Bullets (i > 1) hurt the player on a result of 2 as well; they can't be
                    // damaged.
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

                // Ending a countdown here calls Map.AddTile with fixed arguments instead of
                // raising closeDoors.
                if (boss[i].thinkTime > 0)
                {
                    boss[i].thinkTime--;
                    if (boss[i].thinkTime == 0)
                    {
                        jeu.boss_exists = 0;
                        Map.AddTile(12, 10, 1, 53);
                    }
                }

            }

            // Unlike doCollisionMerePart, grace drops once per call here, after the loop.
            if (jeu.boss_invincible > 0)
                jeu.boss_invincible--;
        }

        /// <summary>
        /// Contact handler for boss[1] only, with the same rules as doCollisionMerePart. It also
        /// runs the end-of-fight countdown on boss[1] and lowers grace once per call.
        /// </summary>
        public static void doCollisionOnePart(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars, Particles explosion, GameTime gameTime)
        {
            if (Monster.collide2(player, boss[1]) == 1)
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
            else if (Monster.collide2(player, boss[1]) == 2)
            {
                if (jeu.boss_invincible == 0)
                {
                    jeu.boss_invincible = 60;
                    if (jeu.vibrations)
                            jeu.AddVibrations(5, 20);
                    jeu.boss_life--;
                    explosion.AddExplosion((int)boss[1].x, (int)boss[1].y, 8, 30, 1000, gameTime);
                    if (jeu.son == 1)
                        jeu.destroy_sound.Play();
                    if (jeu.boss_life <= 0)
                    {
                        jeu.boss_life = 0;
                        bossExplode(jeu, (int)boss[1].x, (int)boss[1].y, boss[1].w, boss[1].h, 1);
                    }
                }
            }

            if (jeu.boss_invincible > 0)
                jeu.boss_invincible--;

            if (boss[1].thinkTime > 0)
            {
                boss[1].thinkTime--;
                if (boss[1].thinkTime == 0)
                {
                    jeu.boss_exists = 0;
                    jeu.closeDoors = true;
                }
            }
        }

        /// <summary>
        /// Type 3: three parts share a spawn. Each stage needs three damaging contacts; when a
        /// stage falls, the current boss[1] bursts and the parts above move down a slot. The third
        /// stage ends the fight.
        /// </summary>
        public static void doBoss3(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars, Particles explosion, GameTime gameTime)
        {
            // Each part runs its own stall turn, gravity, map step and contact test in slot order
            // 1 to boss_parts.
            for (int i = 1; i < jeu.boss_parts + 1; i++)
            {
                if (boss[i].savex == boss[i].x)
                {
                    // Here direction 0 means left and 1 means right, unlike doBoss1a. The sprite
                    // is only re-faced in stage 1.
                    if (boss[i].direction == 0)
                    {
                        boss[i].direction = 1;
                        if (jeu.boss_etape == 1)
                            boss[i].face = (int)SpriteEffects.FlipHorizontally;
                    }
                    else
                    {
                        boss[i].direction = 0;
                        if (jeu.boss_etape == 1)
                            boss[i].face = (int)SpriteEffects.None;
                    }
                }

                if (boss[i].thinkTime == 0)
                {
                    // Every part has its horizontal speed cleared and gravity added before its own
                    // map step.
                    boss[i].dirX = 0;
                    boss[i].dirY += Constantes.GravitySpeed;

                    if (boss[i].dirY >= Constantes.MaxFallSpeed)
                    {
                        boss[i].dirY = Constantes.MaxFallSpeed;
                    }

                    // The horizontal push and the landing hop go to boss[1] whatever i is. Other
                    // parts keep dirX 0 and only fall. Later passes add to boss[1].dirX again, but
                    // that is cleared on the next call before boss[1] moves.
                    if (boss[1].direction == 0)
                    {
                        boss[1].dirX -= boss[i].velocity;
                    }
                    else if (boss[1].direction == 1)
                    {
                        boss[1].dirX += boss[i].velocity;
                    }

                    // Each landing of boss[1] starts a hop of -12 and plays the impact sound when
                    // sound is on.
                    if (boss[1].onGround)
                    {
                        boss[1].dirY = -12;
                        if (jeu.son == 1)
                            jeu.choc.Play();
                    }

                    boss[i].savex = boss[i].x;
                    boss[i].savey = boss[i].y;
                    Map.checkMonsterToMap(boss[i], jeu, Content, stars);
                }

                // Result 1 hurts the player for any part; result 2 hurts the boss, with one shared
                // 60-update grace for all parts.
                if (Monster.collide2(player, boss[i]) == 1)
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
                else if (Monster.collide2(player, boss[i]) == 2)
                {
                    if (jeu.boss_invincible == 0)
                    {
                        jeu.boss_invincible = 60;
                        if (jeu.vibrations)
                            jeu.AddVibrations(5, 20);
                        jeu.boss_life--;
                        if (jeu.son == 1)
                            jeu.destroy_sound.Play();
                        explosion.AddExplosion((int)boss[i].x, (int)boss[i].y, 8, 30, 1000, gameTime);
                        // Running out of life does not end the fight directly: life is refilled to
                        // 3 and the stage drops by one. For example, the third hit in stage 3
                        // makes it stage 2 with life 3.
                        if (jeu.boss_life <= 0)
                        {
                            jeu.boss_life = 3;
                            jeu.boss_etape--;
                            if (jeu.boss_etape == 2)
                            {
                                // death = 0 flags a move to the next stage rather than the end of
                                // the fight.
                                bossExplode(jeu, (int)boss[1].x, (int)boss[1].y, boss[1].w, boss[1].h, 0);
                                // Slot 2's state is copied into slot 1 field by field, so each
                                // array slot keeps its own object while taking over the lower
                                // part's sprite, position, motion and timers.
                                boss[1].sprite = boss[2].sprite;
                                boss[1].numberOfFrames = boss[2].numberOfFrames;
                                boss[1].currentFrame = boss[2].currentFrame;
                                boss[1].w = boss[2].w;
                                boss[1].h = boss[2].h;
                                boss[1].onGround = boss[2].onGround;
                                boss[1].x = boss[2].x;
                                boss[1].beginx = boss[2].beginx;
                                boss[1].y = boss[2].y;
                                boss[1].beginy = boss[2].beginy;
                                boss[1].savex = boss[2].savex;
                                boss[1].savey = boss[2].savey;
                                boss[1].jump1 = boss[2].jump1;
                                boss[1].dirX = boss[2].dirX;
                                boss[1].dirY = boss[2].dirY;
                                boss[1].velocity = boss[2].velocity;
                                boss[1].thinkTime = boss[2].thinkTime;
                                boss[1].face = boss[2].face;
                                boss[1].direction = boss[2].direction;
                                boss[1].state = boss[2].state;
                                boss[1].timer = boss[2].timer;
                                boss[1].timer2 = boss[2].timer2;

                                // Slot 3 is then moved into slot 2 the same way. Because slot 1
                                // was filled from slot 2 first, nothing is overwritten before it
                                // has been copied.
                                boss[2].sprite = boss[3].sprite;
                                boss[2].numberOfFrames = boss[3].numberOfFrames;
                                boss[2].currentFrame = boss[3].currentFrame;
                                boss[2].w = boss[3].w;
                                boss[2].h = boss[3].h;
                                boss[2].onGround = boss[3].onGround;
                                boss[2].x = boss[3].x;
                                boss[2].beginx = boss[3].beginx;
                                boss[2].y = boss[3].y;
                                boss[2].beginy = boss[3].beginy;
                                boss[2].savex = boss[3].savex;
                                boss[2].savey = boss[3].savey;
                                boss[2].jump1 = boss[3].jump1;
                                boss[2].dirX = boss[3].dirX;
                                boss[2].dirY = boss[3].dirY;
                                boss[2].velocity = boss[3].velocity;
                                boss[2].thinkTime = boss[3].thinkTime;
                                boss[2].face = boss[3].face;
                                boss[2].direction = boss[3].direction;
                                boss[2].state = boss[3].state;
                                boss[2].timer = boss[3].timer;
                                boss[2].timer2 = boss[3].timer2;
                            }
                            else if (jeu.boss_etape == 1)
                            {
                                // Stage 1 is reached by moving only slot 2 into slot 1.
                                bossExplode(jeu, (int)boss[1].x, (int)boss[1].y, boss[1].w, boss[1].h, 0);
                                boss[1].sprite = boss[2].sprite;
                                boss[1].numberOfFrames = boss[2].numberOfFrames;
                                boss[1].currentFrame = boss[2].currentFrame;
                                boss[1].w = boss[2].w;
                                boss[1].h = boss[2].h;
                                boss[1].onGround = boss[2].onGround;
                                boss[1].x = boss[2].x;
                                boss[1].beginx = boss[2].beginx;
                                boss[1].y = boss[2].y;
                                boss[1].beginy = boss[2].beginy;
                                boss[1].savex = boss[2].savex;
                                boss[1].savey = boss[2].savey;
                                boss[1].jump1 = boss[2].jump1;
                                boss[1].dirX = boss[2].dirX;
                                boss[1].dirY = boss[2].dirY;
                                boss[1].velocity = boss[2].velocity;
                                boss[1].thinkTime = boss[2].thinkTime;
                                boss[1].face = boss[2].face;
                                boss[1].direction = boss[2].direction;
                                boss[1].state = boss[2].state;
                                boss[1].timer = boss[2].timer;
                                boss[1].timer2 = boss[2].timer2;
                            }
                            else if (jeu.boss_etape <= 0)
                            {
                                // After the last stage, the explosion is flagged with death = 1,
                                // ending the fight.
                                bossExplode(jeu, (int)boss[1].x, (int)boss[1].y, boss[1].w, boss[1].h, 1);
                            }
                        }
                    }
                }
            }

            // Grace drops once per call, after all parts have been processed.
            if (jeu.boss_invincible > 0)
                jeu.boss_invincible--;
        }

        /// <summary>
        /// Type 4: the tank stays put and switches between armoured and vulnerable sprites every 51
        /// updates. Whenever no bullets are out, it fires three bullets that move left, left-up and
        /// left-down. Contact rules are in doCollisionTankBoss4.
        /// </summary>
        public static void doBoss4(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars, Particles explosion, GameTime gameTime)
        {
            // While thinkTime on boss[1] is positive, the tank freezes in place and its phase
            // timer stops.
            if (boss[1].thinkTime == 0)
            {
                boss[1].jump1 = false;
                boss[1].dirX = 0;

                // Phase trace: timer goes from 50 down to 0 over 50 updates, and on the next
                // update (timer 0) the stage flips and timer goes back to 50. Each phase therefore
                // lasts 51 updates.
                if (boss[1].timer <= 0)
                {
                    // Stage 2 shows the boss1B sheet and is the only stage in which
                    // doCollisionTankBoss4 lets the player damage the tank.
                    if (jeu.boss_etape == 1)
                    {
                        jeu.boss_etape = 2;
                        changeAnimation(Content.Load<Texture2D>("Boss//boss1B"), boss[1], 120);
                    }

                    else
                    {
                        jeu.boss_etape = 1;
                        changeAnimation(Content.Load<Texture2D>("Boss//boss1"), boss[1], 120);
                    }
                    boss[1].timer = 50;
                }
                else
                    boss[1].timer--;

                // Gravity still applies so the tank settles on the map while standing still.
                boss[1].dirY += Constantes.GravitySpeed;

                if (boss[1].dirY >= Constantes.MaxFallSpeed)
                {
                    boss[1].dirY = Constantes.MaxFallSpeed;
                }

                Map.checkMonsterToMap(boss[1], jeu, Content, stars);
            }

            // boss_parts == 1 means no bullets are out. Raising it to 4 makes slots 2 to 4 active
            // for drawing and collision from this update on.
            if (jeu.boss_parts == 1)
            {
                jeu.boss_parts = 4;
                if (jeu.son == 1)
                    jeu.wings_sound.Play();
                changeAnimation(Content.Load<Texture2D>("Gestion//bullet2"), boss[2], 16);
                // All three bullets start at the tank's x, 10 pixels below its top.
                boss[2].x = boss[1].x;
                boss[2].y = boss[1].y + 10;
                changeAnimation(Content.Load<Texture2D>("Gestion//bullet2"), boss[2], 16);
                boss[3].x = boss[1].x;
                boss[3].y = boss[1].y + 10;
                changeAnimation(Content.Load<Texture2D>("Gestion//bullet2"), boss[2], 16);
                boss[4].x = boss[1].x;
                boss[4].y = boss[1].y + 10;
            }
            else
            {
                // Each bullet moves 6 pixels left per update; boss[3] also moves 6 up and boss[4]
                // 6 down, so the three spread into a fan.
                boss[2].x -= 6;
                boss[3].x -= 6;
                boss[3].y -= 6;
                boss[4].x -= 6;
                boss[4].y += 6;

                // Each bullet past the left edge of the view (map.GetstartX() minus its width)
                // lowers boss_parts. Bullets are not removed, so the count keeps dropping on every
                // update after they cross.
                for (int i = 2; i < 5; i++)
                {
                    if (boss[i].x < map.GetstartX() - boss[i].w)
                    {
                        // All three bullets share the same x and width (16), so they cross the
                        // edge on the same update, and boss_parts goes from 4 to 1 at once. The
                        // next call then fires a new volley.
                        jeu.boss_parts--;
                    }
                }
            }

            doCollisionTankBoss4(jeu, boss, Content, map, sword, player, stars, explosion, gameTime);

        }

        /// <summary>
        /// Type 5: the body walks until blocked, pauses 800 ms and turns. Any contact kills the
        /// player outright. The boss can't be damaged here, and the fight is won when the thinkTime
        /// countdown on boss[1] reaches 0 with the player still alive.
        /// </summary>
        public static void doBoss5(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars)
        {
            // Stall turn with the same jump1 gate as doBoss1a, but without the screen shake.
            if ((boss[1].savex == boss[1].x) && (boss[1].jump1 == false))
            {
                boss[1].timer = Environment.TickCount;
                boss[1].jump1 = true;
                if (boss[1].direction == 1)
                {
                    boss[1].direction = 2;
                }
                else
                {
                    boss[1].direction = 1;
                }
            }
            // The pause after a turn is about 800 ms instead of the 2000 ms used in doBoss1a.
            if ((boss[1].thinkTime == 0) && (boss[1].timer + 800 < Environment.TickCount))
            {
                if (boss[1].timer2 + 2000 < Environment.TickCount)
                {
                    boss[1].timer2 = Environment.TickCount;
                }
                boss[1].jump1 = false;
                // Horizontal speed is reset and set to exactly velocity each step, while falling
                // speed builds up to MaxFallSpeed.
                boss[1].dirX = 0;
                boss[1].dirY += Constantes.GravitySpeed;

                if (boss[1].dirY >= Constantes.MaxFallSpeed)
                {
                    boss[1].dirY = Constantes.MaxFallSpeed;
                }

                if (boss[1].direction == 1)
                {
                    boss[1].face = (int)SpriteEffects.None;
                }
                else if (boss[1].direction == 2)
                {
                    boss[1].face = (int)SpriteEffects.FlipHorizontally;
                }

                if (boss[1].direction == 1)
                {
                    boss[1].dirX -= boss[1].velocity;
                }
                else if (boss[1].direction == 2)
                {
                    boss[1].dirX += boss[1].velocity;
                }

                boss[1].savex = boss[1].x;
                boss[1].savey = boss[1].y;
                Map.checkMonsterToMap(boss[1], jeu, Content, stars);
            }

            if (jeu.boss_invincible > 0)
                jeu.boss_invincible--;

            // Any contact result of 1 sets hearts to 0 at once, ignoring the player's
            // invincibility.
            for (int i = 1; i <= jeu.boss_parts; i++)
            {
                if (Monster.collide2(player, boss[i]) == 1)
                {
                    jeu.coeurs = 0;
                    if (jeu.vibrations)
                            jeu.AddVibrations(5, 20);
                    // player.thinkTime = 1 is the same death signal used by the other routines.
                    player.thinkTime = 1;
                }
            }

            // In this routine the countdown leads to a win, not to closeDoors.
            if (boss[1].thinkTime > 0)
            {
                boss[1].thinkTime--;

                if (boss[1].thinkTime == 0)
                {
                    // The win is only given if the player is alive on the update the countdown
                    // ends; otherwise the countdown stops with boss_exists still set.
                    if (player.alive)
                    {
                        jeu.boss_exists = 0;

                        Player.playerWin(jeu, Content, player);
                    }
                }
            }
        }

        /// <summary>
        /// Type 6: a flyer that moves side to side and bobs between two heights. In stages 1 to 3,
        /// whenever no monsters remain, it dives and summons two monsters. From stage 4 it drops
        /// projectiles instead. Every sword hit moves it up a stage.
        /// </summary>
        public static void doBoss6(Gestion jeu, GameObject[] boss, ContentManager Content, Map map, Sword sword, GameObject player, Stars stars, GameObject[] monsters)
        {
            // Stall turn with the jump1 gate, as in doBoss5.
            if ((boss[1].savex == boss[1].x) && (boss[1].jump1 == false))
            {
                boss[1].timer = Environment.TickCount;
                boss[1].jump1 = true;
                if (boss[1].direction == 1)
                {
                    boss[1].direction = 2;
                }
                else
                {
                    boss[1].direction = 1;
                }
            }

            // Summoning only happens when no monsters are alive and the stage is below 4.
            if ((jeu.nombreMonstres == 0) && (jeu.boss_etape < 4))
            {
                // Lowering the bottom limit to 280 makes the bob in the movement block carry the
                // boss down to summon height.
                boss[1].limiteBasse = 280;
                if (boss[1].y >= boss[1].limiteBasse)
                {
                    // Resetting timer makes the boss hover for about 800 ms after summoning,
                    // because movement waits on timer + 800.
                    boss[1].timer = Environment.TickCount;
                    // The monster type depends on the stage: 1 in stage 1, 10 in stage 2, 4 in
                    // stage 3.
                    if (jeu.boss_etape == 1)
                        boss[1].monstres = 1;
                    else if (jeu.boss_etape == 2)
                        boss[1].monstres = 10;
                    else if (jeu.boss_etape == 3)
                        boss[1].monstres = 4;
                    // Two monsters spawn below the boss: the first at (x + 10, y + 40) and the
                    // second at (x + 30, y + 50). jeu.nombreMonstres is passed as the slot index.
                    for (int i = 0; i < 2; i++)
                    {
                        Monster.initMonster(jeu, monsters, Content, jeu.nombreMonstres, (int)boss[1].x + 10 + i * 20, (int)boss[1].y + 40 + i * 10, boss[1].monstres);
                    }
                    // The bottom limit goes back to 80 so the boss returns to its normal bob
                    // height.
                    boss[1].limiteBasse = 80;
                }
            }

            if ((boss[1].thinkTime == 0) && (boss[1].timer + 800 < Environment.TickCount))
            {
                boss[1].jump1 = false;
                boss[1].dirX = 0;
                // Both speeds are cleared each step, so the flyer never builds up momentum or
                // falls. Both axes move by exactly velocity.
                boss[1].dirY = 0;

                if (boss[1].direction == 1)
                {
                    boss[1].face = (int)SpriteEffects.None;
                }
                else if (boss[1].direction == 2)
                {
                    boss[1].face = (int)SpriteEffects.FlipHorizontally;
                }

                if (boss[1].direction == 1)
                {
                    boss[1].dirX -= boss[1].velocity;
                }
                else if (boss[1].direction == 2)
                {
                    boss[1].dirX += boss[1].velocity;
                }

                // At or below limiteBasse it turns upward; at or above limiteHaute it turns
                // downward. direction2 1 subtracts from y (moves up) and 2 adds to it (moves
                // down).
                if (boss[1].y >= boss[1].limiteBasse)
                    boss[1].direction2 = 1;
                if (boss[1].y <= boss[1].limiteHaute)
                    boss[1].direction2 = 2;
                if (boss[1].direction2 == 1)
                    boss[1].dirY -= boss[1].velocity;
                else
                    boss[1].dirY += boss[1].velocity;

                boss[1].savex = boss[1].x;
                boss[1].savey = boss[1].y;
                Map.checkMonsterToMap(boss[1], jeu, Content, stars);
            }

            // Projectile attack: only from stage 4 on and only while no monsters are alive.
            if ((jeu.boss_etape > 3) && (jeu.nombreMonstres == 0))
            {
                // boss_parts == 1 means no projectile is out. Setting it to 2 includes boss[2] in
                // drawing and contact.
                if (jeu.boss_parts == 1)
                {
                    jeu.boss_parts = 2;
                    if (jeu.son == 1)
                        jeu.wings_sound.Play();
                    changeAnimation(Content.Load<Texture2D>("Boss//projectile"), boss[2], 15);
                    // The projectile starts 30 pixels right of and 40 pixels below the boss's
                    // top-left corner.
                    boss[2].x = boss[1].x + 30;
                    boss[2].y = boss[1].y + 40;
                }
                else
                {
                    // It falls 6 pixels per update, with no horizontal motion.
                    boss[2].y += 6;

                    // Once it passes the bottom of a 15-tile (480-pixel) view below startY, plus
                    // its own height, boss_parts goes back to 1 and the next update launches a new
                    // one.
                    if (boss[2].y > map.GetstartY() + (32 * 15) + boss[2].h)
                    {
                        jeu.boss_parts = 1;
                    }
                }
            }

            if (jeu.boss_invincible > 0)
                jeu.boss_invincible--;

            // Only the active sword damages this boss; contact never does.
            if (sword.active == 1)
            {
                if (Monster.collide(boss[1], sword) == 1)
                {
                    if (jeu.boss_invincible == 0)
                    {
                        // 120 grace updates between sword hits.
                        jeu.boss_invincible = 120;
                        if (jeu.vibrations)
                            jeu.AddVibrations(5, 20);
                        jeu.boss_life--;
                        // Each hit also raises the stage. Trace with life 5 and velocity 4: hits 1
                        // and 2 reach stages 2 and 3; hit 3 reaches stage 4, where the bottom
                        // limit becomes 300 and velocity 5; hits 4 and 5 raise velocity to 6 and
                        // 7, and hit 5 brings life to 0.
                        jeu.boss_etape++;
                        if (jeu.boss_etape > 3)
                        {
                            boss[1].limiteBasse = 300;
                            boss[1].velocity++;
                        }
                        if (boss[1].direction == 1)
                            stars.setdead(jeu, (int)boss[1].x, (int)boss[1].y, 2);
                        else
                            stars.setdead(jeu, (int)boss[1].x + 40, (int)boss[1].y, 2);
                        if (jeu.boss_life <= 0)
                        {
                            jeu.boss_life = 0;
                            bossExplode(jeu, (int)boss[1].x, (int)boss[1].y, boss[1].w, boss[1].h, 1);
                        }
                    }
                }
            }

            // Any part touching the player, including a falling projectile, bounces them with -10
            // and costs a heart unless they are invincible.
            for (int i = 1; i <= jeu.boss_parts; i++)
            {
                if (Monster.collide2(player, boss[i]) == 1)
                {
                    player.dirY = -10;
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

            // The countdown leads to Player.playerWin with no check that the player is alive,
            // unlike doBoss5.
            if (boss[1].thinkTime > 0)
            {
                boss[1].thinkTime--;

                if (boss[1].thinkTime == 0)
                {
                    jeu.boss_exists = 0;

                    Player.playerWin(jeu, Content, player);
                }
            }
        }

        /// <summary>
        /// Draws each part from slot 1 up to boss_parts inclusive. Slot 0 is never drawn, and parts
        /// above the current count stay hidden even if they have sprites, such as bullets in
        /// doBoss4 while boss_parts is 1.
        /// </summary>
        public static void drawBoss(GameObject[] boss, SpriteBatch spriteBatch, Gestion jeu)
        {

            for (int i = 1; i <= jeu.boss_parts; i++)
            {

                Animations.DrawAnimatedEntity(spriteBatch, boss[i], false, jeu);
            }
        }

        /// <summary>
        /// Records a boss explosion on Gestion for other code to play. death = 1 raises
        /// explodeToDeath; any other value raises explodeToNext, as doBoss3 uses between stages.
        /// </summary>
        public static void bossExplode(Gestion jeu, int x, int y, int w, int h, int death)
        {
            // Clears the live monster count and adds 10 to score_monstres on every call, so each
            // stage burst in doBoss3 scores too.
            jeu.nombreMonstres = 0;
            jeu.score_monstres += 10;
            jeu.explode = 100;
            jeu.explodeTimer = 20;
            // The explosion area is the part's rectangle at the time of the call, in the same
            // integer coordinates the callers pass in.
            jeu.explodeRectangle = new Rectangle(x, y, w, h);
            if (death == 1)
                jeu.explodeToDeath = 1;
            else
                jeu.explodeToNext = 1;
        }

        /// <summary>
        /// Starts a screen shake by setting shakeItBaby to 100, and plays the impact sound when
        /// sound is on. Only doBoss1a calls it here, on each turn.
        /// </summary>
        public static void shakeScreen(Gestion jeu)
        {
            if (jeu.son == 1)
                jeu.choc.Play();
            jeu.shakeItBaby = 100;
        }

    }
}
