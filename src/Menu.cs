/*
 * Runs the game's menu screens as a state machine: menuType names the current screen, and each
 * screen has a do method that reads Input and changes game state, and a draw method that renders
 * it. Every do method waits for the menuTempo cooldown before it reacts to buttons. A method that
 * leaves its screen sets initialisation to false, so the next screen's one-time setup runs on its
 * next call. Leaving a screen either sets menuType to the next screen, recording the return target
 * in previousMenuType, or sets onMenu to false to hand control back to gameplay. The selected
 * entry (choice) is shared by the start, pause and options screens, and most transitions reset it
 * to 1.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;

namespace Calbedex
{
    /// <summary>
    /// Holds the state of every menu screen in a single instance, so a value left by one screen
    /// (choice, x, y, wait) is still there when the next screen's do method runs.
    /// </summary>
    class Menu
    {
        /// <summary>
        /// Input cooldown in calls. Buttons are ignored until it reaches zero, and every accepted
        /// action sets it back to 15 (8 for stepping through levels), so a held button acts once
        /// per cooldown rather than on every call.
        /// </summary>
        public int menuTempo;
        /// <summary>
        /// False means control has gone back to gameplay. The start, difficulty, level, pause,
        /// game-over and warning handlers set it when they start or resume play.
        /// </summary>
        public bool onMenu;
        /// <summary>
        /// Which menu screen is active, holding one of the Constantes menu values. It starts on the
        /// logo screen.
        /// </summary>
        public int menuType;
        /// <summary>
        /// Screen to return to or that was last left. doOptionsMenu copies it back into menuType on
        /// exit, so the pause and start menus set it before opening options.
        /// </summary>
        public int previousMenuType;
        /// <summary>
        /// Highlighted entry, 1-based. The start menu wraps it over 1..4, and the pause and options
        /// menus wrap it over 1..3.
        /// </summary>
        public int choice;
        /// <summary>
        /// Reset to 800 on most transitions. doStartMenu decrements it once per call, whether or
        /// not a button is pressed.
        /// </summary>
        public int storyTimer;
        /// <summary>
        /// Set to 20 when the level picker steps down a level, and decremented on every
        /// doChooseLevelMenu call, so it goes below zero when idle.
        /// </summary>
        public int gauche;
        /// <summary>
        /// Set to 20 when the level picker steps up a level, and decremented on every
        /// doChooseLevelMenu call, exactly like gauche.
        /// </summary>
        public int droite;
        /// <summary>
        /// Stage counter for the story and ending sequences. Its meaning depends on which of the
        /// two is running.
        /// </summary>
        public int storyScreen;
        /// <summary>
        /// Horizontal draw offset for a sliding screen. doStoryMenu and doEndMenu move it by 2 per
        /// call toward 0.
        /// </summary>
        public int x;
        /// <summary>
        /// Vertical draw offset for a sliding screen, moved by 2 per call toward 0.
        /// </summary>
        public int y;
        /// <summary>
        /// Countdown in calls before a story slide starts, or before the ending moves to its next
        /// stage.
        /// </summary>
        public int wait;
        /// <summary>
        /// False means the current screen's one-time setup has not run yet. Each do method that
        /// checks it runs the setup once and sets it to true, and every exit sets it back to false.
        /// </summary>
        public bool initialisation;

        Texture2D logoTexture;
        Texture2D titleStartTexture;
        Texture2D optionsTexture;
        Texture2D creditsTexture;
        Texture2D gameOverTexture;
        /// <summary>
        /// Sized 3 but filled only at indices 1 and 2. Index 0 is left unset, and drawEnd reads
        /// only 1 and 2.
        /// </summary>
        Texture2D[] endTexture;
        Texture2D buyTexture;
        /// <summary>
        /// Cleared in the constructor and in the difficulty screen's setup.
        /// </summary>
        public bool choose_difficulty;

        public Menu(ContentManager Content)
        {
            menuTempo = 15;
            onMenu = true;
            // Both start on the logo screen, so a return through previousMenuType before any other
            // screen is set also lands on the logo.
            menuType = previousMenuType = Constantes.logoMenu;
            choice = 1;
            storyScreen = 0;
            // Story slides start one full 640x480 screen up and to the left, then move toward the
            // origin.
            x = -640;
            y = -480;
            wait = 0;

            logoTexture = Content.Load<Texture2D>("Gestion//logo");
            titleStartTexture = Content.Load<Texture2D>("Gestion//titlescreen");
            optionsTexture = Content.Load<Texture2D>("Gestion//options");
            creditsTexture = Content.Load<Texture2D>("Gestion//manual1");
            gameOverTexture = Content.Load<Texture2D>("Gestion//gameover");
            endTexture = new Texture2D[3];
            // Loads end1 and end2 into slots 1 and 2, matching the indices drawEnd uses.
            for (int i = 1; i <= 2; i++)
            {
                endTexture[i] = Content.Load<Texture2D>("Gestion//end" + i);
            }
            buyTexture = Content.Load<Texture2D>("Gestion//buy");
            droite = gauche = 0;
            choose_difficulty = false;
        }

        public void drawLogoMenu(Map map, SpriteBatch spriteBatch, Rectangle viewportRect, SpriteFont font, Gestion jeu)
        {
            // Stretches the logo over the whole viewport. The other parameters are not read.
            spriteBatch.Draw(logoTexture, viewportRect, Color.White);   
        }

        /// <summary>
        /// Title menu handler. On entry it switches the music to track 6 if that track is not
        /// already set. Once the cooldown has expired, up and down move choice with wrap-around,
        /// and A or start acts on the entry that choice now holds. In trial mode, Y opens sign-in
        /// or the marketplace.
        /// </summary>
        public void doStartMenu(Input input, Gestion jeu, Map map, GameObject player, ContentManager Content, Sword sword, Animations playerAnimations, PlayerIndex controllingPlayer, Lights lumiere, Projectiles projectilesAction)
        {
            if (!initialisation)
            {
                menuTempo = 15;
                initialisation = true;
                // Calls changeSong only when the track differs, so coming back from options or the
                // warning screen does not restart music that is already playing.
                if (jeu.musicNumber != 6)
                {
                    jeu.musicNumber = 6;
                    jeu.changeSong(Content);
                }
            }
            if (menuTempo <= 0)
            {
                if (input.down)
                {
                    choice++;
                    if (jeu.son == 1) jeu.click_sound.Play();        
                    storyTimer = 800;
                    menuTempo = 15;
                    // Wraps 4 → 5 → 1. For example, pressing down on Exit moves the highlight back
                    // to the first entry.
                    if (choice > 4) choice = 1;
                }
                if (input.up)
                {
                    choice--;
                    if (jeu.son == 1) jeu.click_sound.Play();        
                    storyTimer = 800;
                    menuTempo = 15;
                    // Wraps 1 → 0 → 4, so pressing up on the first entry highlights Exit.
                    if (choice < 1) choice = 4;
                }
                // This check runs after the up/down handling in the same call, so if a direction
                // and A are both pressed, A acts on the newly selected entry.
                if (choice == 1)
                {
                    if (input.A || input.start)
                    {
                        // In trial mode, starting always begins a fresh game: level 1, 3 hearts,
                        // no keys, the first character and Easy difficulty. The full game instead
                        // reloads the level and progress already held in jeu.
                        if (Guide.IsTrialMode)
                        {
                            if (jeu.son == 1) jeu.click_sound.Play();        
                            menuTempo = 15;
                            jeu.Level = 1;
                            jeu.coeursMax = 3;
                            jeu.evolution = 0;
                            jeu.clefs = 0;
                            jeu.scriptnumberMax = 0;
                            jeu.persoControlle = Constantes.Calbedex;
                            jeu.switchPersos = 0;
                            jeu.difficulty = Constantes.Easy;
                            // The level is reloaded before reinitPlayer and before the respawn
                            // point is read, so the respawn point takes the player position set up
                            // for that level.
                            map.rechargeLevel(jeu, player, Content, lumiere, projectilesAction);
                            Player.reinitPlayer(Content, jeu, player, sword, playerAnimations, lumiere);
                            previousMenuType = Constantes.startMenu;
                            onMenu = false;
                            // Records where the player stands after the reload. doGameOverMenu
                            // sends the player back here on an Easy-mode retry.
                            jeu.respawnPoint.X = player.x;
                            jeu.respawnPoint.Y = player.y;
                            initialisation = false;
                            storyTimer = 800;

                        }
                        else
                        {
                            if (jeu.son == 1) jeu.click_sound.Play();
                            menuTempo = 15;
                            map.rechargeLevel(jeu, player, Content, lumiere, projectilesAction);
                            Player.reinitPlayer(Content, jeu, player, sword, playerAnimations, lumiere);
                            previousMenuType = Constantes.startMenu;
                            onMenu = false;
                            jeu.respawnPoint.X = player.x;
                            jeu.respawnPoint.Y = player.y;
                            initialisation = false;
                            storyTimer = 800;

                        }
                    }
                }
                else
                {
                    if (choice == 2)
                    {
                        if (input.A || input.start)
                        {
                            if (jeu.son == 1) jeu.click_sound.Play();
                            menuTempo = 15;
                            choice = 1;
                            // Reset Game does not reset anything here. It opens the confirmation
                            // screen, doWarningMenu.
                            menuType = Constantes.warningMenu;
                            previousMenuType = Constantes.startMenu;
                            initialisation = false;
                            storyTimer = 800;
                        }
                    }
                    else
                    {
                        if (choice == 3)
                        {
                            if (input.A || input.start)
                            {
                                if (jeu.son == 1) jeu.click_sound.Play();        
                                menuTempo = 15;
                                choice = 1;
                                menuType = Constantes.optionsMenu;
                                // Recording the start menu lets doOptionsMenu return here when it
                                // closes.
                                previousMenuType = Constantes.startMenu;
                                initialisation = false;
                                storyTimer = 800;
                            }
                        }
                        else
                        {
                            if (choice == 4)
                            {
                                if (input.A || input.start)
                                {
                                    // Only sets a flag on Input. Shutting down is left to whoever
                                    // reads input.exit.
                                    input.exit = true;
                                }
                            }
                        }
                    }
                }
                if (Guide.IsTrialMode)
                {
                    if (input.Y) //Acheter
                    {
                        // The buy button needs a signed-in, non-guest profile. Without one it
                        // opens the sign-in guide, unless a guide is already showing. With one,
                        // the marketplace opens only if the profile is signed in to Live.
                        SignedInGamer signedInGamer = Gamer.SignedInGamers[controllingPlayer];
                        if (signedInGamer == null || signedInGamer.IsGuest)
                        {
                            if (!Guide.IsVisible) Guide.ShowSignIn(1, false);
                        }
                        else
                        {
                            if (signedInGamer.IsSignedInToLive) Guide.ShowMarketplace(controllingPlayer);
                        }
                    }
                }
            }
            else menuTempo--;

            // Runs on every call, outside the cooldown check.
            storyTimer--;
        }

        /// <summary>
        /// Cycles jeu.mode through 1..3 with up and down. A confirms the mode: a trial game starts
        /// the level straight away, and the full game goes on to the level picker. B returns to the
        /// title menu.
        /// </summary>
        public void doChooseDifficultyMenu(Input input, Gestion jeu, Map map, GameObject player, ContentManager Content, Sword sword, Animations playerAnimations, PlayerIndex controllingPlayer, Lights lumiere, Projectiles projectilesAction)
        {
            if (!initialisation)
            {
                menuTempo = 15;
                choose_difficulty = false;
                initialisation = true;
            }

            if (menuTempo <= 0)
            {
                if (input.down)
                {
                    jeu.mode++;
                    if (jeu.son == 1) jeu.click_sound.Play();        
                    menuTempo = 15;
                    // Wraps 3 → 4 → 1, and the up handler below wraps 1 → 0 → 3, the three
                    // positions drawChooseDifficultyMenu marks.
                    if (jeu.mode > 3) jeu.mode = 1;
                }
                if (input.up)
                {
                    jeu.mode--;
                    if (jeu.son == 1) jeu.click_sound.Play();        
                    menuTempo = 15;
                    if (jeu.mode < 1) jeu.mode = 3;
                }
                if (input.A || input.start)
                {
                    if (jeu.son == 1) jeu.click_sound.Play();        
                    menuTempo = 15;
                    // A trial game skips the level picker. It loads the level through
                    // map.changeLevel and leaves the menus at once.
                    if (Guide.IsTrialMode)
                    {
                        menuTempo = 15;
                        previousMenuType = Constantes.startMenu;

                        initialisation = false;
                        storyTimer = 800;
                        map.changeLevel(jeu, player, Content, sword, playerAnimations, lumiere, projectilesAction);
                        onMenu = false;
                    }
                    else
                    {
                        // The full game moves on to the level picker. onMenu stays true.
                        menuType = Constantes.chooseLevelMenu;
                        previousMenuType = Constantes.startMenu;
                    }
                    initialisation = false;
                    storyTimer = 800;
                }
                else //B
                {
                    if (input.B)
                    {
                        menuTempo = 15;
                        menuType = Constantes.startMenu;
                        previousMenuType = Constantes.chooseDifficultyMenu;
                        initialisation = false;
                        storyTimer = 800;
                    }
                }
            }
            else menuTempo--;
        }

        /// <summary>
        /// Draws the title background and four centred entries. Each unselected entry is drawn in
        /// white, and the selected entry is drawn again in gold afterwards. The first entry reads
        /// Start on level 1 and Continue on any later level.
        /// </summary>
        public void drawStartMenu(Map map, SpriteBatch spriteBatch, Rectangle viewportRect, SpriteFont font, Gestion jeu, PlayerIndex controllingPlayer)
        {
            spriteBatch.Draw(titleStartTexture, viewportRect, Color.White);

            if (choice != 1)
            {             
                if (jeu.Level == 1)
                {
                    string str = "Start";
                    // Centres the text on x = 320 by subtracting half its measured width. For
                    // example, a string 100 pixels wide is drawn from x = 270.
                    Vector2 fontOrigin = font.MeasureString(str) / 2;
                    spriteBatch.DrawString(font, str, new Vector2(320 - fontOrigin.X, 220), Color.White);
                }
                else
                {
                    string str = "Continue";
                    Vector2 fontOrigin = font.MeasureString(str) / 2;
                    spriteBatch.DrawString(font, str, new Vector2(320 - fontOrigin.X, 220), Color.White);
                }
            }
            if (choice != 2)
            {
                string str = "Reset Game";
                Vector2 fontOrigin = font.MeasureString(str) / 2;
                spriteBatch.DrawString(font, str, new Vector2(320 - fontOrigin.X, 270), Color.White);
            }
            if (choice != 3)
            {
                string str = "Options and Credits";
                Vector2 fontOrigin = font.MeasureString(str) / 2;
                spriteBatch.DrawString(font, str, new Vector2(320 - fontOrigin.X, 310), Color.White);
            }
            if (choice != 4)
            {
                string str = "Exit";
                Vector2 fontOrigin = font.MeasureString(str) / 2;
                spriteBatch.DrawString(font, str, new Vector2(320 - fontOrigin.X, 350), Color.White);
            }
            // Only the entry matching choice is drawn in gold, at the same position its white
            // version would have used.
            if (choice == 1)
            {
                if (jeu.Level == 1)
                {
                    string str = "Start";
                    Vector2 fontOrigin = font.MeasureString(str) / 2;
                    spriteBatch.DrawString(font, str, new Vector2(320 - fontOrigin.X, 220), Color.Gold);
                }
                else
                {
                    string str = "Continue";
                    Vector2 fontOrigin = font.MeasureString(str) / 2;
                    spriteBatch.DrawString(font, str, new Vector2(320 - fontOrigin.X, 220), Color.Gold);
                }
            }
            else
            {
                if (choice == 2)
                {
                    string str = "Reset Game";
                    Vector2 fontOrigin = font.MeasureString(str) / 2;
                    spriteBatch.DrawString(font, str, new Vector2(320 - fontOrigin.X, 270), Color.Gold);
                }
                else
                {
                    if (choice == 3)
                    {
                        string str = "Options and Credits";
                        Vector2 fontOrigin = font.MeasureString(str) / 2;
                        spriteBatch.DrawString(font, str, new Vector2(320 - fontOrigin.X, 310), Color.Gold);
                    }
                    else
                    {
                        if (choice == 4)
                        {
                            string str = "Exit";
                            Vector2 fontOrigin = font.MeasureString(str) / 2;
                            spriteBatch.DrawString(font, str, new Vector2(320 - fontOrigin.X, 350), Color.Gold);
                        }
                    }
                }
            }
            // The buy prompt appears only in trial mode with a profile signed in to Live, the same
            // case in which doStartMenu's Y handler opens the marketplace.
            SignedInGamer signedInGamer = Gamer.SignedInGamers[controllingPlayer];
            if (signedInGamer != null)
            {
                if (Guide.IsTrialMode && signedInGamer.IsSignedInToLive)
                {
                    spriteBatch.Draw(buyTexture, new Vector2(450, 300), Color.White);
                }
            }
        }

        public void drawChooseDifficultyMenu(Map map, SpriteBatch spriteBatch, Rectangle viewportRect, SpriteFont font, Gestion jeu, PlayerIndex controllingPlayer)
        {
            spriteBatch.Draw(titleStartTexture, viewportRect, Color.White);
           
            // Draws the coin marker beside the row for modes 1, 2 or 3. Any other value of
            // jeu.mode draws no marker.
            if (jeu.mode == 1) spriteBatch.Draw(jeu.coin_image, new Vector2(243, 165), Color.White);
            else
            {
                if (jeu.mode == 2) spriteBatch.Draw(jeu.coin_image, new Vector2(230, 198), Color.White);
                else
                {
                    if (jeu.mode == 3) spriteBatch.Draw(jeu.coin_image, new Vector2(220, 228), Color.White);
                }
            }
        }

        /// <summary>
        /// Level picker. On entry it shows jeu.levelMax and clears jeu.emeraudes. Left and right
        /// step the level between 1 and levelMax without wrapping. A loads the chosen level, and B
        /// returns to the title menu.
        /// </summary>
        public void doChooseLevelMenu(Input input, Gestion jeu, Map map, GameObject player, ContentManager Content, Sword sword, Animations playerAnimations, Lights lumiere, Projectiles projectilesAction)
        {
            if (!initialisation)
            {
                // Starts on the furthest unlocked level, so confirming straight away plays the
                // newest level.
                jeu.Level = jeu.levelMax;
                jeu.emeraudes = 0;
                menuTempo = 8;
                initialisation = true;
            }

            if (menuTempo <= 0)
            {
                
                if (input.right)
                {
                    // The level is clamped rather than wrapped. For example, with levelMax 5,
                    // pressing right on 5 does nothing, and pressing left on 1 does nothing.
                    if (jeu.Level < jeu.levelMax)
                    {
                        jeu.Level ++;
                        // Stepping uses the shorter 8-call cooldown and plays no click sound,
                        // unlike the other menus.
                        menuTempo = 8;
                        droite = 20;
                        gauche = 0;
                    }
                }
                if (input.left)
                {
                    if (jeu.Level > 1)
                    {
                        jeu.Level --;
                        menuTempo = 8;
                        gauche = 20;
                        droite = 0;
                    }
                }
                
                if (input.A || input.start)
                {
                    if (jeu.son == 1) jeu.click_sound.Play();        
                    menuTempo = 15;
                    // menuType stays on the level picker while onMenu goes false, so reopening the
                    // menus lands here unless another handler changes menuType.
                    menuType = Constantes.chooseLevelMenu;
                    previousMenuType = Constantes.chooseLevelMenu;
                    initialisation = false;
                    storyTimer = 800;
                    // map.changeLevel receives one less than the level shown. For example,
                    // confirming Level 3 calls changeLevel with jeu.Level equal to 2.
                    jeu.Level --;
                    map.changeLevel(jeu, player, Content, sword, playerAnimations, lumiere, projectilesAction);
                    onMenu = false;
                }
                else //B
                {
                    if (input.B)
                    {
                        menuTempo = 15;
                        menuType = Constantes.startMenu;
                        previousMenuType = Constantes.chooseLevelMenu;
                        initialisation = false;
                        storyTimer = 800;
                    }
                }
            }
            else menuTempo --;
            // Both counters fall on every call, cooldown or not, so after a move the counter just
            // set stays positive for 20 calls.
            droite --;
            gauche --;
        }

        /// <summary>
        /// Shows only the current level number, drawn as a black copy offset by one pixel under a
        /// white copy to give it a shadow.
        /// </summary>
        public void drawChooseLevelMenu(Map map, SpriteBatch spriteBatch, Rectangle viewportRect, SpriteFont font, Gestion jeu, Scores[] score)
        {
            spriteBatch.DrawString(font, "Level " + jeu.Level, new Vector2(201, 236), Color.Black);
            spriteBatch.DrawString(font, "Level " + jeu.Level, new Vector2(200, 235), Color.White);
        }

        /// <summary>
        /// Pause menu with three entries: Continue, Options and Credits, and Title Screen. Only A
        /// confirms here; start is not checked.
        /// </summary>
        public void doPauseMenu(Input input, Gestion jeu, Map map, GameObject player, ContentManager Content)
        {
            if (!initialisation)
            {
                menuTempo = 15;
                initialisation = true;
            }
            if (menuTempo <= 0)
            {
                if (input.down)
                {
                    choice++;
                    if (jeu.son == 1) jeu.click_sound.Play();        
                    menuTempo = 15;
                    if (choice > 3) choice = 1;
                }
                if (input.up)
                {
                    choice--;
                    if (jeu.son == 1) jeu.click_sound.Play();        
                    menuTempo = 15;
                    if (choice < 1) choice = 3;
                }
                if (choice == 1)
                {
                    if (input.A)
                    {
                        if (jeu.son == 1) jeu.click_sound.Play();        
                        menuTempo = 15;
                        // Resuming leaves menuType as it is and only clears onMenu.
                        previousMenuType = Constantes.pauseMenu;
                        choice = 1;
                        initialisation = false;
                        onMenu = false;
                        
                    }
                }
                else
                {
                    if (choice == 2)
                    {
                        if (input.A)
                        {
                            if (jeu.son == 1) jeu.click_sound.Play();        
                            menuTempo = 15;
                            choice = 1;
                            menuType = Constantes.optionsMenu;
                            // Recording the pause menu makes doOptionsMenu return here when it
                            // closes.
                            previousMenuType = Constantes.pauseMenu;
                            initialisation = false;
                        }
                    }
                    else
                    {
                        if (choice == 3)
                        {
                            if (input.A)
                            {
                                if (jeu.son == 1) jeu.click_sound.Play();        
                                menuTempo = 15;
                                // Calls changeSong before menuType is switched, then requests a
                                // game load, so the title menu comes back with saved progress.
                                jeu.changeSong(Content);
                                menuType = Constantes.startMenu;
                                previousMenuType = Constantes.pauseMenu;
                                storyTimer = 800;
                                choice = 1;
                                jeu.GameLoadRequested = true;
                                initialisation = false;
                            }
                        }
                    }
                }
            }
            else menuTempo--;
        }

        /// <summary>
        /// Draws the pause panel over the current frame without a full-screen background, then the
        /// centred entries, with the selected one redrawn in gold.
        /// </summary>
        public void drawPauseMenu(SpriteBatch spriteBatch, Rectangle viewportRect, SpriteFont font, Gestion jeu)
        {
            spriteBatch.Draw(jeu.woodwall, new Vector2(123, 105), Color.White);

            string str = "PAUSE MENU";
            Vector2 fontOrigin = font.MeasureString(str) / 2;
            spriteBatch.DrawString(font, str, new Vector2(320 - fontOrigin.X, 130), Color.LightYellow);

            if (choice != 1)
            {
                str = "Continue";
                fontOrigin = font.MeasureString(str) / 2;
                spriteBatch.DrawString(font, str, new Vector2(320 - fontOrigin.X, 200), Color.White);
            }
            if (choice != 2)
            {
                str = "Options and Credits";
                fontOrigin = font.MeasureString(str) / 2;
                spriteBatch.DrawString(font, str, new Vector2(320 - fontOrigin.X, 250), Color.White);
            }
            if (choice != 3)
            {
                str = "Title Screen";
                fontOrigin = font.MeasureString(str) / 2;
                spriteBatch.DrawString(font, str, new Vector2(320 - fontOrigin.X, 300), Color.White);
            }
            if (choice == 1)
            {
                str = "Continue";
                fontOrigin = font.MeasureString(str) / 2;
                spriteBatch.DrawString(font, str, new Vector2(320 - fontOrigin.X, 200), Color.Gold);
            }
            else
            {
                if (choice == 2)
                {
                    str = "Options and Credits";
                    fontOrigin = font.MeasureString(str) / 2;
                    spriteBatch.DrawString(font, str, new Vector2(320 - fontOrigin.X, 250), Color.Gold);
                }
                else
                {
                    if (choice == 3)
                    {
                        str = "Title Screen";
                        fontOrigin = font.MeasureString(str) / 2;
                        spriteBatch.DrawString(font, str, new Vector2(320 - fontOrigin.X, 300), Color.Gold);
                    }
                }
            }
        }

        /// <summary>
        /// Credits screen. B or start goes back to options. It has no setup step and does not touch
        /// previousMenuType, so options still returns to whichever menu opened it.
        /// </summary>
        public void doCreditsMenu(Input input, Gestion jeu, ContentManager Content)
        {
            if (menuTempo <= 0)
            {
                if (input.B || input.start)
                {
                    if (jeu.son == 1) jeu.click_sound.Play();        
                    menuTempo = 15;
                    // choice is reset to 1, so options opens with its first row selected.
                    menuType = Constantes.optionsMenu;
                    storyTimer = 800;
                    choice = 1;
                    initialisation = false;
                }
            }
            else menuTempo --;
        }

        public void drawCreditsMenu(Rectangle viewportRect, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(creditsTexture, viewportRect, Color.White);
        }

        /// <summary>
        /// Options screen with three rows: sound, vibrations and difficulty. Left or right toggles
        /// the selected row. A, B or start goes back to previousMenuType, and Y opens credits.
        /// </summary>
        public void doOptionsMenu(Input input, Gestion jeu, ContentManager Content)
        {
            if (menuTempo <= 0)
            {
                if (input.down)
                {
                    choice++;
                    if (jeu.son == 1) jeu.click_sound.Play();        
                    menuTempo = 15;
                    if (choice > 3) choice = 1;
                }
                if (input.up)
                {
                    choice--;
                    if (jeu.son == 1) jeu.click_sound.Play();        
                    menuTempo = 15;
                    if (choice < 1) choice = 3;
                }
                if (choice == 1)
                {
                    if (input.right || input.left)
                    {
                        // The click plays before the toggle, so switching sound off still clicks
                        // and switching it on is silent.
                        if (jeu.son == 1) jeu.click_sound.Play();        
                        if (jeu.son == 1) jeu.son = 0;
                        else jeu.son = 1;
                        menuTempo = 15;
                    }
                }
                else
                {
                    if (choice == 2)
                    {
                        if (input.right || input.left)
                        {
                            if (jeu.son == 1) jeu.click_sound.Play();        
                            if (jeu.vibrations) jeu.vibrations = false;
                            else jeu.vibrations = true;
                            menuTempo = 15;
                        }
                    }
                    else
                    {
                        if (choice == 3)
                        {
                            if (input.right || input.left)
                            {
                                if (jeu.son == 1) jeu.click_sound.Play();        
                                if (jeu.difficulty == Constantes.Normal) jeu.difficulty = Constantes.Easy;
                                else jeu.difficulty = Constantes.Normal;
                                menuTempo = 15;
                            }                 
                        }
                    }
                }

                if (input.A || input.B || input.start)
                {
                    if (jeu.son == 1) jeu.click_sound.Play();        
                    menuTempo = 15;
                    // Returns to the screen recorded by whichever menu opened options.
                    menuType = previousMenuType;
                    // With sound on, previousMusicNumber is lowered by one before changeSong. With
                    // sound off, playback stops at once.
                    if (jeu.son == 1)
                    {
                        jeu.previousMusicNumber--;
                        jeu.changeSong(Content);
                    }
                    else MediaPlayer.Stop();
                    storyTimer = 800;
                    choice = 1;
                    initialisation = false;

                }
                // Checked after the exit test, so if A and Y are pressed together, menuType ends
                // on credits.
                if (input.Y)
                {
                    if (jeu.son == 1) jeu.click_sound.Play();        
                    menuTempo = 15;
                    menuType = Constantes.creditsMenu;
                    storyTimer = 800;
                    choice = 1;
                    initialisation = false;
                }
            }
            else menuTempo--;
        }

        /// <summary>
        /// Marks the selected row only. The coin sits at x = 283 when the setting is on or Normal
        /// and at x = 440 otherwise, on rows y = 325, 360 and 395.
        /// </summary>
        public void drawOptionsMenu(Rectangle viewportRect, SpriteBatch spriteBatch, Gestion jeu)
        {
            spriteBatch.Draw(optionsTexture, viewportRect, Color.White);
            if (choice == 1)
            {
                if (jeu.son == 1) spriteBatch.Draw(jeu.coin_image, new Vector2(283, 325), Color.White);
                else spriteBatch.Draw(jeu.coin_image, new Vector2(440, 325), Color.White);
            }
            else
            {
                if (choice == 2)
                {
                    if (jeu.vibrations) spriteBatch.Draw(jeu.coin_image, new Vector2(283, 360), Color.White);
                    else spriteBatch.Draw(jeu.coin_image, new Vector2(440, 360), Color.White);
                }
                else
                {
                    if (choice == 3)
                    {
                        if (jeu.difficulty == Constantes.Normal) spriteBatch.Draw(jeu.coin_image, new Vector2(283, 395), Color.White);
                        else spriteBatch.Draw(jeu.coin_image, new Vector2(440, 395), Color.White);
                    }
                }
            }
        }

        /// <summary>
        /// Game-over screen, waiting for A. Normal difficulty, a boss fight, a no-respawn area and
        /// a wagon ride all send the player back to the title menu with a game load. Otherwise the
        /// current level is reloaded and the player restarts at the recorded respawn point.
        /// </summary>
        public void doGameOverMenu(Input input, Gestion jeu, ContentManager Content, Map map, GameObject player, Sword sword, Animations playerAnimations, Lights lumiere, Projectiles projectilesAction)
        {
            if (!initialisation)
            {
                menuTempo = 15;
                initialisation = true;
                // On entry, the first follower position is pinned to the player's position.
                player.positionFollowers[0].X = player.x;
                player.positionFollowers[0].Y = player.y;
            }

            if (menuTempo <= 0)
            {
                if (input.A)
                {
                    // This condition is the exact inverse of the Easy-mode test in
                    // drawGameOverMenu, as long as difficulty holds Normal or Easy, so the shown
                    // message matches what A does.
                    if (jeu.difficulty == Constantes.Normal || jeu.boss_exists == 1 || jeu.norespawn || jeu.persoControlle == Constantes.Wagon)
                    {
                        if (jeu.son == 1) jeu.click_sound.Play();        
                        menuTempo = 15;
                        // previousMusicNumber is set to one above musicNumber before changeSong.
                        jeu.previousMusicNumber = jeu.musicNumber + 1;
                        jeu.changeSong(Content);
                        menuType = Constantes.startMenu;
                        previousMenuType = Constantes.gameOverMenu;
                        player.alive = true;
                        storyTimer = 800;
                        choice = 1;
                        jeu.GameLoadRequested = true;
                        initialisation = false;
                    }
                    else
                    {
                        if (jeu.son == 1) jeu.click_sound.Play();
                        menuTempo = 15;

                        // The level is reloaded and the player reinitialised before the position
                        // is set, so the respawn point is written last and is not replaced by the
                        // level's start position.
                        map.rechargeLevel(jeu, player, Content, lumiere, projectilesAction);
                        Player.reinitPlayer(Content, jeu, player, sword, playerAnimations, lumiere);

                        player.alive = true;
                        player.x = jeu.respawnPoint.X;
                        player.y = jeu.respawnPoint.Y;

                        jeu.previousMusicNumber = jeu.musicNumber + 1;
                        jeu.changeSong(Content);

                        choice = 1;
                        previousMenuType = Constantes.gameOverMenu;
                        onMenu = false;
                        initialisation = false;
                        storyTimer = 800;
                    }
                }
            }
            else menuTempo--;
        }

        /// <summary>
        /// Picks the message that matches doGameOverMenu's branch. Boss or no-respawn is tested
        /// before wagon, so a boss fight on a wagon shows the Boss Fight text.
        /// </summary>
        public void drawGameOverMenu(Rectangle viewportRect, SpriteBatch spriteBatch, Gestion jeu, SpriteFont font)
        {
            spriteBatch.Draw(gameOverTexture, viewportRect, Color.White);
            if (jeu.difficulty == Constantes.Easy && jeu.boss_exists != 1 && !jeu.norespawn && jeu.persoControlle != Constantes.Wagon) spriteBatch.DrawString(font, "Easy Mode: Press A to return to the last zone!", new Vector2(120, 403), Color.White);
            else
            {
                if (jeu.boss_exists == 1 || jeu.norespawn) spriteBatch.DrawString(font, "Boss Fight: Press A to return to the title screen!", new Vector2(95, 403), Color.White);
                else
                {
                    if (jeu.persoControlle == Constantes.Wagon) spriteBatch.DrawString(font, "Wagon ride: Press A to return to the title screen!", new Vector2(95, 403), Color.White);
                    else spriteBatch.DrawString(font, "Normal Mode: Press A to return to the title screen!", new Vector2(75, 403), Color.White);
                }
            }
        }

        /// <summary>
        /// Plays a story slideshow. Even stages slide from (-640,-480) down to the origin, and odd
        /// stages slide from (640,480) back up to it. Each stage waits 10 calls before moving. A, B
        /// or start skips to the title menu.
        /// </summary>
        public void doStoryMenu(Input input, Gestion jeu, ContentManager Content)
        {
            if (!initialisation)
            {
                storyScreen = 0;
                x = -640;
                y = -480;
                wait = 10;
                menuTempo = 15;
                initialisation = true;
            }

            if (wait <= 0)
            {
                if (storyScreen == 0 || storyScreen == 2 || storyScreen == 4)
                {
                    // The even stages move 2 pixels per call. x needs 320 calls to go from -640 to
                    // 0, while y reaches 0 after 240 calls and stays there, so only x decides when
                    // the slide ends.
                    if (x < 0) x += 2;
                    if (y < 0) y += 2;
                    if (x != 0) { }
                    else
                    {
                        x = 640;
                        y = 480;
                        // After stage 0 comes 1 and after stage 2 comes 3. When stage 4 finishes,
                        // this branch resets the story state and returns to the title menu.
                        if (storyScreen < 4) storyScreen++;
                        else
                        {
                            menuTempo = 15;
                            menuType = Constantes.startMenu;
                            previousMenuType = Constantes.storyMenu;
                            storyTimer = 800;
                            storyScreen = 0;
                            x = -640;
                            y = -480;
                            choice = 1;                            
                            initialisation = false;
                        }
                        // Set after the reset too, so the 10-call wait is also pending when the
                        // story is next entered.
                        wait = 10;
                    }
                }
                else
                {
                    if (x > 0) x -= 2;
                    if (y > 0) y -= 2;
                    if (x != 0) { }
                    else
                    {
                        x = -640;
                        y = -480;
                        // choice is incremented each time an odd stage finishes, and it is set
                        // back to 1 whenever the story ends.
                        choice++;
                        if (storyScreen < 5) storyScreen++;
                        else
                        {
                            menuTempo = 15;
                            menuType = Constantes.startMenu;
                            previousMenuType = Constantes.storyMenu;
                            storyTimer = 800;
                            storyScreen = 0;
                            x = -640;
                            y = -480;
                            choice = 1;
                            initialisation = false;
                        }
                        wait = 10;
                    }
                }
            }
            else wait--;

            // Skipping uses its own cooldown, checked independently of the slide, so a press can
            // end the story in the middle of a slide.
            if (menuTempo <= 0)
            {
                if (input.A || input.B || input.start)
                {
                    if (jeu.son == 1) jeu.click_sound.Play();        
                    menuTempo = 15;
                    menuType = Constantes.startMenu;
                    previousMenuType = Constantes.storyMenu;
                    storyTimer = 800;
                    storyScreen = 0;
                    x = -640;
                    y = -480;
                    choice = 1;                    
                    initialisation = false;
                }
            }
            else menuTempo--;
        }

        public void drawStory(Rectangle viewportRect, SpriteBatch spriteBatch, Gestion jeu)
        {

        }

        /// <summary>
        /// Ending sequence. Stage 0 mutes the menu click and plays the death sound for about 200
        /// calls. Stage 1 restores sound, starts track 1 and shows the first ending image for about
        /// 300 calls. Stage 2 slides the second image down over about 300 calls. Stage 3 waits for
        /// a button to return to the title menu.
        /// </summary>
        public void doEndMenu(Input input, Gestion jeu, ContentManager Content)
        {
            if (!initialisation)
            {
                storyScreen = 0;
                x = 0;
                y = -480;
                wait = 200;
                menuTempo = 15;
                initialisation = true;
                // son is set to 0 before the death sound plays, so stage 0 stays free of menu
                // clicks. It is set back to 1 at stage 1.
                jeu.son = 0;
                jeu.death_sound.Play();
            }
            if (storyScreen == 0)
            {
                // The switch happens only once wait goes below zero. Starting from 200, that takes
                // 201 decrements, and the stage changes on the call after that.
                if (wait < 0)
                {
                    storyScreen = 1;
                    wait = 300;
                    jeu.son = 1;
                    jeu.musicNumber = 1;
                    jeu.changeSong(Content);
                }
                else wait --;
            }
            else
            {
                if (storyScreen == 1)
                {
                    if (wait < 0)
                    {
                        storyScreen = 2;
                        wait = 300;
                    }
                    else wait--;
                }
                else
                {
                    if (storyScreen == 2)
                    {
                        // The image drops from y = -480 to 0 at 2 pixels per call, taking 240 of
                        // the stage's roughly 300 calls.
                        if (y < 0) y += 2;
                        if (wait < 0)
                        {
                            storyScreen = 3;
                        }
                        else wait--;
                    }
                }
            }
            // Buttons count only at stage 3. The else branch also runs during stages 0 to 2, so
            // the cooldown has long expired by the time stage 3 begins.
            if (menuTempo <= 0 && storyScreen == 3)
            {
                if (input.A || input.B || input.start)
                {
                    if (jeu.son == 1) jeu.click_sound.Play();        
                    menuTempo = 15;
                    menuType = Constantes.startMenu;
                    previousMenuType = Constantes.storyMenu;
                    // Requests a game load before going back to the title menu, as doPauseMenu and
                    // doGameOverMenu do.
                    jeu.GameLoadRequested = true;
                    jeu.changeSong(Content);
                    storyTimer = 800;
                    storyScreen = 0;
                    x = -640;
                    y = -480;
                    choice = 1; 
                    initialisation = false;
                }
            }
            else menuTempo--;
        }

        public void drawEnd(Rectangle viewportRect, SpriteBatch spriteBatch, Gestion jeu)
        {
            // The first image fills the screen from stage 1 on. The second is drawn at (x, y), and
            // since x is 0 throughout the ending, it only slides vertically.
            if (storyScreen >= 1) spriteBatch.Draw(endTexture[1], viewportRect, Color.White);
            if (storyScreen >= 2) spriteBatch.Draw(endTexture[2], new Vector2(x, y), Color.White);
        }

        /// <summary>
        /// Confirmation screen for Reset Game. jeu.question starts false (No), and up or down
        /// toggles it. A on Yes wipes progress, starts level 1 on Normal and requests a save. A on
        /// No, or B, returns to the title menu.
        /// </summary>
        public void doWarningMenu(Input input, Gestion jeu, Map map, GameObject player, ContentManager Content, Sword sword, Animations playerAnimations, PlayerIndex controllingPlayer, Lights lumiere, Projectiles projectilesAction)
        {
            if (!initialisation)
            {
                menuTempo = 15;
                jeu.question = false;
                initialisation = true;
            }
            
            if (menuTempo <= 0)
            {
                if (input.down)
                {
                    // Up and down do the same thing here, because with only two answers either
                    // direction flips the selection.
                    if (jeu.question) jeu.question = false;
                    else jeu.question = true;
                    if (jeu.son == 1) jeu.click_sound.Play();        
                    menuTempo = 15;
                }
                if (input.up)
                {
                    if (jeu.question) jeu.question = false;
                    else jeu.question = true;
                    if (jeu.son == 1) jeu.click_sound.Play();        
                    menuTempo = 15;
                }
                if (input.A || input.start)
                {
                    if (jeu.question)
                    {
                        if (jeu.son == 1) jeu.click_sound.Play();
                        menuTempo = 15;
                        // This is the same reset as the trial start in doStartMenu, except that
                        // difficulty is set to Normal instead of Easy.
                        jeu.Level = 1;
                        jeu.coeursMax = 3;
                        jeu.evolution = 0;
                        jeu.clefs = 0;
                        jeu.scriptnumberMax = 0;
                        jeu.persoControlle = Constantes.Calbedex;
                        jeu.switchPersos = 0;
                        jeu.difficulty = Constantes.Normal;
                        map.rechargeLevel(jeu, player, Content, lumiere, projectilesAction);
                        Player.reinitPlayer(Content, jeu, player, sword, playerAnimations, lumiere);
                        // The save is requested after the reload and reinit, so the state written
                        // is the freshly reset one.
                        jeu.GameSaveRequested = true;
                        previousMenuType = Constantes.startMenu;
                        onMenu = false;
                        initialisation = false;
                        storyTimer = 800;
                    }
                    else
                    {
                        if (jeu.son == 1) jeu.click_sound.Play();
                        menuTempo = 15;
                        choice = 1;
                        menuType = Constantes.startMenu;
                        previousMenuType = Constantes.warningMenu;
                        initialisation = false;
                        storyTimer = 800;
                    }
                }
                else
                {
                    if (input.B)
                    {
                        if (jeu.son == 1) jeu.click_sound.Play();
                        menuTempo = 15;
                        choice = 1;
                        menuType = Constantes.startMenu;
                        previousMenuType = Constantes.warningMenu;
                        initialisation = false;
                        storyTimer = 800;
                    }
                }
            }
            else menuTempo--;
        }

        /// <summary>
        /// Draws the title background and the warning panel, then uses a bullet sprite as the
        /// cursor: (286,188) marks No and (280,215) marks Yes.
        /// </summary>
        public void drawWarningMenu(SpriteBatch spriteBatch, Rectangle viewportRect, Gestion jeu, Projectiles proj)
        {
            spriteBatch.Draw(titleStartTexture, viewportRect, Color.White);
            spriteBatch.Draw(jeu.warning_panel, new Vector2(123, 105), Color.White);
            if (!jeu.question) spriteBatch.Draw(proj.Bullet_image1, new Vector2(286, 188), Color.White);
            else spriteBatch.Draw(proj.Bullet_image1, new Vector2(280, 215), Color.White);
        }
    }
}
