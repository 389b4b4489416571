/*
 * Holds the shared state of a platform game in XNA and the per-run counters: hearts, lives,
 * bonuses, scores, boss, script and dialog flags, splash effects and platform counts. It also
 * loads every texture, sound and song it needs once, in the constructor. Other code reads and
 * writes the public fields directly, while the methods act on that state. getItem applies pickups
 * and starts scripts, changeSong swaps music when musicNumber changes, drawStatus and DrawScore
 * draw the HUD and the end-of-stage table, setSplash arms a splash that drawSplash counts down
 * frame by frame, and initGame resets per-run values. The constructor needs a working
 * ContentManager because every asset is loaded there.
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
    /// <summary>
    /// Central state object; its fields double as counters, flags and asset handles, so most fields
    /// must be set or read by code outside this class.
    /// </summary>
    class Gestion
    {
        public int Level;
        public int levelMax;
        public int Ailes;
        public int speed;
        public int botte;
        public bool vibrations;
        public int nombreMonstres;
        public int coeurs;
        public int vies;
        public int emeraudes;
        public int coeursMax;
        public int power;
        public int invincible;
        public int bonusTime;
        public int superInvincible;
        public int score_emeraudes;
        public int score_monstres;
        public int score_box;
        public int pleinecran;
        public int config;
        public int son;
        public int tempo_son;
        public int checkpoint;
        public int checkpointX;
        public int checkpointY;
        public int plateforme_tombante;
        public int splashactive;
        public int firesplashactive;
        public int splashx;
        public int splashy;
        public int onwater;
        public int onfirewater;
        public Texture2D life_image;
        public Texture2D heart_image;
        public Texture2D coin_image;
        public Texture2D woodwall;
        public Texture2D splash;
        public Texture2D firesplash;
        public Song musique;
        public SoundEffect heart_sound;
        public SoundEffect hurt_sound;
        public SoundEffect splash_sound;
        public SoundEffect click_sound;
        public SoundEffect thunder_sound;
        public SoundEffect jump_sound;
        public SoundEffect pics_sound;
        public SoundEffect bumper_sound;
        public SoundEffect destroy_sound;
        public SoundEffect powerup_sound;
        public SoundEffect fireball_sound;
        public SoundEffect death_sound;
        public SoundEffect wings_sound;
        public SoundEffect choc;
        public SoundEffect hello_sound;
        public SoundEffect hey_sound;
        public SoundEffect woohoo_sound;
        public SoundEffect rire_sound;
        public int boss_exists;
        public int boss_type;
        public int boss_life;
        public int boss_etape;
        public int boss_parts;
        public int boss_invincible;
        public Texture2D plateforme;
        public Texture2D plateforme2;
        public Texture2D spikeball;
        public Texture2D saw;
        public Texture2D rock;
        public Texture2D wagon;
        public int nombrePlateformes;
        public int nombreSpikeballs;
        public int nombreSaws;
        public int nombreRocks;
        public int win;
        public int winEtape;
        public int winTimer;
        public int starsAnim;
        public int explode;
        public int explodeToDeath;
        public int explodeTimer;
        public int explodeToNext;
        public int shakeItBaby;
        public Rectangle explodeRectangle;
        public Texture2D[] monsterSprites;
        public Texture2D[] PNJSprites;
        public bool GameSaveRequested;
        public bool GameLoadRequested;
        public bool initializeStorageDevice;
        public Texture2D gamepadDisconnected;
        public float largeVibrations;
        public float smallVibrations;
        public int mode;
        public int musicNumber;
        public int previousMusicNumber;
        public int evolution;
        public int clefs;
        public int scriptnumber;
        public int scriptnumberMax;
        public int dialogNumber;
        public int dialogHead;
        public int persoControlle;
        public int eclairTimer;
        public int switchPersos;
        public bool onScript;
        public bool onDialog;
        public bool drawDialog;
        public bool activeDoors;
        public bool closeDoors;
        public bool eclair;
        public bool drawWagon;
        public int nombrePNJ;
        public int fireBallSoundTimer;
        public bool question;
        public Texture2D warning_panel;
        public int difficulty;
        public Vector2 respawnPoint;
        public bool norespawn;
        public bool onPlatform;
        /// <summary>
        /// Readonly instance fields rather than consts, so they are read through a Gestion
        /// instance; directions are 1, 2 and 4, facing is 0 or 1.
        /// </summary>
        public readonly int MOVING_NOTHING = 4, MOVING_LEFT = 1, MOVING_RIGHT = 2; // direction des monstres
        public readonly int FACE_LEFT = 0, FACE_RIGHT = 1;                       // sens du regard

        //Constructeur
        public Gestion(ContentManager Content)
        {
            // Level starts at 1, and DrawScore indexes the score array with it, so that array must
            // reach at least index Level.
            Level = 1;
            levelMax = 1;
            
            Ailes = 0;                          // Bonus des ailes
            speed = 1;                          // Multiplicateur de vitesse de Wiwi (système utilisé pour réduire la vitesse de Wiwi et de ses capacités)
            botte = 0;
            vibrations = true;

            // Indique le nombre de monstres
            nombreMonstres = 0;
            // Hearts and lives both start at 3, with coeursMax also 3, so the heart bar starts
            // full.
            coeurs= vies = 3;
            coeursMax = 3;
            emeraudes = 0;
            // Bonus si ramassés
            power = 0;
            invincible = bonusTime = superInvincible = 0;

            //Les scores
            score_box = score_monstres = score_emeraudes = 0;
            // These integer flags all start off.
            pleinecran = config = tempo_son = 0;
            // son == 1 means sound is on; every Play call in this class and all of changeSong
            // check it.
            son = 1;
            checkpoint = 0;
            checkpointX = checkpointY = 0;
            plateforme_tombante = 0;

            splashactive = firesplashactive = splashx = splashy = onwater = onfirewater = 0;

            heart_image = Content.Load<Texture2D>("Gestion//heart");
            life_image = Content.Load<Texture2D>("Gestion//life");
            coin_image = Content.Load<Texture2D>("Gestion//coin");
            woodwall = Content.Load<Texture2D>("Gestion//wood");
            splash = Content.Load<Texture2D>("Gestion//splash");
            firesplash = Content.Load<Texture2D>("Gestion//firesplash");
            // Loaded but not played here; changeSong replaces and plays the song once musicNumber
            // differs from previousMusicNumber.
            musique = Content.Load<Song>("Musics//Fiestatane");
            heart_sound = Content.Load<SoundEffect>("Sounds//heart");
            hurt_sound = Content.Load<SoundEffect>("Sounds//hurt");
            jump_sound = Content.Load<SoundEffect>("Sounds//jump");
            pics_sound = Content.Load<SoundEffect>("Sounds//pics");
            bumper_sound = Content.Load<SoundEffect>("Sounds//bumper");
            destroy_sound = Content.Load<SoundEffect>("Sounds//destroy");
            powerup_sound = Content.Load<SoundEffect>("Sounds//powerup");
            fireball_sound = Content.Load<SoundEffect>("Sounds//fireball");
            death_sound = Content.Load<SoundEffect>("Sounds//death");
            wings_sound = Content.Load<SoundEffect>("Sounds//wings");
            choc = Content.Load<SoundEffect>("Sounds//choc");
            splash_sound = Content.Load<SoundEffect>("Sounds//splash");
            click_sound = Content.Load<SoundEffect>("Sounds//click");
            thunder_sound = Content.Load<SoundEffect>("Sounds//thunder");
            hello_sound = Content.Load<SoundEffect>("Sounds//Hello");
            hey_sound = Content.Load<SoundEffect>("Sounds//Hey");
            woohoo_sound = Content.Load<SoundEffect>("Sounds//Woohoo2");
            rire_sound = Content.Load<SoundEffect>("Sounds//rire");
            boss_exists = boss_type = boss_life = boss_etape = boss_parts = boss_invincible = 0;
            plateforme = Content.Load<Texture2D>("Gestion//plateforme");
            plateforme2 = Content.Load<Texture2D>("Gestion//plateforme2");
            spikeball = Content.Load<Texture2D>("Gestion//boule1");
            saw = Content.Load<Texture2D>("Gestion//saw");
            rock = Content.Load<Texture2D>("Gestion//rock");
            wagon = Content.Load<Texture2D>("Gestion//wagon");
            nombrePlateformes = nombreSpikeballs = nombreSaws = nombreRocks = 0;
            win = winEtape = winTimer = 0;
            starsAnim = 0;
            explode = 0;
            explodeRectangle = new Rectangle(0, 0, 0, 0);
            explodeToDeath = 0;
            explodeTimer = 0;
            explodeToNext = 0;
            shakeItBaby = 0;
            fireBallSoundTimer = 10;

            // The array has 15 slots, but the loop starts at 1, so index 0 stays null and walk1 to
            // walk14 fill indexes 1 to 14.
            monsterSprites = new Texture2D[15];
            for (int i = 1; i < 15; i++)
                monsterSprites[i] = Content.Load<Texture2D>("Monsters//walk" + i);

            // Same layout as monsterSprites: index 0 is null and PNJ1 to PNJ4 sit at indexes 1 to
            // 4.
            PNJSprites = new Texture2D[5];
            for (int i = 1; i < 5; i++)
                PNJSprites[i] = Content.Load<Texture2D>("PNJ//PNJ" + i);

            GameSaveRequested = false;
            GameLoadRequested = false;
            initializeStorageDevice = false;
            gamepadDisconnected = Content.Load<Texture2D>("Gestion//gamepad");

            largeVibrations = 0;
            smallVibrations = 0;
            // Mode 2 gives the middle scoring weights in DrawScore (x20, x10, x200); mode 1 is
            // lower, and any other value is higher.
            mode = 2;
            evolution = clefs = scriptnumber = scriptnumberMax = dialogNumber = 0;
            // The dialog head and the controlled character both start as Constantes.Calbedex.
            dialogHead = Constantes.Calbedex;
            previousMusicNumber = 0;

            persoControlle = Constantes.Calbedex;
            onScript = onDialog = drawDialog = activeDoors = closeDoors = eclair = drawWagon = false;
            // The lightning timer starts at 200, while the lightning flag itself starts false.
            eclairTimer = 200;
            switchPersos = 0;
            nombrePNJ = 0;
            question = false;
            warning_panel = Content.Load<Texture2D>("Gestion//warning");
            difficulty = Constantes.Normal;
            respawnPoint = new Vector2(0, 0);
            norespawn = false;
            onPlatform = false;
        }

        //Ajoute de la vibration
        public void AddVibrations(float large, float small)
        {
            // Vibration amounts only add up here; nothing in this class lowers or clears them.
            largeVibrations += large;
            smallVibrations += small;
        }

        //Pour ramasser des items
        public void getItem(int item)
        {
            // The switch works on item + 1, so item 0 hits case 1 and item 9 hits case 10; any
            // other value does nothing.
            switch (item+1)
            {
                case 1:     //Coeur transparent
                    // Each heart advances evolution only from the stage just before it, so taking
                    // one out of order still plays the sound and sets the flags, but leaves
                    // evolution unchanged.
                    if(evolution == 0)
                        evolution = 1;
                    if (son == 1)
                        heart_sound.Play();
                    eclair = true;
                    onScript = true;
                    scriptnumber = 7;
                    // Cases 1 to 3 each raise scriptnumberMax by one, while cases 5 and 7 set it
                    // straight to 28 and 35.
                    scriptnumberMax++;
                    break;

                case 2:     //Coeur effacé
                    if (evolution == 1)
                    {
                        evolution = 2;
                        // Even stages raise the heart cap and refill: stage 2 gives 4, stage 4
                        // gives 5, stage 6 gives 6.
                        coeurs = coeursMax = 4;
                    }
                    if (son == 1)
                        heart_sound.Play();
                    eclair = true;
                    onScript = true;
                    scriptnumber = 16;
                    scriptnumberMax++;
                    break;

                case 3:	    //Coeur sobre
                    if (evolution == 2)
                        evolution = 3;
                    if (son == 1)
                        heart_sound.Play();
                    eclair = true;
                    onScript = true;
                    scriptnumber = 19;
                    scriptnumberMax++;
                    break;

                case 4:	    //Coeur tramé
                    if (evolution == 3)
                    {
                        evolution = 4;
                        coeurs = coeursMax = 5;
                    }
                    if (son == 1)
                        heart_sound.Play();
                    eclair = true;
                    // Unlike the odd-numbered hearts, this one starts no script; it sets
                    // closeDoors together with the lightning flag.
                    closeDoors = true;
                    break;

                case 5:     //Coeur bronzé
                    if (evolution == 4)
                        evolution = 5;
                    if (son == 1)
                        heart_sound.Play();
                    eclair = true;
                    onScript = true;
                    scriptnumber = scriptnumberMax = 28;
                    // Refills hearts to the current cap without changing the cap.
                    coeurs = coeursMax;
                    break;

                case 6:     //Coeur jaune
                    if (evolution == 5)
                    {
                        evolution = 6;
                        coeurs = coeursMax = 6;
                    }
                    if (son == 1)
                        heart_sound.Play();
                    eclair = true;
                    closeDoors = true;
                    break;

                case 7:     //Coeur rouge
                    if (evolution == 6)
                        evolution = 7;
                    if (son == 1)
                        heart_sound.Play();
                    eclair = true;
                    onScript = true;
                    scriptnumber = scriptnumberMax = 35;
                    coeurs = coeursMax;
                    break;

                case 8:     //Coeur piece d'or  
                    if (son == 1)
                        heart_sound.Play();
                    // Adds one heart but never goes past coeursMax; for example, 5 of 5 stays 5.
                    if (coeurs < coeursMax)
                        coeurs++; 
                    break;

                case 9:     //Tuto
                    coeurs = coeursMax;
                    // Refills hearts and raises the save request; this class never clears
                    // GameSaveRequested.
                    GameSaveRequested = true;
                    if (son == 1)
                        heart_sound.Play();
                    break;

                case 10:    //Clef
                    // The key count is set to 1, not incremented, so a second key has no further
                    // effect; drawStatus shows it while clefs == 1.
                    clefs = 1;
                    if (son == 1)
                        heart_sound.Play();
                    closeDoors = true;
                    norespawn = false;
                    break;
            }
        }

        //Change de musique suivant le niveau où on est
        public void changeSong(ContentManager Content)
        {
            if (son == 1)
            {
                // The song reloads only when the number changes, so calling this every frame costs
                // little. While sound is off, previousMusicNumber is not updated, so the change is
                // applied once sound returns.
                if (musicNumber != previousMusicNumber)
                {
                    // A number outside 1 to 9 that still differs from the previous one matches no
                    // branch, so the current musique is stopped and played again from the start.
                    MediaPlayer.Stop();
                    if (musicNumber == 1)
                        musique = Content.Load<Song>("Musics//Caviator");
                    else if (musicNumber == 2)
                        musique = Content.Load<Song>("Musics//RainInForest");
                    else if (musicNumber == 3)
                        musique = Content.Load<Song>("Musics//Caviator");
                    else if (musicNumber == 4)
                        musique = Content.Load<Song>("Musics//BossDonk");
                    else if (musicNumber == 5)
                        musique = Content.Load<Song>("Musics//ProfRules");
                    else if (musicNumber == 6)
                        musique = Content.Load<Song>("Musics//Fiestatane");
                    else if (musicNumber == 7)
                        musique = Content.Load<Song>("Musics//Starlights");
                    else if (musicNumber == 8)
                        musique = Content.Load<Song>("Musics//Starlights");
                    else if (musicNumber == 9)
                        musique = Content.Load<Song>("Musics//Starlights");
                    MediaPlayer.Play(musique);
                    // Remembering the number stops later calls from restarting the same song.
                    previousMusicNumber = musicNumber;
                }
            }
        }

        //Draw cœurs et clef
        public void drawStatus(ContentManager Content, SpriteFont font, SpriteBatch spriteBatch)
        {
            if (coeurs != 0)
            {
                // Hearts are stacked vertically at x 40, 25 pixels apart; for example, 3 hearts
                // are drawn at y 40, 65 and 90.
                for (int i = 0; i <= coeurs -1 ; i++)
                {
                    spriteBatch.Draw(heart_image, new Vector2(40,i*25+40), Color.White);
                }
            }
            // The key icon uses life_image at a fixed spot near the top of the screen.
            if (clefs == 1)
                spriteBatch.Draw(life_image, new Vector2(300, 30), Color.White);
        }

        //Draw le score à la fin d'un stage
        public void DrawScore(ContentManager Content, SpriteFont font, SpriteBatch spriteBatch,Scores[] score,Gestion jeu)
        {
            spriteBatch.Draw(woodwall, new Vector2(123, 105), Color.White);
            spriteBatch.DrawString(font, "Wiwi passed through level " + Level.ToString() + " !!", new Vector2(200, 140), Color.Yellow);
            int total;
            // The mode is read from the jeu argument, while the counts come from this instance.
            // For example, in mode 2 with 3 emeralds, 2 boxes and 1 monster, the total is 60 + 20
            // + 200 = 280.
            if (jeu.mode == 1)
            {
                spriteBatch.DrawString(font, "Emeralds: " + score_emeraudes.ToString()+" x 10 = "+(score_emeraudes*10).ToString(), new Vector2(190, 180), Color.WhiteSmoke);
                spriteBatch.DrawString(font, "Breakable boxes: " + score_box.ToString()+" x 5 = "+(score_box*5).ToString(), new Vector2(190, 210), Color.WhiteSmoke);
                spriteBatch.DrawString(font, "Monsters defeated: " + score_monstres.ToString()+" x 100 = "+(score_monstres*100).ToString(), new Vector2(190, 240), Color.WhiteSmoke);
                total = (score_emeraudes * 10) + (score_box * 5) + (score_monstres * 100);
            }
            else
            {
                if (jeu.mode == 2)
                {
                    spriteBatch.DrawString(font, "Emeralds: " + score_emeraudes.ToString()+" x 20 = "+(score_emeraudes*20).ToString(), new Vector2(190, 180), Color.WhiteSmoke);
                    spriteBatch.DrawString(font, "Breakable boxes: " + score_box.ToString()+" x 10 = "+(score_box*10).ToString(), new Vector2(190, 210), Color.WhiteSmoke);
                    spriteBatch.DrawString(font, "Monsters defeated: " + score_monstres.ToString()+" x 200 = "+(score_monstres*200).ToString(), new Vector2(190, 240), Color.WhiteSmoke);
                    total = (score_emeraudes * 20) + (score_box * 10) + (score_monstres * 200);
                }
                else
                {
                    spriteBatch.DrawString(font, "Emeralds: " + score_emeraudes.ToString()+" x 30 = "+(score_emeraudes*30).ToString(), new Vector2(190, 180), Color.WhiteSmoke);
                    spriteBatch.DrawString(font, "Breakable boxes: " + score_box.ToString()+" x 15 = "+(score_box*15).ToString(), new Vector2(190, 210), Color.WhiteSmoke);
                    spriteBatch.DrawString(font, "Monsters defeated: " + score_monstres.ToString()+" x 300 = "+(score_monstres*300).ToString(), new Vector2(190, 240), Color.WhiteSmoke);
                    total = (score_emeraudes * 30) + (score_box * 15) + (score_monstres * 300);
                }
            }
            spriteBatch.DrawString(font, "Total Score: " + total.ToString(), new Vector2(245, 290), Color.WhiteSmoke);
            // The best score is drawn before the record is updated, so on the frame a record is
            // beaten the old best still shows.
            spriteBatch.DrawString(font, "Best Score: " + score[Level].scoremax.ToString(), new Vector2(245, 320), Color.Tomato);
            // A strictly greater total is needed, so a tie keeps the stored breakdown; the record
            // is written during drawing, on each call that beats it.
            if (total > score[Level].scoremax)
            {
                score[Level].emeraudes = score_emeraudes;
                score[Level].box = score_box;
                score[Level].monstres = score_monstres;
                score[Level].scoremax = total;
            }
        }

        //Draw Splash quand on touche de l'eau ou du feu
        public void drawSplash(SpriteBatch spriteBatch, int startX, int startY)
        {
            // Water takes priority: at most one splash is drawn per call, and the fire splash only
            // counts down once the water one has reached 0.
            if (splashactive > 0)
            {
                // splashx and splashy are in level pixels; subtracting startX and startY turns
                // them into screen positions.
                spriteBatch.Draw(splash, new Vector2(splashx - startX, splashy - startY), Color.White);
                // One frame is used per call, so a splash lasts Constantes.DUREE_SPLASH draw
                // calls.
                splashactive--;
            }
            else
            {
                if (firesplashactive > 0)
                {
                    spriteBatch.Draw(firesplash, new Vector2(splashx - startX, splashy - startY), Color.White);
                    firesplashactive--;
                }
            }
        }

        //Pour les splashs
        public void setSplash(int x, int y, int type)
        {
            // Type 1 arms the water splash, and any other value arms the fire splash; the other
            // counter is zeroed so a new splash replaces one still running.
            if (type == 1)
            {
                firesplashactive = 0;
                splashactive = Constantes.DUREE_SPLASH;
            }
            else
            {
                firesplashactive = Constantes.DUREE_SPLASH;
                splashactive = 0;
            }
            if (son == 1)
                splash_sound.Play();
            // Tile coordinates become pixels with 32-pixel tiles, shifted 7 pixels down on y; for
            // example, tile (3, 5) gives (96, 167).
            splashx = x * 32;
            splashy = (y * 32) + 7;
        }

        public void initGame()
        {
            // Level is decremented rather than reset, so Level 4 becomes 3. Lives, scores,
            // evolution, keys, the bonus timers and splash state are left as they are.
            Level--;
            // The cap returns to 3 hearts, undoing any raise from hearts picked up during the run.
            coeursMax = 3;
            coeurs = 3;
            emeraudes = 0;
            botte = 0;
            Ailes = 0;
            power = 0;
            invincible = 0;
            nombreMonstres = 0;
            nombrePlateformes = 0;
            boss_exists = 0;
            // Clearing the checkpoint and its coordinates stops a later respawn from using the
            // last run's position.
            checkpoint = 0;
            checkpointY = 0;
            checkpointX = 0;
        }
    }
}
