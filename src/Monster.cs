/*
 * Keeps the enemies of a level in a shared GameObject array, packed in slots 0 to
 * jeu.nombreMonstres-1: it spawns them, moves them and runs their behaviour each frame, handles
 * hits between monsters, fireballs, enemy projectiles and the player, and draws them. initMonster
 * fills a slot and raises the count; doMonster is the per-frame update; drawMonster renders the
 * same live range with a camera offset. A monster is removed by setting its thinkTime to 1, which
 * the same loop pass counts down to 0. Removal then copies the last live monster into the freed
 * slot and shrinks the count, so no gaps appear. Fireballs and enemy projectiles are compacted the
 * same way.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Calbedex
{
    /// <summary>
    /// Has only static methods and keeps no state of its own; every monster value lives in the
    /// GameObject array and the Gestion counters passed in.
    /// </summary>
    class Monster
    {
        /// <summary>
        /// Takes the frame height from the sprite sheet's height and counts frames by dividing the
        /// sheet width by the frame width, so w must be set first. A 160-pixel-wide sheet with w =
        /// 40 gives 4 frames; any remainder from the integer division is dropped. Playback restarts
        /// at frame 0.
        /// </summary>
        public static void changeAnimation(GameObject entity, Gestion jeu)
        {
            entity.h = jeu.monsterSprites[entity.type].Height;
            entity.numberOfFrames = jeu.monsterSprites[entity.type].Width / entity.w;
            entity.currentFrame = 0;
        }

        /// <summary>
        /// Writes into slot i but always raises nombreMonstres, so callers need i equal to the
        /// current count to keep the array packed. When the count has reached Constantes.maxEnemies
        /// the call does nothing and the monster is not created.
        /// </summary>
        public static void initMonster(Gestion jeu, GameObject[] monster, ContentManager Content, int i, int x, int y, int type)
        {
            if (jeu.nombreMonstres < Constantes.maxEnemies)// nbMaxMonstres = 50 !!!
            {
                monster[i].type = type;
                monster[i].dirY = monster[i].dirX = 0;
                monster[i].velocity = Constantes.MONSTER_SPEED;
                monster[i].thinkTime = 0;
                monster[i].face = 0;
                // Type 3 starts with no direction, which lets the leap logic in doMonster fire
                // once it is on the ground; every other type starts walking left with state 1.
                if (type == 3)
                {
                    monster[i].direction = jeu.MOVING_NOTHING;
                }
                else
                {
                    monster[i].direction = jeu.MOVING_LEFT;
                    monster[i].state = 1;
                }

                // These per-type frame widths must be set before changeAnimation, because the
                // frame count and the source rectangles in drawMonster are computed from w.
                if (type == 3) monster[i].w = 20;
                else if (type == 6) monster[i].w = 60;
                else if (type == 7) monster[i].w = 34;
                else if (type == 11 || type == 12) monster[i].w = 20;
                else if (type == 13) monster[i].w = 32;
                else monster[i].w = 40;

                // Type 5 takes two hits to kill; every other type takes one.
                if (type == 5) monster[i].PV = 2;
                else monster[i].PV = 1;

                changeAnimation(monster[i], jeu);
                monster[i].timer = Environment.TickCount;
                monster[i].beginx = monster[i].savex = monster[i].x = x;
                // The given y is the top of a tile, so the sprite is raised until its bottom sits
                // on that tile's bottom edge: with h = 64 and a 32-pixel tile, y = 320 gives a top
                // of 288 and a bottom of 352. beginx and beginy become the patrol anchor and the
                // tile that is handed back to the map later.
                monster[i].beginy = monster[i].savey = monster[i].y = (y - monster[i].h + Constantes.TileSize);
                jeu.nombreMonstres++;
            }
        }

        /// <summary>
        /// Runs once per frame. For each live monster it does movement and behaviour only while
        /// thinkTime is 0, then fireball hits, player contact, the off-screen check and a pending
        /// removal, and at the end the enemy projectile hits on the player.
        /// </summary>
        public static void doMonster(Gestion jeu, GameObject[] monster, ContentManager Content, Map map, Sword sword, GameObject player, Sword[] fireballs, Stars stars, Particles explosion, GameTime gameTime, Projectiles projectilesAction, Projectiles[] projectiles)
        {
            // A cooldown counted in calls: once the leap sound plays it is set to 10, so the sound
            // plays at most once every 10 frames.
            if (jeu.fireBallSoundTimer > 0)
            {
                jeu.fireBallSoundTimer -= 1;
            }
            // The bound is read again on every pass because removals below lower nombreMonstres
            // while the loop runs.
            for (int i = 0; i < jeu.nombreMonstres; i++)
            {
                // Resetting type 3 to no direction every frame lets its leap branch trigger again
                // each time it lands.
                if (monster[i].type == 3)
                    monster[i].direction = jeu.MOVING_NOTHING;
                if (monster[i].type != 3 && monster[i].type != 8 && monster[i].type != 9 && monster[i].type != 10 && monster[i].type != 13)
                {
                    // savex was stored just before last frame's map collision, so an unchanged x
                    // means the map stopped the horizontal move, and the monster turns around.
                    // Types 3, 8, 9 and 10 do not turn here.
                    if (monster[i].savex == monster[i].x)
                    {
                        if (monster[i].direction == jeu.MOVING_LEFT)
                        {
                            monster[i].direction = jeu.MOVING_RIGHT;
                        }
                        else
                        {
                            monster[i].direction = jeu.MOVING_LEFT;
                        }
                    }
                }
                else if (monster[i].type == 13)
                {
                    // Type 13 moves vertically, with MOVING_LEFT meaning up and MOVING_RIGHT
                    // meaning down, so a blocked move shows up as an unchanged y.
                    if (monster[i].savey == monster[i].y)
                    {
                        if (monster[i].direction == jeu.MOVING_LEFT)
                        {
                            monster[i].direction = jeu.MOVING_RIGHT;
                        }
                        else
                        {
                            monster[i].direction = jeu.MOVING_LEFT;
                        }
                    }
                }

                // Only monsters with thinkTime 0 move; a nonzero value marks a monster that is
                // being removed.
                if (monster[i].thinkTime == 0)
                {
                    // dirX is rebuilt from velocity every frame, while dirY carries over so that
                    // gravity adds up from frame to frame.
                    monster[i].dirX = 0;
                    // Types 2, 6 and 13 fly and get no gravity.
                    if (monster[i].type == 2 || monster[i].type == 6 || monster[i].type == 13)
                    {
                        monster[i].dirY = 0;
                    }
                    else
                    {
                        // Type 3 falls with a fixed 0.5 per frame instead of GravitySpeed. Both
                        // rates are capped at MaxFallSpeed.
                        if (monster[i].type != 3)
                            monster[i].dirY += Constantes.GravitySpeed;
                        else
                            monster[i].dirY += 0.5f;
                        if (monster[i].dirY >= Constantes.MaxFallSpeed)
                        {
                            monster[i].dirY = Constantes.MaxFallSpeed;
                        }
                    }
                    if (monster[i].type == 2 || monster[i].type == 6)
                    {
                        // Flying types 2 and 6 patrol from their spawn x to 320 pixels to its
                        // right and turn when they leave that band. The test runs before this
                        // frame's move, so the monster can overshoot by one step.
                        if (monster[i].x < monster[i].beginx || monster[i].x > monster[i].beginx + 320)
                        {
                            if (monster[i].direction == jeu.MOVING_LEFT)
                            {
                                monster[i].direction = jeu.MOVING_RIGHT;
                            }
                            else
                            {
                                monster[i].direction = jeu.MOVING_LEFT;
                            }
                        }
                    }
                    else if (monster[i].type == 13)
                    {
                        // Type 13 patrols from its spawn y to 160 pixels below it.
                        if (monster[i].y < monster[i].beginy || monster[i].y > monster[i].beginy + 160)
                        {
                            if (monster[i].direction == jeu.MOVING_LEFT)
                            {
                                monster[i].direction = jeu.MOVING_RIGHT;
                            }
                            else
                            {
                                monster[i].direction = jeu.MOVING_LEFT;
                            }
                        }
                    }

                    if (monster[i].type != 13)
                    {
                        if (monster[i].direction == jeu.MOVING_LEFT)
                        {
                            monster[i].face = jeu.FACE_LEFT;
                        }
                        else if (monster[i].direction == jeu.MOVING_RIGHT)
                        {
                            monster[i].face = jeu.FACE_RIGHT;
                        }
                    }
                    else
                    {
                        // Type 13 turns toward the player: it faces left when the player's x is
                        // left of the monster's right edge.
                        if (player.x < monster[i].x + monster[i].w)
                            monster[i].face = jeu.FACE_LEFT;
                        else
                            monster[i].face = jeu.FACE_RIGHT;
                    }

                    if (monster[i].type == 2 || monster[i].type == 6)
                    {
                        if (monster[i].direction == jeu.MOVING_LEFT)
                        {
                            monster[i].dirX -= monster[i].velocity;
                        }
                        else if (monster[i].direction == jeu.MOVING_RIGHT)
                        {
                            monster[i].dirX += monster[i].velocity;
                        }
                    }
                    else if (monster[i].type == 13)
                    {
                        // For type 13 the direction sets vertical speed, with LEFT rising
                        // (negative dirY) and RIGHT sinking.
                        if (monster[i].direction == jeu.MOVING_LEFT)
                        {
                            monster[i].dirY -= monster[i].velocity;
                        }
                        else if (monster[i].direction == jeu.MOVING_RIGHT)
                        {
                            monster[i].dirY += monster[i].velocity;
                        }
                    }
                    else if (monster[i].type != 3 && monster[i].type != 8 && monster[i].type != 9 && monster[i].type != 10)
                    {
                        if (monster[i].direction == jeu.MOVING_LEFT)
                        {
                            monster[i].dirX -= monster[i].velocity;
                            // Types 4 and 7 skip this check. When Map.checkFall returns 1 for the
                            // step, the first change undoes the step and the second moves the
                            // monster the other way, so dirX ends at +velocity when it was walking
                            // left and at -velocity when it was walking right.
                            if (monster[i].direction != 3 && monster[i].type != 4 && monster[i].type != 7)
                            {
                                if (Map.checkFall(monster[i], jeu, Content) == 1)
                                {
                                    monster[i].dirX += monster[i].velocity;
                                    monster[i].direction = jeu.MOVING_RIGHT;
                                    monster[i].face = jeu.FACE_RIGHT;
                                    monster[i].dirX += monster[i].velocity;
                                }
                            }
                        }
                        else if (monster[i].direction == jeu.MOVING_RIGHT)
                        {
                            monster[i].dirX += monster[i].velocity;
                            if (monster[i].direction != 3 && monster[i].type != 4 && monster[i].type != 7)
                            {
                                if (Map.checkFall(monster[i], jeu, Content) == 1)
                                {
                                    monster[i].dirX -= monster[i].velocity;
                                    monster[i].direction = jeu.MOVING_LEFT;
                                    monster[i].face = jeu.FACE_LEFT;
                                    monster[i].dirX -= monster[i].velocity;
                                }
                            }
                        }
                    }
                    else if (monster[i].type == 8 || monster[i].type == 9 || monster[i].type == 10)
                    {
                        // Types 8, 9 and 10 stay in place, face the player and fire whenever their
                        // projectileTimer runs out. type - 7 gives projectile kinds 1, 2 and 3.
                        if (player.x < monster[i].x + monster[i].w)
                        {
                            monster[i].direction = jeu.MOVING_LEFT;
                            monster[i].face = jeu.FACE_LEFT;
                        }
                        else
                        {
                            monster[i].direction = jeu.MOVING_RIGHT;
                            monster[i].face = jeu.FACE_RIGHT;
                        }
                        monster[i].projectileTimer -= 1;
                        if (monster[i].projectileTimer <= 0)
                        {
                            projectilesAction.createProjectile(jeu, monster[i], projectiles, monster[i].type - 7);
                            monster[i].projectileTimer = Constantes.Time_Between_2Projectiles;
                        }
                    }
                    // Types 4 and 7 hop with an upward speed of 14 each time they touch the ground
                    // while walking.
                    if (monster[i].direction == 3 || monster[i].type == 4 || monster[i].type == 7)
                    {
                        if (monster[i].onGround)
                        {
                            monster[i].dirY = -14f;
                        }
                    }
                    if (monster[i].direction == jeu.MOVING_NOTHING)
                    {
                        if (monster[i].onGround)
                        {
                            // The leap sound plays only when the monster is within the
                            // monsterOnScreen window and the cooldown has run out; the leap
                            // happens either way.
                            if (monsterOnScreen(monster[i], map.GetstartX(), map.GetstartY()) == 1)
                            {
                                if (jeu.son == 1 && jeu.fireBallSoundTimer <= 0)
                                {
                                    jeu.fireball_sound.Play();
                                    jeu.fireBallSoundTimer = 10;
                                }
                            }
                            monster[i].dirY = -14f;
                            monster[i].direction = 0;
                            monster[i].timer = Environment.TickCount;
                        }
                    }
                    // The position is saved before Map.checkMonsterToMap, so next frame a
                    // difference between x and savex is exactly the movement the map allowed.
                    monster[i].savex = monster[i].x;
                    monster[i].savey = monster[i].y;
                    Map.checkMonsterToMap(monster[i], jeu, Content, stars);
                    if (monster[i].type == 3)
                    {
                        // Type 3 never sinks below its spawn height: reaching beginy stops its
                        // fall and marks it grounded, so it leaps again on the next frame.
                        if (monster[i].y >= monster[i].beginy)
                        {
                            monster[i].dirY = 0;
                            monster[i].onGround = true;
                        }
                    }
                }
                        #region hitByFireball
                        // Type 3 cannot be hurt by fireballs. Each hit costs 1 PV, and the
                        // fireball is used up by copying the last fireball's x, y and direction
                        // into slot j; j-- checks the moved fireball as well.
                        if (monster[i].type != 3)
                {
                    for (int j = 0; j < sword.nombreFireballs; j++)
                    {
                        if (collide(monster[i], fireballs[j]) == 1)
                        {
                            monster[i].PV--;
                            if (monster[i].PV <= 0)
                            {
                                explosion.AddExplosion(monster[i].x, monster[i].y, 8, 30, 1000, gameTime);
                                monster[i].thinkTime = 1;
                                if (jeu.son == 1)
                                    jeu.destroy_sound.Play();
                            }
                            fireballs[j].x = fireballs[sword.nombreFireballs - 1].x;
                            fireballs[j].y = fireballs[sword.nombreFireballs - 1].y;
                            fireballs[j].direction = fireballs[sword.nombreFireballs - 1].direction;
                            sword.nombreFireballs--;
                            j--;
                        }
                    }
                }
                #endregion
                // collide2 runs again in each else-if below and sets player.dirY to -14 on every
                // stomp. A result of 1 is a side hit: the player bounces with -8 and loses a heart
                // unless already invincible, and at zero hearts player.thinkTime is set to 1.
                if (collide2(player, monster[i]) == 1)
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
                else if (collide2(player, monster[i]) == 2 && (monster[i].type != 3 && monster[i].type != 4 && monster[i].type != 5))
                {
                    // A stomp damages every type except 3, 4 and 5, and the kill counter goes up
                    // only when PV reaches 0. The destroy sound and vibration happen on every
                    // stomp, even when the monster survives.
                    monster[i].PV--;
                    if (monster[i].PV <= 0)
                    {
                        explosion.AddExplosion(monster[i].x, monster[i].y, 8, 30, 1000, gameTime);
                        monster[i].thinkTime = 1;
                        jeu.score_monstres++;
                    }
                    if (jeu.son == 1)
                        jeu.destroy_sound.Play();
                    if (jeu.vibrations)
                                jeu.AddVibrations(5, 20);
                }
                else if (collide2(player, monster[i]) == 2 && (monster[i].type == 3 || monster[i].type == 4 || monster[i].type == 5))
                {
                    // Stomping type 3, 4 or 5 hurts the player like a side hit, and the -8 here
                    // replaces the -14 bounce that collide2 set.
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
                if (monster[i].type != 3)
                    if (monsterOnScreen(monster[i], map.GetstartX(), map.GetstartY()) == 0)
                    {
                        // The spawn pixel position is divided down to a tile index: with 32-pixel
                        // tiles, beginx = 130 gives column 4. Type 3 monsters are never sent back
                        // this way.
                        int line = (int)(monster[i].beginy / Constantes.TileSize);
                        int column = (int)(monster[i].beginx / Constantes.TileSize);
                        map.TransformMonsterIntoTile(column, line, monster[i].type);
                        monster[i].thinkTime = 1;
                    }
                // Because thinkTime is set to 1 when a monster dies or is sent back, it reaches 0
                // in this same pass and the slot is freed right away.
                if (monster[i].thinkTime > 0)
                {
                    monster[i].thinkTime -= 1;
                    if (monster[i].thinkTime == 0)
                    {
                        // The last live monster is copied into this slot; when i is the last slot
                        // it is copied onto itself. frameTimer and currentFrame are not copied,
                        // and changeAnimation restarts the animation. i-- makes the moved monster
                        // get processed this frame.
                        monster[i].type = monster[jeu.nombreMonstres - 1].type;
                        monster[i].x = monster[jeu.nombreMonstres - 1].x;
                        monster[i].y = monster[jeu.nombreMonstres - 1].y;
                        monster[i].dirY = monster[jeu.nombreMonstres - 1].dirY;
                        monster[i].dirX = monster[jeu.nombreMonstres - 1].dirX;
                        monster[i].savex = monster[jeu.nombreMonstres - 1].savex;
                        monster[i].savey = monster[jeu.nombreMonstres - 1].savey;
                        monster[i].beginx = monster[jeu.nombreMonstres - 1].beginx;
                        monster[i].beginy = monster[jeu.nombreMonstres - 1].beginy;
                        monster[i].face = monster[jeu.nombreMonstres - 1].face;
                        monster[i].direction = monster[jeu.nombreMonstres - 1].direction;
                        monster[i].state = monster[jeu.nombreMonstres - 1].state;
                        monster[i].w = monster[jeu.nombreMonstres - 1].w;
                        monster[i].h = monster[jeu.nombreMonstres - 1].h;
                        monster[i].timer = monster[jeu.nombreMonstres - 1].timer;
                        monster[i].onGround = monster[jeu.nombreMonstres - 1].onGround;
                        monster[i].PV = monster[jeu.nombreMonstres - 1].PV;
                        monster[i].projectileTimer = monster[jeu.nombreMonstres - 1].projectileTimer;
                        monster[i].velocity = monster[jeu.nombreMonstres - 1].velocity;
                        changeAnimation(monster[i], jeu);
                        jeu.nombreMonstres--;
                        i--;
                    }
                }
            }
            // Enemy projectiles that touch the player cause the same damage and bounce as a side
            // hit and are removed by moving the last projectile into slot j; j-- checks the moved
            // projectile too.
            for (int j = 0; j < projectilesAction.nombreBullets; j++)
            {
                if (collide3(player, projectiles[j]) == 1)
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
                    projectiles[j].x = projectiles[projectilesAction.nombreBullets - 1].x;
                    projectiles[j].y = projectiles[projectilesAction.nombreBullets - 1].y;
                    projectiles[j].direction = projectiles[projectilesAction.nombreBullets - 1].direction;
                    projectiles[j].type = projectiles[projectilesAction.nombreBullets - 1].type;
                    projectiles[j].w = projectiles[projectilesAction.nombreBullets - 1].w;
                    projectiles[j].h = projectiles[projectilesAction.nombreBullets - 1].h;
                    projectilesAction.nombreBullets--;
                    j--;
                }
            }
        }

        /// <summary>
        /// This is an axis-aligned box overlap test in which touching edges do not count: a 40-wide
        /// monster at x = 100 and a sword box starting at x = 140 return 0.
        /// </summary>
        public static int collide(GameObject monster, Sword sword)
        {
            if (monster.x >= sword.x + sword.w ||
            monster.x + monster.w <= sword.x ||
            monster.y >= sword.y + sword.h ||
            monster.y + monster.h <= sword.y)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Uses the same overlap test. An overlap counts as a stomp (2) when the player's bottom is
        /// no more than 16 pixels below the monster's top: with monster.y = 200, a player bottom of
        /// 210 gives 2 and 220 gives 1. A stomp also sets player.dirY to -14 as a side effect.
        /// </summary>
        public static int collide2(GameObject player, GameObject monster)
        {
            if (player.x >= monster.x + monster.w ||
            player.x + player.w <= monster.x ||
            player.y >= monster.y + monster.h ||
            player.y + player.h <= monster.y)
            {
                return 0;
            }
            else
            {
                if (player.y + player.h <= monster.y + 16)
                {
                    player.dirY = -14f;
                    return 2;
                }
                else
                    return 1;
            }
        }

        /// <summary>
        /// Uses the same edge-exclusive overlap test as collide, between the player and one
        /// projectile.
        /// </summary>
        public static int collide3(GameObject player, Projectiles projectile)
        {
            if (player.x >= projectile.x + projectile.w ||
            player.x + player.w <= projectile.x ||
            player.y >= projectile.y + projectile.h ||
            player.y + player.h <= projectile.y)
            {
                return 0;
            }
            else
            {
                return 1;
            }
        }

        /// <summary>
        /// Turns each live monster's world position into a screen position using the map's start
        /// offsets, and draws one frame of its sheet.
        /// </summary>
        public static void drawMonster(GameObject[] monster, SpriteBatch spriteBatch, Gestion jeu)
        {
            for (int i = 0; i < jeu.nombreMonstres; i++)
            {
                monster[i].position.X = monster[i].x - Map.startX;
                monster[i].position.Y = monster[i].y - Map.startY;
                // Each animation frame stays up for 8 draw calls, and then the frame index wraps
                // back to 0 after the last frame.
                if (monster[i].frameTimer <= 0)
                {
                    monster[i].frameTimer = 8;
                    monster[i].currentFrame += 1;
                    if (monster[i].currentFrame >= monster[i].numberOfFrames) monster[i].currentFrame = 0;
                }
                // The source rectangle picks a column of the sheet: frame 2 with w = 40 starts at
                // x = 80.
                Rectangle R = new Rectangle(monster[i].currentFrame * monster[i].w, 0, monster[i].w, monster[i].h);
                // Monsters facing left are drawn as they are in the sheet and all others are
                // mirrored horizontally.
                if (monster[i].face == jeu.FACE_LEFT)
                    spriteBatch.Draw(jeu.monsterSprites[monster[i].type], monster[i].position, R, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
                else
                {
                    spriteBatch.Draw(jeu.monsterSprites[monster[i].type], monster[i].position, R, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.FlipHorizontally, 0f);
                }

                // The timer counts down after drawing, so the frame advances on the call after it
                // reaches 0.
                monster[i].frameTimer -= 1;
            }
        }

        /// <summary>
        /// Only the monster's top-left corner is tested, against a window that reaches 640 pixels
        /// left and 1280 right of startX and 480 above and 960 below startY, with every bound
        /// exclusive. With startX = 1000, x must be between 360 and 2280.
        /// </summary>
        public static int monsterOnScreen(GameObject monster, int startX, int startY)
        {
            if (monster.x > startX - 640 && monster.x < startX + 1280 && monster.y > startY - 480 && monster.y < startY + 960)
                return 1;
            return 0;
        }
    }
}
