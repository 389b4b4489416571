using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace Calbedex
{
    class Stars
    {
    
        int x;
        int y;
        int w; // width
        int h; // height
        int active;
        int anim;
        Texture2D stars_anim;
        Texture2D explosion_anim;
        int numberOfFrames;
        int currentFrame;
        int frameTimer;
    
        public Stars(ContentManager Content)
        {
            y = x = 0;
            h = w = 32;
            active = 0;
            anim = 1;
            
            stars_anim = Content.Load<Texture2D>("Sprites//stars");
            explosion_anim = Content.Load<Texture2D>("Sprites//explosion");
            
            currentFrame = 0;
            numberOfFrames = 0;
            frameTimer = 4;
        }
        public void setdead(Gestion jeu, int Ax, int Ay, int animation)
        {
            anim = animation;
            x = Ax;
            y = Ay;
            active = 1;
            currentFrame = 0;

            // Frames are w-wide (32) cells in one row of the sheet, so the count is the sheet
            // width over 32; a 256-pixel strip gives 8 frames.
            if (anim == 1) numberOfFrames = (stars_anim.Width/w); else numberOfFrames = (explosion_anim.Width / w);
            // The destroy sound plays once for each unit of anim, and only when jeu.son is 1; a
            // zero or negative anim plays nothing.
            for (int i = 0; i < anim; i++)
            {
                if (jeu.son == 1) jeu.destroy_sound.Play();
            }
            
        }
        /// <summary>
        /// Frames advance here rather than in an update, so each frame lasts 4 draw calls. The
        /// position is made screen-relative by subtracting the camera's startX and startY.
        /// </summary>
        public void drawDead(SpriteBatch spriteBatch, int startX, int startY)
        {
            if (active == 1)
            {
                // sprite is active; it needs to be drawn
                // where on the screen will we draw it?
                Vector2 position = new Vector2(x - startX, y - startY);

                // determine how long a frame lasts based on a constant firing rate
                if (frameTimer <= 0)
                {
                    // reset the frame timer
                    frameTimer = 4;

                    // next frame
                    currentFrame++;

                    // have we displayed all of the frames in our animation?
                    if (currentFrame >= numberOfFrames)
                    {
                        // deactivate the sprite
                        active = 0;
                        // Returning before the draw keeps currentFrame from pointing past the last
                        // cell of the sheet.
                        return;
                    }
                }

                // set the area of our spritemap we want to display
                Rectangle source = new Rectangle(currentFrame * w, 0, w, h);
                // An anim of 1 picks the stars sheet; any other value picks the explosion sheet,
                // matching the frame count chosen in setdead.
                if (anim == 1)
                spriteBatch.Draw(stars_anim, position, source, Color.White); else
                    spriteBatch.Draw(explosion_anim, position, source, Color.White);

                frameTimer--;
            }
        }
    }
}
