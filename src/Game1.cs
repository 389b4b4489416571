/*
 * Runs the game's per-frame loop. Update either hands the frame to the menu routine chosen by
 * menu.menuType or advances gameplay, and Draw picks the matching drawing calls in the same way.
 * LoadContent builds every shared object and fixed-size pool once, and they are then passed by
 * reference to the static helpers on every frame. Saving and loading take several frames: a flag
 * on jeu opens the storage selector, a later frame collects the device, and then DoSaveGame or
 * DoLoadGame run synchronously for as long as jeu's request flags stay set. Gamepad input is
 * copied into the shared Input object and compared against the previous frame's state so that
 * presses register only once.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace Calbedex
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;             
        Random random = new Random();
        Rectangle viewportRect;

        
        /// <summary>
        /// Gamepad whose input is read every frame; doLogoMenu sets it to the first pad that
        /// presses A, or to PlayerIndex.One when the keyboard A key is used.
        /// </summary>
        PlayerIndex controllingPlayer = PlayerIndex.One;
        /// <summary>
        /// Pad state from the last read, shared by HandleInput and HandleOKKey, so a held button is
        /// reported only on the frame it goes down.
        /// </summary>
        GamePadState previousGamePadState;
        /// <summary>
        /// Set by HandleInput when the controlling pad is not connected, and read by Draw to show
        /// the centred warning texture.
        /// </summary>
        bool gamePadDisconnected = false;
        /// <summary>
        /// Shared state object passed to nearly every call; its flags drive saving, loading, level
        /// changes, scripts, dialogs and boss explosions.
        /// </summary>
        Gestion jeu;
        GameObject player;    
        Sword sword;
        Animations playerAnimations;
        Sword[] fireballs;
        GameObject[] enemies;
        GameObject[] boss;
        Map map;        
        Input input;
        SpriteFont font;
        SpriteFont Bigfont;
        Stars stars;
        Plateformes[] plateformes;
        Spikeballs[] spikeballs;
        Saw[]    saws;
        FallingRocks[] rocks;
        Scores[] scores;
        Menu menu;
        Texture2D explosionTexture;
        Particles explosion;
        Lights lumiere;
        Script script;
        Dialogues dialogues;
        /// <summary>
        /// Single instance that runs the projectile logic and drawing over the pool held in
        /// projectiles; PNJaction and PNJ below follow the same split.
        /// </summary>
        Projectiles projectilesAction;
        Projectiles[] projectiles;
        PNJ PNJaction;
        GameObject[] PNJ;

        /// <summary>
        /// Async handle from the storage selector; it is only read while GameSaveRequested below is
        /// true, and that is set in the same block that assigns it.
        /// </summary>
        IAsyncResult result;
        StorageDevice device;
        StorageContainer container;
        /// <summary>
        /// Means "selector opened, device not yet collected"; this is separate from
        /// jeu.GameSaveRequested, which asks for an actual write.
        /// </summary>
        bool GameSaveRequested = false;
        /// <summary>
        /// Prevents BeginShowSelector from being called again while a selector is already pending.
        /// </summary>
        bool StorageDeviceSelectorShown = false;

        /// <summary>
        /// Sets up the graphics device manager and the back buffer size, and makes content paths
        /// resolve under the Content folder.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = Constantes.BackBufferWidth;  //640  
            graphics.PreferredBackBufferHeight = Constantes.BackBufferHeight;  //480   
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Adds the GamerServicesComponent, which XNA requires before Guide, SignedInGamers and the
        /// StorageDevice selector used by the save code can work.
        /// </summary>
        protected override void Initialize()
        {
            Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
            base.Initialize();
        }

        /// <summary>
        /// Creates every object the loop uses. map.loadMap needs jeu and player, so those must
        /// exist before it runs, and menu must exist before the first Update reads menu.onMenu.
        /// </summary>
        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            jeu = new Gestion(Content);
            playerAnimations = new Animations(Content);
            // Player, enemies, bosses and PNJ all share the same playerAnimations instance, and
            // each is built with the same second argument.
            player = new GameObject(playerAnimations, 25);
            sword = new Sword(Content);
            // Fixed pools are filled up front, so later code can index any slot without null
            // checks; the pool sizes come from Constantes.
            fireballs = new Sword[Constantes.maxFireballs];        
                    for (int i = 0; i < Constantes.maxFireballs; i++)
                    {
                        fireballs[i] = new Sword(Content);
                    }
            projectilesAction = new Projectiles(Content);
            projectiles = new Projectiles[Constantes.maxBullets];
                for (int i = 0; i < Constantes.maxBullets; i++)
                {
                    projectiles[i] = new Projectiles(Content);
                }
            enemies = new GameObject[Constantes.maxEnemies];
                for (int i = 0; i < Constantes.maxEnemies; i++)
                {
                    enemies[i] = new GameObject(playerAnimations, 25);
                }
            boss = new GameObject[Constantes.BOSS_MAX];
                for (int i = 0; i < Constantes.BOSS_MAX; i++)
                {
                    boss[i] = new GameObject(playerAnimations, 25);
                }

            map = new Map(jeu, Content);

            input = new Input();

            map.loadMap(jeu,player,Content);           
            font = Content.Load<SpriteFont>("Fonts//GameFont");
            Bigfont = Content.Load<SpriteFont>("Fonts//SpriteFont1");
            stars = new Stars(Content);
            plateformes = new Plateformes[Constantes.PLATEFORMES_MAX];
                for (int i = 0; i < Constantes.PLATEFORMES_MAX; i++)
                {
                    plateformes[i] = new Plateformes();
                }
            spikeballs = new Spikeballs[Constantes.SPIKEBALLS_MAX];
                for (int i = 0; i < Constantes.SPIKEBALLS_MAX; i++)
                {
                    spikeballs[i] = new Spikeballs(Content);
                }
            // The saw pool size is written literally in both the array size and the loop bound, so
            // the two must be changed together.
            saws = new Saw[25];
                for (int i = 0; i < 25; i++)
                {
                    saws[i] = new Saw();
                }
            rocks = new FallingRocks[Constantes.ROCKS_MAX];
                for (int i = 0; i < Constantes.ROCKS_MAX; i++)
                {
                    rocks[i] = new FallingRocks();
                }
            // Three score entries, indices 0 to 2 inclusive; they are only used when drawing the
            // level-choice menu.
            scores = new Scores[3];
                for (int i = 0; i <= 2; i++)
                {
                    scores[i] = new Scores();
                }
            PNJaction = new PNJ();
            PNJ = new GameObject[Constantes.maxPNJ];                
                for (int i=0 ; i < Constantes.maxPNJ ; i++)
                {
                    PNJ[i] = new GameObject(playerAnimations, 25);
                }

            // Full viewport rectangle, captured once here and passed to every menu and map draw
            // call.
            viewportRect = new Rectangle(0, 0, graphics.GraphicsDevice.Viewport.Width,
				graphics.GraphicsDevice.Viewport.Height);

            Player.initPlayer(Content, jeu,player, sword, playerAnimations, lumiere);

            menu = new Menu(Content);
            explosion = new Particles();
            explosionTexture = Content.Load<Texture2D>("Lights//explosion2");
            lumiere = new Lights(Content);
            script = new Script();
            dialogues = new Dialogues(Content);
       }

        protected override void UnloadContent()
        {
        }

        protected override void Update(GameTime gameTime)
        {
           // When the window loses focus during play, the pause menu is forced on; if a menu is
           // already open, it is left as it is.
           if (!IsActive)
            {
               if (!menu.onMenu)
                {
                    menu.onMenu = true;
                    menu.menuType = Constantes.pauseMenu;
                }
            }
           // Storage step one: a request on jeu (set by doLogoMenu) opens the device selector once
           // and marks it as pending.
           if (jeu.initializeStorageDevice)
               if (!StorageDeviceSelectorShown)
               {
                    GameSaveRequested = true;
                    jeu.initializeStorageDevice = false;

                    StorageDeviceSelectorShown = true;
                    // No callback is given, so completion is polled on later frames through
                    // result.IsCompleted.
                    result = StorageDevice.BeginShowSelector(controllingPlayer, null, null);
               }
            // Storage step two: the && short-circuits, so result is only touched after the
            // selector has been opened; collecting the device clears both pending flags.
            if (GameSaveRequested && result.IsCompleted)
                {
                    device = StorageDevice.EndShowSelector(result);
                    GameSaveRequested = false;
                    StorageDeviceSelectorShown = false;
                }

            // Storage step three runs on every frame while a connected device is known. A save
            // request takes precedence over a load request, and each flag stays set until its
            // routine clears it, so a routine that returns early is retried on the next frame.
            if (device != null && device.IsConnected)
                if (jeu.GameSaveRequested)
                {
                    try
                    {
                        DoSaveGame(device);
                    }
                    catch (Exception e)
                    {
                        // On failure the request flag is cleared so the attempt is not repeated
                        // every frame, and the container field is disposed if it holds one.
                        System.Diagnostics.Debug.WriteLine("Savefile not saved: " + e.Message);
                        jeu.GameSaveRequested = false;
                        if (container != null) container.Dispose();
                    }
                }
                else if (jeu.GameLoadRequested)
                {
                    try
                    {
                        DoLoadGame(device);
                    }
                    catch (Exception e)
                    {
                        // The load failure is handled like a failed save: the request is dropped
                        // and any container is disposed.
                        System.Diagnostics.Debug.WriteLine("Savefile not loaded: " + e.Message);
                        jeu.GameLoadRequested = false;
                        if (container != null) container.Dispose();
                    }
                }

        // When jeu.win reaches 1, the next level is loaded and the player is set up again; win is
        // then reset to 0 so this runs only once.
        if (jeu.win == 1)
        {
                map.changeLevel(jeu, player, Content, sword, playerAnimations, lumiere, projectilesAction);
                Player.initPlayer(Content, jeu, player, sword, playerAnimations, lumiere);
                jeu.win = 0;
        }
        // Only one menu routine runs per frame. HandleInput runs first so that routine sees fresh
        // input, and a menuType change it makes takes effect on the next frame.
        if (menu.onMenu)
        {
            HandleInput(); 
            if (menu.menuType == Constantes.logoMenu) doLogoMenu();
            else if (menu.menuType == Constantes.startMenu)
                {
                    menu.doStartMenu(input, jeu, map, player, Content, sword, playerAnimations, controllingPlayer, lumiere, projectilesAction);
                    titleScreenUpdate(); 
                }
            else if (menu.menuType == Constantes.chooseDifficultyMenu)
                {
                    menu.doChooseDifficultyMenu(input, jeu, map, player, Content, sword, playerAnimations, controllingPlayer, lumiere, projectilesAction);
                }
            else if (menu.menuType == Constantes.chooseLevelMenu)
                {
                    menu.doChooseLevelMenu(input, jeu, map, player, Content, sword, playerAnimations, lumiere, projectilesAction);
                }
            else if (menu.menuType == Constantes.pauseMenu)
                {
                    menu.doPauseMenu(input, jeu, map, player, Content);
                }
            else if (menu.menuType == Constantes.creditsMenu)
                {
                    menu.doCreditsMenu(input, jeu, Content);
                }
            else if (menu.menuType == Constantes.optionsMenu)
                {
                    menu.doOptionsMenu(input, jeu, Content);
                }
            else if (menu.menuType == Constantes.gameOverMenu)
                {
                    menu.doGameOverMenu(input, jeu, Content, map, player, sword, playerAnimations, lumiere, projectilesAction);
                }
            else if (menu.menuType == Constantes.storyMenu)
                {
                    menu.doStoryMenu(input, jeu, Content);
                }
            else if (menu.menuType == Constantes.endMenu)
                {
                    menu.doEndMenu(input, jeu, Content);
                }
            else if (menu.menuType == Constantes.warningMenu)
                {
                    menu.doWarningMenu(input, jeu, map, player, Content, sword, playerAnimations, controllingPlayer, lumiere, projectilesAction);
                }
        }
        else
        {
            // Gameplay reads its own input inside UpdateGame, because scripts and dialogs need
            // different input handling.
            UpdateGame(gameTime);
        }
         // Runs on menus as well, so the rumble keeps fading while the game is paused.
         UpdateVibrations();
         base.Update(gameTime);
        }

        /// <summary>
        /// Advances one gameplay frame: it handles pausing, input, the controlled character and the
        /// sword, or the death fall. The world updates after the if/else then run on every gameplay
        /// frame, including the frame on which pause was pressed.
        /// </summary>
        public void UpdateGame(GameTime gameTime)
        {
            // input.start here still holds what the previous input read stored, because this
            // frame's read happens further down.
            if (input.start && !menu.onMenu)
            {
                menu.onMenu = true;
                menu.menuType = Constantes.pauseMenu;
                menu.initialisation = false;
            }
            else
            {
                if (player.alive)
                {
                    // There are three input modes. While a script runs without a dialog, the
                    // script drives the frame and the pad is not read. During a dialog, only A is
                    // read. Otherwise the full pad is read.
                    if (jeu.onScript && !jeu.onDialog) script.doScript(jeu, input, Content, explosion, gameTime, player);
                    else if (jeu.onScript && jeu.onDialog)
                    {
                        HandleOKKey();
                        dialogues.doDialog(input, jeu);
                    }
                    else HandleInput();                    
                    if (input.exit) Exit();

                    // Followers are updated only when switchPersos is 1 or 2.
                    if (jeu.switchPersos > 0 && jeu.switchPersos<=2) Player.DoFollowers(player, jeu, input, Content, plateformes);
                    // Exactly one character handler runs per frame, chosen by jeu.persoControlle.
                    if (jeu.persoControlle == Constantes.Calbedex) Player.Update(player, jeu, input, playerAnimations, sword, Content, plateformes, spikeballs, map, fireballs, saws, rocks, menu);
                    else if (jeu.persoControlle == Constantes.Wiwi) Player.DoWiwi(player, jeu, input, playerAnimations, sword, Content, plateformes, spikeballs, map, saws, rocks, menu);
                    else if (jeu.persoControlle == Constantes.Wagon) Player.DoWagon(player, jeu, input, playerAnimations, sword, Content, plateformes, spikeballs, map, saws, rocks, menu);
                    
                    sword.doSword(input, jeu, player, map, fireballs, stars, playerAnimations);
                }
                else
                {
                    // The body falls 4 pixels per frame for player.timer frames; for example, a
                    // timer of 30 drops it 120 pixels before the game-over menu opens.
                    if (player.timer > 0)
                    {
                        player.y += 4; //faire tomber le cadavre
                        player.timer--;
                    }
                    else
                    {
                        menu.onMenu = true;
                        menu.menuType = Constantes.gameOverMenu;
                    }
                }
            }
            sword.doFireballs(jeu,map.GetstartX(),map.GetstartY(),fireballs);
            map.CheckCollisionsToMap(jeu, sword, fireballs,explosion,gameTime);
            Plateformes.doPlateforme(jeu, plateformes, player, map);
            Spikeballs.doSpikeballs(jeu, spikeballs, map);
            Saw.doSaws(jeu, saws, map);
            FallingRocks.doRocks(jeu, rocks, map, explosion, gameTime, player);
            // Monsters freeze during scripts, but PNJ and projectiles keep updating.
            if (!jeu.onScript)
            Monster.doMonster(jeu, enemies, Content, map, sword, player, fireballs, stars, explosion, gameTime, projectilesAction, projectiles);
            PNJaction.doPNJ(jeu, PNJ, Content, map, sword, player, fireballs, stars, explosion, gameTime, projectilesAction, projectiles);
            projectilesAction.doProjectiles(jeu, map.GetstartX(), map.GetstartY(), projectiles);
            // The boss updates only while it exists, is not playing its explosion sequence and no
            // script is running.
            if (jeu.boss_exists == 1 && jeu.explode <= 0 && !jeu.onScript)
            Boss.doBoss(jeu, boss, Content, map, sword, player, stars, enemies, explosion, gameTime);
            if (explosion.particleList.Count > 0) explosion.UpdateParticles(gameTime);
        }

        /// <summary>
        /// Title-screen hook; it only checks for the exit request.
        /// </summary>
        public void titleScreenUpdate() { 
            if (input.exit) Exit();
        }

        /// <summary>
        /// menuTempo counts down one per frame and input is ignored until it reaches 0. The first
        /// confirm switches to the start menu, resets the tempo to 15 and sets the storage flags
        /// that make Update open the selector and then load the save.
        /// </summary>
        public void doLogoMenu()
        {
            if (menu.menuTempo <= 0)
            {
                // The keyboard A key selects PlayerIndex.One; on this path music is not started.
                if (Keyboard.GetState().IsKeyDown(Keys.A))
                {
                    controllingPlayer = PlayerIndex.One;
                    // Seeding the previous state with the current one stops the A press that chose
                    // the pad from counting as a new press in HandleInput.
                    previousGamePadState = GamePad.GetState(controllingPlayer);

                    System.Diagnostics.Debug.WriteLine("PlayerIndex du Menu = " + controllingPlayer);
                    menu.menuTempo = 15;
                    menu.menuType = Constantes.startMenu;
                    menu.previousMenuType = Constantes.logoMenu;
                    menu.initialisation = false;
                    menu.storyTimer = 800;
                    jeu.initializeStorageDevice = true;
                    jeu.GameLoadRequested = true;
                }
                else
                for (PlayerIndex i = PlayerIndex.One; i <= PlayerIndex.Four; i++)
                {
                    if (GamePad.GetState(i).Buttons.A == ButtonState.Pressed)
                    {
                        controllingPlayer = i;
                        previousGamePadState = GamePad.GetState(controllingPlayer);

                        System.Diagnostics.Debug.WriteLine("PlayerIndex du Menu = " + controllingPlayer);
                        menu.menuTempo = 15;
                        menu.menuType = Constantes.startMenu;
                        menu.previousMenuType = Constantes.logoMenu;
                        menu.initialisation = false;
                        menu.storyTimer = 800;
                        jeu.initializeStorageDevice = true;
                        jeu.GameLoadRequested = true;
                        // Music starts only if nothing is playing and jeu.son is 1, but repeat
                        // mode is turned on either way.
                        if (MediaPlayer.State == MediaState.Stopped)
                        {
                            if (jeu.son == 1) MediaPlayer.Play(jeu.musique);
                            MediaPlayer.IsRepeating = true;
                        }
                        break;
                    }
                }
            }
            else menu.menuTempo--;
        }

        /// <summary>
        /// Draws in up to three SpriteBatch passes. In menus, a single alpha pass is used. During
        /// play, the world is drawn first, then additive lights, then the foreground and HUD on
        /// top, so that lights do not brighten the HUD.
        /// </summary>
        protected override void Draw(GameTime gameTime)        
        {
            GraphicsDevice.Clear(Color.Black);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            if (menu.onMenu)
            {
                if (menu.menuType == Constantes.logoMenu) menu.drawLogoMenu(map, spriteBatch, viewportRect, font, jeu);
                else if (menu.menuType == Constantes.startMenu)
                {
                    menu.drawStartMenu(map, spriteBatch, viewportRect, Bigfont,jeu,controllingPlayer);
                }
                else if (menu.menuType == Constantes.chooseDifficultyMenu)
                {
                    menu.drawChooseDifficultyMenu(map, spriteBatch, viewportRect, font, jeu, controllingPlayer);
                }
                else if (menu.menuType == Constantes.chooseLevelMenu)
                {
                    menu.drawChooseLevelMenu(map, spriteBatch, viewportRect, font, jeu, scores);
                }
                else if (menu.menuType == Constantes.pauseMenu)
                {
                    // The pause menu shows the game underneath by drawing both world passes,
                    // without lights, and then the menu over them.
                    DrawGame(gameTime);
                    DrawGame2();
                    menu.drawPauseMenu(spriteBatch, viewportRect, Bigfont,jeu);
                }
                else if (menu.menuType == Constantes.creditsMenu)
                {
                    menu.drawCreditsMenu(viewportRect,spriteBatch);
                }
                else if (menu.menuType == Constantes.optionsMenu)
                {
                    menu.drawOptionsMenu(viewportRect, spriteBatch,jeu);
                }
                else if (menu.menuType == Constantes.gameOverMenu)
                {
                    menu.drawGameOverMenu(viewportRect, spriteBatch,jeu,font);
                }
                else if (menu.menuType == Constantes.storyMenu) 
                {
                    menu.drawStory(viewportRect, spriteBatch,jeu);
                }
                else if (menu.menuType == Constantes.endMenu) 
                {
                    menu.drawEnd(viewportRect, spriteBatch, jeu);
                }
                else if (menu.menuType == Constantes.warningMenu)
                {
                    menu.drawWarningMenu(spriteBatch, viewportRect, jeu,projectilesAction);
                }
            }
            else
            {
                DrawGame(gameTime);  
            }
            

            if (gamePadDisconnected)
            {
                // Centres the warning: x = viewportWidth/2 - textureWidth/2, so a 200-pixel-wide
                // texture on a 640-pixel screen is drawn at x = 220.
                spriteBatch.Draw(jeu.gamepadDisconnected, new Vector2(graphics.GraphicsDevice.Viewport.Width /2-jeu.gamepadDisconnected.Width/2,graphics.GraphicsDevice.Viewport.Height/2-jeu.gamepadDisconnected.Height/2), Color.White);
            }
            spriteBatch.End();

            if (!menu.onMenu)
            {
                // The additive blend makes explosions and lights add brightness to what was drawn
                // in the first pass.
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);
                explosion.DrawExplosion(spriteBatch, explosionTexture,map);            
                lumiere.DrawLights(spriteBatch);
                sword.drawFireballsLights(spriteBatch, jeu, map.GetstartX(), map.GetstartY(), fireballs);
                projectilesAction.drawProjectilesLights(spriteBatch, map.GetstartX(), map.GetstartY(), projectiles);
                spriteBatch.End();
                // This pass is drawn after the lights so the foreground layer and HUD are not lit
                // by the additive glow.
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
                DrawGame2(); 
                spriteBatch.End();
            }
            base.Draw(gameTime);
        }

        /// <summary>
        /// Draws the world back to front: map layer 2, then layer 1, then platforms, characters and
        /// hazards. It also advances the boss explosion counters, so, because the pause menu calls
        /// it too, those counters keep running while paused.
        /// </summary>
        public void DrawGame(GameTime gameTime)
        {
            map.DrawMap(spriteBatch, viewportRect, 2, jeu, enemies, Content, plateformes, spikeballs, boss, player, lumiere, PNJ, PNJaction, saws,rocks);
            map.DrawMap(spriteBatch, viewportRect, 1, jeu, enemies, Content, plateformes, spikeballs, boss, player, lumiere, PNJ, PNJaction, saws, rocks);     
            Plateformes.drawPlateforme(jeu, plateformes, spriteBatch, map.GetTileset());
            if (jeu.switchPersos > 0 && jeu.switchPersos<=2) Animations.DrawFollowers(spriteBatch, player, false,jeu,playerAnimations);
            Animations.DrawAnimatedEntity(spriteBatch, player, true,jeu);
            if (jeu.win == 0) Player.drawWings(player, jeu, spriteBatch, map.GetstartX(), map.GetstartY()); 
            Monster.drawMonster(enemies, spriteBatch, jeu);
            PNJaction.drawPNJ(PNJ, spriteBatch, jeu);
            
            if (jeu.drawWagon) spriteBatch.Draw(jeu.wagon, new Rectangle(128, 366, 80, 50), Color.White);
            if (jeu.boss_exists == 1) Boss.drawBoss(boss, spriteBatch, jeu);
            Spikeballs.drawSpikeballs(jeu, spikeballs, spriteBatch);
            Saw.drawSaws(jeu, saws, spriteBatch);
            FallingRocks.drawRocks(jeu, rocks, spriteBatch);
            
            //gestion des explosions des boss
            if (jeu.explode > 0)
            {
                if (jeu.explodeTimer < 0)
                {
                    // Bursts appear at a random point inside explodeRectangle. The timer ends the
                    // burst frame at 19, so the next burst comes 21 frames later.
                    explosion.AddExplosion(jeu.explodeRectangle.X + random.Next(jeu.explodeRectangle.Width), jeu.explodeRectangle.Y + random.Next(jeu.explodeRectangle.Height), 8, 30, 1000,gameTime);
                    if (jeu.son == 1) jeu.destroy_sound.Play();
                    jeu.explodeTimer = 20;
                }
                jeu.explodeTimer--;
                jeu.explode--;
            }
            // When the explosion countdown ends, a death explosion removes the boss and sets
            // closeDoors, or else a part explosion removes one boss part; death is checked first.
            if (jeu.explode <= 0 && jeu.explodeToDeath == 1) { jeu.boss_exists = 0; jeu.explodeToDeath = 0; jeu.closeDoors = true; }
            else if (jeu.explode <= 0 && jeu.explodeToNext == 1) { jeu.boss_parts--; jeu.explodeToNext = 0; }

            stars.drawDead(spriteBatch, map.GetstartX(), map.GetstartY());
            sword.drawFireballs(spriteBatch, jeu, map.GetstartX(), map.GetstartY(), fireballs); 
            projectilesAction.drawProjectiles(spriteBatch, jeu, map.GetstartX(), map.GetstartY(), projectiles);
            jeu.drawSplash(spriteBatch, map.GetstartX(), map.GetstartY());
        }
        /// <summary>
        /// Draws what must sit above both the world and the lights: map layer 3, the foreground,
        /// the status display and the dialog box.
        /// </summary>
        public void DrawGame2()
        {
            map.DrawMap(spriteBatch, viewportRect, 3, jeu, enemies, Content, plateformes, spikeballs, boss, player, lumiere, PNJ, PNJaction, saws, rocks);
            map.drawForeground(viewportRect, jeu, spriteBatch, player);
            if (jeu.eclair)
            {
                // Lightning flash: the back buffer is cleared to white for one frame. Sprites
                // queued in the current deferred batch are still drawn on top at End, and the flag
                // is cleared so the flash lasts one frame.
                GraphicsDevice.Clear(Color.White);
                jeu.eclair = false;
            }
            jeu.drawStatus(Content, font, spriteBatch);

            if (jeu.drawDialog) dialogues.DrawDialogBox(spriteBatch, font, jeu);
        }

        /// <summary>
        /// Rebuilds the Input flags from nothing on each call. Left, right and down stay true while
        /// held, but up and the face and Start buttons fire only on the press frame. The
        /// thumbstick, with a 0.5 threshold, and the D-pad are combined: either one sets a
        /// direction.
        /// </summary>
        public void HandleInput()
        {

            GamePadState currentState = GamePad.GetState(controllingPlayer);
            input.left = input.right = input.up = input.down = input.A = input.B = input.X = input.Y = input.start = false;

            // A lost pad during play forces the pause menu and the warning. On any menu except the
            // logo screen, only the warning is shown. Reconnecting clears the warning.
            if (!currentState.IsConnected)
            {
                if (!menu.onMenu)
                {
                    menu.onMenu = true;
                    menu.menuType = Constantes.pauseMenu;
                    gamePadDisconnected = true;
                }
                else if (menu.menuType != Constantes.logoMenu)
                {
                    gamePadDisconnected = true;
                }
            } else gamePadDisconnected = false;
            
                if (currentState.ThumbSticks.Left.X < -0.5f)
                {
                    input.left = true;
                }
                if (currentState.ThumbSticks.Left.X > 0.5f)
                {
                    input.right = true;
                }
                if (currentState.ThumbSticks.Left.Y < -0.5f)
                {
                    input.down = true;
                }
                // Up is edge-triggered on the stick: a Y value going from 0.3 to 0.8 sets up once,
                // and holding it at 0.8 on the next frame does not.
                if (currentState.ThumbSticks.Left.Y > 0.5f && previousGamePadState.ThumbSticks.Left.Y < 0.5f)
                {
                    input.up = true;
                }
                if (currentState.DPad.Left == ButtonState.Pressed)
                {
                    input.left = true;
                }
                if (currentState.DPad.Right == ButtonState.Pressed)
                {
                    input.right = true;
                }
                if (currentState.DPad.Down == ButtonState.Pressed)
                {
                    input.down = true;
                }
                if (currentState.DPad.Up == ButtonState.Pressed && previousGamePadState.DPad.Up == ButtonState.Released)
                {
                    input.up = true;
                }
                if (currentState.Buttons.A == ButtonState.Pressed && previousGamePadState.Buttons.A == ButtonState.Released)
                {
                    input.A = true;
                }
                if (currentState.Buttons.B == ButtonState.Pressed && previousGamePadState.Buttons.B == ButtonState.Released)
                {
                    input.B = true;
                }
                if (currentState.Buttons.X == ButtonState.Pressed && previousGamePadState.Buttons.X == ButtonState.Released)
                {
                    input.X = true;
                }
                if (currentState.Buttons.Y == ButtonState.Pressed && previousGamePadState.Buttons.Y == ButtonState.Released)
                {
                    input.Y = true;
                }
                if (currentState.Buttons.Start == ButtonState.Pressed && previousGamePadState.Buttons.Start == ButtonState.Released)
                {
                    input.start = true;
                }

                // Stored for the next frame's edge checks; HandleOKKey does the same, so switching
                // between the two never leaves a stale previous state.
                previousGamePadState = currentState;   
        }

        /// <summary>
        /// Used during dialogs: every flag is cleared and only a fresh A press is reported, so the
        /// character cannot move while text is shown.
        /// </summary>
        public void HandleOKKey()
        {

            GamePadState currentState = GamePad.GetState(controllingPlayer);
            input.left = input.right = input.up = input.down = input.A = input.B = input.X = input.Y = input.start = false;

              if (currentState.Buttons.A == ButtonState.Pressed && previousGamePadState.Buttons.A == ButtonState.Released)
                {
                    input.A = true;
                }
             previousGamePadState = currentState;   
        }

        /// <summary>
        /// Save file record written with XmlSerializer; its public fields and parameterless
        /// constructor define the XML format, so renaming a field changes what older files map to.
        /// </summary>
        public class SaveGameData
        {            
            public int level;
            public int coeursMax;
            public int evolution;
            public int clefs;
            public int scriptnumberMax;
            public int persoControlle;
            public int switchPersos;
            public int difficulty;

            public SaveGameData()
        {
            // Defaults used before deserialized values are applied.
            level = coeursMax = evolution = clefs = scriptnumberMax = 0;
            switchPersos = 0;
            difficulty = Constantes.Normal;
        }
    }


    /// <summary>
    /// Saving needs a signed-in, non-guest profile on the controlling pad. Without one, the sign-in
    /// guide is shown once (the Guide.IsVisible check prevents repeats), and jeu.GameSaveRequested
    /// stays set so Update retries on later frames; a load request is also queued, and it runs
    /// after the save flag clears.
    /// </summary>
    public void DoSaveGame(StorageDevice device)
    {       
        SignedInGamer gamer = Gamer.SignedInGamers[controllingPlayer];           
        if (gamer == null || gamer.IsGuest)
        {
            if (!Guide.IsVisible)
            {
                Guide.ShowSignIn(1, false);
                jeu.GameLoadRequested = true;
            }
        }
        else
        {
            SaveGameData data = new SaveGameData();
            data.level = jeu.Level;
            data.coeursMax = jeu.coeursMax;
            data.evolution = jeu.evolution;
            data.clefs = jeu.clefs;
            data.scriptnumberMax = jeu.scriptnumberMax;
            data.persoControlle = jeu.persoControlle;
            data.switchPersos = jeu.switchPersos;
            data.difficulty = jeu.difficulty;

            // The container is opened synchronously by blocking on the wait handle; the name
            // "Calbedex" must match the one used in DoLoadGame.
            IAsyncResult result = device.BeginOpenContainer("Calbedex", null, null);
            result.AsyncWaitHandle.WaitOne();
            container = device.EndOpenContainer(result);
            result.AsyncWaitHandle.Close();

            // Pour scénario "Full Device" supprimer ancien fichier de sauvegarde
            string filename = "savegame.sav";
            // Any existing save file is deleted before the new one is created.
            if (container.FileExists(filename))
                container.DeleteFile(filename);

            // Créer le nouveau fichier
            using System.IO.Stream newstream = container.CreateFile(filename);

            // Sérializer les données du jeu dans le fichier
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(SaveGameData));
            serializer.Serialize(newstream, data);
            newstream.Close();

            // Disposing the container is what commits the written file in XNA storage.
            container.Dispose();

            // Cleared only after a complete write, so an exception leaves clearing to the catch in
            // Update.
            jeu.GameSaveRequested = false;
            System.Diagnostics.Debug.WriteLine("Savefile saved");
        }
    }
    /// <summary>
    /// Loads the save file into jeu under the same sign-in rule as saving. If no file exists, it
    /// starts a new game: level 1, 3 max hearts, no evolution, keys or scripts, Calbedex controlled
    /// and Normal difficulty.
    /// </summary>
    public void DoLoadGame(StorageDevice device)
    {       
        SignedInGamer gamer = Gamer.SignedInGamers[controllingPlayer];
        if (gamer == null || gamer.IsGuest)
        {
            if (!Guide.IsVisible)
            {
                Guide.ShowSignIn(1, false);
                jeu.GameLoadRequested = true;
            }
        }
        else
        {
            IAsyncResult result = device.BeginOpenContainer("Calbedex", null, null);
            result.AsyncWaitHandle.WaitOne();
            container = device.EndOpenContainer(result);
            result.AsyncWaitHandle.Close();

            string filename = "savegame.sav";

            if (!container.FileExists(filename))
            {
                System.Diagnostics.Debug.WriteLine("No savefile found");
                jeu.GameLoadRequested = false;
                jeu.Level = 1;
                jeu.coeursMax = 3;
                jeu.evolution = 0;
                jeu.clefs = 0;
                jeu.scriptnumberMax = 0;
                jeu.persoControlle = Constantes.Calbedex;
                jeu.switchPersos = 0;
                jeu.difficulty = Constantes.Normal;
                container.Dispose();
            }
            else
            {
                using System.IO.Stream stream = container.OpenFile(filename, System.IO.FileMode.Open);
                // The stream is deserialized back into SaveGameData, whose fields are then copied
                // onto jeu one by one, mirroring DoSaveGame.
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(SaveGameData));
                SaveGameData data = (SaveGameData)serializer.Deserialize(stream);

                stream.Close();
                container.Dispose();

                jeu.Level = data.level;
                jeu.coeursMax = data.coeursMax;
                jeu.evolution = data.evolution;
                jeu.clefs = data.clefs;
                jeu.scriptnumberMax = data.scriptnumberMax;
                jeu.persoControlle = data.persoControlle;
                jeu.switchPersos = data.switchPersos;
                jeu.difficulty = data.difficulty;
                jeu.GameLoadRequested = false;
                System.Diagnostics.Debug.WriteLine("Savefile loaded");
            }
        }
    }

    /// <summary>
    /// Applies jeu's rumble values to the controlling pad, then scales them by 0.75 each frame, so
    /// 1.0 becomes 0.75, then 0.56, then 0.42, and after 10 frames it is about 0.06.
    /// </summary>
    public void UpdateVibrations()
    {
         GamePad.SetVibration(controllingPlayer, jeu.largeVibrations, jeu.smallVibrations);

        jeu.largeVibrations *= .75f;	// Attenuate this a bit.
        jeu.smallVibrations *= .75f;
    
    }
    } // class
} // namespace
