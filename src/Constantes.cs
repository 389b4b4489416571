namespace Calbedex
{
    /// <summary>
    /// Game-wide fixed values; each is a compile-time constant, so changing one changes every use.
    /// </summary>
    class Constantes
    {
        //Tailles ecran

        public const int BackBufferWidth = 640;
        public const int BackBufferHeight = 480;

        /// <summary>
        /// Same size as the back buffer; with 32-pixel tiles the screen shows 20 by 15 tiles.
        /// </summary>
        public const int ScreenWidth = 640;
        public const int ScreenHeight = 480;

        //Tileset

        public const int TileSize = 32;

        /// <summary>
        /// Every tile id defined here stays below this value; the highest, the last boss tile, is
        /// 201.
        /// </summary>
        public const int MaxTiles = 203;
        /// <summary>
        /// Breakable tiles are ids 82 to 86, just after the blank tile 81.
        /// </summary>
        public const int MinCassable = 82;
        public const int MaxCassable = 86;

        // Levels
        public const int MaxLevel = 2;

        //Map

        public const int MaxMapX = 150;
        /// <summary>
        /// A full map of 150 by 100 tiles measures 4800 by 3200 pixels.
        /// </summary>
        public const int MaxMapY = 100;

        public const int TILES_POWER_UPS = 51;
        public const int TILES_POWER_UPS_FIN = 60;

        public const int TILES_PLATEFORMS = 61;
        public const int TILES_PLATEFORMS_FIN = 75;

        public const int PLATEFORME_FALLING_TIME = 15;
        public const int PLATEFORME_TOMBANTE = 149;

        //monster tiles

        public const int TILES_MONSTRES = 172;
        /// <summary>
        /// Monster tiles 172 to 185 give 14 ids, the same count as numberOfMonsterTypes.
        /// </summary>
        public const int TILES_MONSTRES_FIN = 185;

        public const int TILES_BOSS = 192;
        public const int TILES_BOSS_FIN = 201;

        // plateforme mouvements

        public const int PLATEFORMES_MAX = 20;

        /// <summary>
        /// Moving platform tiles 145 to 148 sit right before the falling platform tile 149 and the
        /// spikeball tiles 150 to 151.
        /// </summary>
        public const int PLATEFORMES_TILES_DEBUT = 145;
        public const int PLATEFORMES_TILES_FIN = 148;
        public const int PLATEFORM_SPEED = 2;

        //spikeballs

        public const int SPIKEBALLS_MAX = 25;
        public const int ROCKS_MAX = 60;

        public const int SPIKEBALLS_TILES_DEBUT = 150;
        public const int SPIKEBALLS_TILES_FIN = 151;

        public const int SPIKEBALLS_SPEED = 4;
        public const int FALLING_SPEED = 5;

        //tile splash fire
        public const int DUREE_SPLASH = 20;


        //saws
        public const int SAWS_TILES_DEBUT = 160;
        public const int SAWS_TILES_FIN = 162;

        public const int ROCK = 163;


        //PNJ Tiles

        public const int TILES_PNJ = 186;
        /// <summary>
        /// PNJ tiles 186 to 189 give 4 ids, the same count as numberOfPNJTypes.
        /// </summary>
        public const int TILES_PNJ_FIN = 189;


        //Monstres

        public const int MONSTRES_MAX = 50;

        //maximum number of monsters allowed per level
        public const int maxEnemies = 50;

        //number of different monster types in the game
        public const int numberOfMonsterTypes = 14; //Based on the number of Monster Classes

        public const int MONSTER_SPEED = 2;

        //players

        //size of hero, etc. sprite (height & width)
        public const int HeroSpriteHeight = 50;
        public const int HeroSpriteWidth = 40;

        //size of Wiwi sprite
        public const int WiwiSpriteWidth = 25;
        public const int WiwiSpriteHeight = 40;

        //Autres sprites

        public const int BlankTile = 81;   //blank tile displayed at end of game

        public const int timeBetweenTwoFrames = 8;

        //bonus

        public const int mapAnimationTime = 60;

        public const int BONUS = 3000;
        public const int SUPERBONUS = 11000;

        //Tilesets

        public const int NombreTilesets = 4;

        //Backgrounds

        public const int NombreBackgrounds = 10;

        //Thumbnails

        public const int NombreThumbnails = 25;

        //difficulty levels
        public const int Easy = 1;
        /// <summary>
        /// Difficulty levels run 1 to 3, with Easy the lowest.
        /// </summary>
        public const int Normal = 2;
        public const int Hardcore = 3;


        //orientation : les entitees peuvent avoir une velocite de +1, 0 ou -1

        public const int Left = 0;
        /// <summary>
        /// Direction and Door values run 0 to 4, and each one must stay distinct.
        /// </summary>
        public const int Right = 1;
        public const int Up = 2;
        public const int Down = 3;
        public const int Door = 4;

        //animation pour le héros : les images sont toutes les 15

        public const int STAND = 0;
        /// <summary>
        /// Animation ids run 0 to 5 with no gaps.
        /// </summary>
        public const int WALK = 1;
        public const int CROUCH = 2;
        public const int JUMP = 3;
        public const int JUMP2 = 4;
        public const int PUSH = 5;

        /// <summary>
        /// MaxPlayerVelocity is twice PlayerVelocity.
        /// </summary>
        public const float PlayerVelocity = 3;
        public const float MaxPlayerVelocity = 6;
        public const int JumpHeight = 14;
        public const float GravitySpeed = 0.9f;
        public const int MaxFallSpeed = 15;
        public const float Scale = 1;

        public const int SwordDuration = 10;

        //épée du hero
        public const int LongueurEpee = 30;


        //player's maximum number of fireballs
        public const int maxFireballs = 2;


        // ------ PNJ --------

        public const int maxPNJ = 20;

        //number of different PNJ types in the game
        public const int numberOfPNJTypes = 4; //Based on the number of PNJ Classes


        // --------- WAGON ---------
        public const int WagonSpeed = 8;



        // --------- BOSS --------


        public const int BOSS_MAX = 5;
        public const int TYPES_BOSS = 6;
        public const int BOSS1_SPEED = 8;
        public const int BOSS2_SPEED = 8;
        public const int BOSS3_SPEED = 4;
        public const int BOSS4_SPEED = 4;
        public const int BOSS6_SPEED = 4;


        //evenements

        //start menu
        public const int startMenu = 1;
        //options menu
        public const int optionsMenu = 2;
        //credits menu
        public const int creditsMenu = 3;
        //pause
        public const int pauseMenu = 4;
        //game over menu
        public const int gameOverMenu = 5;
        //story
        public const int storyMenu = 6;
        //end
        public const int endMenu = 7;
        //choose levelMenu
        public const int chooseLevelMenu = 8;
        //logoMenu
        public const int logoMenu = 9;
        //chooseDifficultyMenu
        public const int chooseDifficultyMenu = 10;
        //warning menu
        public const int warningMenu = 11;



        //divers

        public const float ABSORBTION_RATE = 0.25f;            //darkness absorbtion rate per second

        //solar system stuff

        public const int limiteX = 300;
        /// <summary>
        /// The limit box spans x 300 to 340 and y 120 to 360.
        /// </summary>
        public const int limiteY = 120;
        public const int limiteW = 40;
        public const int limiteH = 240;

        public const int NombreLumieres = 6;       //number of lights on each lightpost

        public const int TileLumiere_debut = 76;         //min tile id for lighting
        public const int TileLumiere_fin = 81;           //max tile id for lighting

        public const int TileScript = 152;

        public const int Tile_Door = 159;

        //PlayerMagic numbers

        public const int maxBullets = 20;          //max number of bullets player has at any one time
        public const int Time_Between_2Projectiles = 60;

        //personnages

        public const int Calbedex = 1;
        /// <summary>
        /// Character ids run 1 to 6, and each one must stay distinct.
        /// </summary>
        public const int Calbedex_etonne = 2;
        public const int Wiwi = 3;
        public const int Prof = 4;
        public const int Arwell = 5;
        public const int Wagon = 6;
    }
}
