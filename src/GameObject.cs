using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
namespace Calbedex
{
    /// <summary>
    /// Shared state for the player and enemies; many fields only matter for some behaviours.
    /// </summary>
    class GameObject
    {
        public Texture2D sprite;
        public int w;
        public int h;

        public float x; // posX de l'element
        public float y; // posY
        public float savex; // X précédent
        public float savey; // Y précédent
        public float beginx; // X Original
        public float beginy; // Y Original
        public float dirX; // Direction selon X
        public float dirY; // Direction selon Y

        public Vector2 position;
        public float velocity;
        public bool alive;
        public bool onGround;
        public bool jump1;
        public bool win;

        public int thinkTime;
        public int face; // sens du regard
        public int state; // état d'activité
        public int timer; // tous les champignons ont leur timers
        public int timer2;
        public int direction; // direction de fuite
        public int direction2; // direction de fuyée rapide

        // STATES ::
        // 0 = chez lui, pas de danger
        // 1 = détecte Calbedex ***
        // 2 = se réfugie à toute vitesse

        public int type; // type de comportement
        public int limiteBasse; // distance parcourue max vertical par rapport limiteBasse
        public int limiteHaute; // distance parcourue max vertical par rapport limiteHaute

        public int numberOfFrames; // frames en tout
        public int currentFrame; // frame actuel
        public int frameTimer; // intervales de changement de frame

        public int monstres;
        public int pics;

        public bool stopped;
        public bool crache;
        public bool crachefini;

        public int PV; // L'armure en plus
        public int projectileTimer; // le time que le boss prend pour relancer des tirs

        public Vector2[] positionFollowers; // Les positions des suivants
        public Input[] followersInputs; // Les inputs des suivants

        /// <summary>
        /// Starts at (0,0) with velocity 3, alive, facing right, using the walk sheet of the given
        /// animation.
        /// </summary>
        public GameObject(Animations animation, int width)
        {
            // position (0,0) et vitesse 3.
            sprite = animation.walk;
            position = Vector2.Zero;
            velocity = 3f;
            alive = true;
            onGround = false;
            jump1 = win = false;

            // The sheet is one row of frames, each width pixels wide. Integer division drops any
            // leftover: a 256-px sheet with width 32 gives 8 frames. A width of 0 throws.
            numberOfFrames = sprite.Width / width; // nombre de frames
            currentFrame = 0; // première frame = 0
            frameTimer = 8;

            w = width;
            // With a single row, a frame is as tall as the whole sheet.
            h = sprite.Height;
            face = 1; // 0 = gauche, 1 = droite
            
            y = x = savex = savey = beginx = beginy = dirX = dirY = 0;
            thinkTime = monstres = limiteHaute = limiteBasse = type = direction2 = direction = timer = timer2 = state = 0;
            pics = 0;
            stopped = crache = crachefini = false;
            
            PV = 1;
            // Starts at the full cooldown rather than at zero.
            projectileTimer = Constantes.Time_Between_2Projectiles;

            // Fixed room for 50 followers; entries start at Vector2.Zero.
            positionFollowers = new Vector2[50];
            positionFollowers[1].X = 0;
            positionFollowers[1].Y = 0;
            followersInputs = new Input[50];
        }
    }
}
