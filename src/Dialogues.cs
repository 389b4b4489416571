/*
 * Draws a talk box with a speaker portrait and up to five lines of text from a numbered file, and
 * ends the talk when A is pressed. Gestion supplies dialogHead to pick the portrait and
 * dialogNumber to pick the file, and doDialog clears its onDialog flag.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO; // Ecriture & lecture

namespace Calbedex
{
    class Dialogues
    {
        Texture2D wall;
        Texture2D tete_Calbedex;
        Texture2D tete_Calbedex2;
        Texture2D tete_Wiwi;
        Texture2D tete_Prof;
        Texture2D tete_Arwell;

        public Dialogues(ContentManager Content)
        {
            wall = Content.Load<Texture2D>("Gestion//talk");
            tete_Calbedex = Content.Load<Texture2D>("Gestion//tete_calbedex");
            tete_Calbedex2 = Content.Load<Texture2D>("Gestion//tete_calbedex2");
            tete_Wiwi = Content.Load<Texture2D>("Gestion//tete_wiwi");
            tete_Prof = Content.Load<Texture2D>("Gestion//tete_prof");
            tete_Arwell = Content.Load<Texture2D>("Gestion//tete_arwell");
        }

        public void DrawDialogBox(SpriteBatch spriteBatch, SpriteFont font, Gestion jeu)
        {
            spriteBatch.Draw(wall, new Vector2(80, 50), Color.White);
            // Each test is a separate if. A dialogHead that matches none of these constants draws
            // the box with no portrait.
            if (jeu.dialogHead == Constantes.Calbedex)
            spriteBatch.Draw(tete_Calbedex, new Vector2(100, 75), Color.White);
            if (jeu.dialogHead == Constantes.Calbedex_etonne)
            spriteBatch.Draw(tete_Calbedex2, new Vector2(100, 75), Color.White);
            if (jeu.dialogHead == Constantes.Wiwi)
            spriteBatch.Draw(tete_Wiwi, new Vector2(100, 75), Color.White);
            if (jeu.dialogHead == Constantes.Prof)
            spriteBatch.Draw(tete_Prof, new Vector2(100, 75), Color.White);
            if (jeu.dialogHead == Constantes.Arwell)
            spriteBatch.Draw(tete_Arwell, new Vector2(100, 75), Color.White);
            string s;
  
            // For example, dialogNumber 3 opens Content/Dialogues/dialogue3.txt. The file is read
            // again on every call.
            using (StreamReader reader = new StreamReader("Content/Dialogues/dialogue" + jeu.dialogNumber + ".txt"))
            {
                for (int i = 0; i < 5; i++)
                {
                    // When the file has fewer than five lines, ReadLine returns null and the draw
                    // throws. The empty catch then skips that line.
                    try
                    {
                        s = reader.ReadLine();
                        // A black copy 2 px right and down under the white one gives a drop
                        // shadow. Lines sit 30 px apart, starting at y 70.
                        spriteBatch.DrawString(font, s, new Vector2(167, 72 + i * 30), Color.Black);
                        spriteBatch.DrawString(font, s, new Vector2(165, 70 + i * 30), Color.White);
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }

        public void doDialog(Input input, Gestion jeu)
        {
            if (input.A)
            {
                // Clearing A consumes the press, so later code that reads this Input does not act
                // on it again.
                input.A = false;
                jeu.onDialog = false;
            }
        }
    }
}
