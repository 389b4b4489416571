/*
 * Runs the game's scripted sequences, usually one step per call. doScript picks a sequence from
 * jeu.scriptnumber, and each doScriptN moves the shared counter scriptEtape through a chain of
 * if/else steps. A step may do one of several things: hold input.left or input.right for a number
 * of calls, rewrite map cells with Map.AddTile, spawn explosions, or play sounds when jeu.son is
 * 1. It may also open a dialog by setting onDialog, drawDialog, dialogNumber and dialogHead. A
 * sequence ends by setting jeu.onScript to false and putting scriptEtape back to 0, because the
 * next sequence starts from whatever value the counter holds. Some sequences also hand control
 * between characters through persoControlle and switchPersos, or raise or lower
 * jeu.scriptnumberMax.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Calbedex
{
    /// <summary>
    /// Holds only the step counter. Everything a sequence changes lives in the objects handed to
    /// doScript on each call, so every method receives jeu and input as parameters instead of
    /// storing them.
    /// </summary>
    class Script
    {
        #region
        /// <summary>
        /// Step position within the running sequence, shared by all doScriptN methods. Each one
        /// reads it to choose a branch, increments it to move on, and sets it back to 0 on its last
        /// step. Since the counter is shared, a sequence that stopped without resetting it would
        /// make the next one begin part-way through its steps.
        /// </summary>
        int scriptEtape;
        #endregion
        #region
        //Constructeur
        public Script()
        {
            // A new instance starts at the first step of whichever sequence runs first.
            scriptEtape = 0;
        }
        #endregion
        #region
        //Déclanche le script adéquat
        public void doScript(Gestion jeu,Input input, ContentManager content, Particles explosion, GameTime gameTime, GameObject player)
        {
            // Runs on every call, before the chosen sequence acts. An x of 32 or less, for example
            // 20, becomes 34.
            if (player.x <= 32)
                player.x = 34;
            // The arguments differ per case. Only cases 12 to 15 receive the player. Cases 1 to 4,
            // 6, 7, 9 to 11, 16, 18 to 23, 25, 28, 32, 34 and 35 get input and jeu alone, and
            // cases 5 and 30 add just the ContentManager.
            switch (jeu.scriptnumber)
            {
                // Case 0 ends script mode without touching drawDialog or scriptEtape, unlike the
                // default case below.
                case 0: jeu.onScript = false; break;
                case 1: doScript1(input, jeu); break;
                case 2: doScript2(input, jeu); break;
                case 3: doScript3(input, jeu); break;
                case 4: doScript4(input, jeu); break;
                case 5: doScript5(input, jeu, content); break;

                case 6: doScript6(input, jeu); break;
                case 7: doScript7(input, jeu); break;
                case 8: doScript8(input, jeu, content, explosion, gameTime); break;
                case 9: doScript9(input, jeu); break;
                case 10: doScript10(input, jeu); break;

                case 11: doScript11(input, jeu); break;
                case 12: doScript12(input, jeu, content, explosion, gameTime, player); break;
                case 13: doScript13(input, jeu, content, explosion, gameTime, player); break;
                case 14: doScript14(input, jeu, content, explosion, gameTime, player); break;
                case 15: doScript15(input, jeu, content, explosion, gameTime,player); break;

                case 16: doScript16(input, jeu); break;
                case 17: doScript17(input, jeu, content, explosion, gameTime); break;
                case 18: doScript18(input, jeu); break;
                case 19: doScript19(input, jeu); break;
                case 20: doScript20(input, jeu); break;

                case 21: doScript21(input, jeu); break;
                case 22: doScript22(input, jeu); break;
                case 23: doScript23(input, jeu); break;
                case 24: doScript24(input, jeu, content, explosion, gameTime); break;
                case 25: doScript25(input, jeu); break;

                case 26: doScript26(input, jeu, content, explosion, gameTime); break;
                case 27: doScript27(input, jeu, content, explosion, gameTime); break;
                case 28: doScript28(input, jeu); break;
                case 29: doScript29(input, jeu, content, explosion, gameTime); break;
                case 30: doScript30(input, jeu, content); break;

                case 31: doScript31(input, jeu, content, explosion, gameTime); break;
                case 32: doScript32(input, jeu); break;
                case 33: doScript33(input, jeu, content, explosion, gameTime); break;
                case 34: doScript34(input, jeu); break;
                case 35: doScript35(input, jeu); break;
                case 36: doScript36(input, jeu, content, explosion, gameTime); break;
                // Fallback for numbers outside 0 to 36. It applies the same three resets that a
                // sequence performs on its own last step.
                default: jeu.onScript = false;jeu.drawDialog = false;scriptEtape = 0; break;
            }
        }
        #endregion
        #region
        //Launch religuaire
        public void doScript1(Input input, Gestion jeu)
        {
            if (Guide.IsTrialMode)
            {
                // The branches are tested in order, and each call runs exactly one of them before
                // returning.
                if (scriptEtape == 0)
                {
                    // drawDialog is set only on the first step. Steps 1 and 2 set onDialog again
                    // but leave drawDialog true from here.
                    jeu.onDialog = true;
                    jeu.drawDialog = true;
                    jeu.dialogNumber = 67; scriptEtape++;
                }
                else if (scriptEtape == 1)
                {
                    // Steps 1 and 2 change only dialogNumber. dialogHead keeps whatever value it
                    // already held until step 3 sets it.
                    jeu.onDialog = true;
                    jeu.dialogNumber = 68; scriptEtape++;
                }
                else if (scriptEtape == 2)
                {
                    jeu.onDialog = true;
                    jeu.dialogNumber = 69; scriptEtape++;
                }
                else if (scriptEtape == 3)
                {
                    // The sound plays only when jeu.son is 1. Every Play call in this class is
                    // guarded by the same test.
                    if (jeu.son == 1)
                        jeu.hello_sound.Play();
                    jeu.onDialog = true;
                    jeu.dialogNumber = 1;
                    jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
                }
                else if (scriptEtape == 4)
                {
                    jeu.onDialog = true;
                    jeu.dialogNumber = 2;
                    jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
                }
                else if (scriptEtape == 5)
                {
                    // Closing step. Dialog drawing is turned off, script mode is left and the
                    // counter returns to 0.
                    jeu.onScript = false;
                    jeu.drawDialog = false;
                    scriptEtape = 0;
                }
            }
            else
            {
                // Full-version path. Its steps 0 and 1 are the same greeting as steps 3 and 4 of
                // the trial path, renumbered.
                if (scriptEtape == 0)
                {
                    
                    if (jeu.son == 1)
                        jeu.hello_sound.Play();
                    jeu.onDialog = true;
                    jeu.drawDialog = true;
                    jeu.dialogNumber = 1;
                    jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
                }
                else if (scriptEtape == 1)
                {
                    jeu.onDialog = true;
                    jeu.dialogNumber = 2;
                    jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
                }
                else if (scriptEtape == 2)
                {
                    jeu.onScript = false;
                    jeu.drawDialog = false;
                    scriptEtape = 0;
                }
            }
        }
        #endregion
        #region
        //guard
        public void doScript2(Input input, Gestion jeu)
        {
            if (scriptEtape == 0)
            {
                if (jeu.son == 1)
                    jeu.hey_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 3;
                jeu.dialogHead = Constantes.Calbedex_etonne; scriptEtape++;
            }
            else if (scriptEtape == 1)
            {
                jeu.onDialog = true;
                jeu.dialogNumber = 4;
                jeu.dialogHead = Constantes.Calbedex_etonne; scriptEtape++;
            }
            else if (scriptEtape == 2)
            {
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //guard
        public void doScript3(Input input, Gestion jeu)
        {
            if (scriptEtape == 0)
            {
                if (jeu.son == 1)
                    jeu.hey_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 5;
                jeu.dialogHead = Constantes.Calbedex_etonne; scriptEtape++;
            }
            else if (scriptEtape == 1)
            {
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //END_LEVEL1
        public void doScript4(Input input, Gestion jeu)
        {
            // The counter doubles as a timer. Each call below 30 sets input.left and counts up
            // once, so the 30th call leaves it at 30 and the next call takes the dialog branch.
            if (scriptEtape < 30)
            {
                input.left = true;
                scriptEtape++;
            }
            else if (scriptEtape == 30)
            {
                if (jeu.son == 1)
                    jeu.woohoo_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 6;
                jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
            }
            else if (scriptEtape == 31)
            {
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //DESTROY_WALL
        public void doScript5(Input input, Gestion jeu, ContentManager content)
        {
            if (scriptEtape == 0)
            {
                Map.AddTile(15, 12, 1, 193);
                // musicNumber is assigned before changeSong is called with the ContentManager.
                // Every sequence here that changes music uses this same order, always with number
                // 4.
                jeu.musicNumber = 4;
                jeu.changeSong(content);
                scriptEtape++;
            }
            else if (scriptEtape < 15)
            {
                // Steps 1 to 14 hold right for 14 calls, since step 0 was spent on the map and
                // music.
                input.right = true;
                scriptEtape++;
            }
            else if(scriptEtape == 15)
            {
                // Door activation has its own step, so it happens on the call after the last right
                // input.
                jeu.activeDoors = true;
                scriptEtape++;
            }
            else if (scriptEtape == 16)
            {
                if (jeu.son == 1)
                    jeu.hey_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 7;
                jeu.dialogHead = Constantes.Calbedex_etonne; scriptEtape++;
            }
            else if (scriptEtape == 17)
            {
                // Ends the same way as the other dialog sequences: onScript and drawDialog false,
                // counter at 0.
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //destroy_blockage
        public void doScript6(Input input, Gestion jeu)
        {
            if (scriptEtape < 10)
            {
                input.right = true;
                scriptEtape++;
            }
            else if (scriptEtape == 10)
            {
                if (jeu.son == 1)
                    jeu.hey_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 8;
                jeu.dialogHead = Constantes.Calbedex_etonne; scriptEtape++;
            }
            else if (scriptEtape == 11)
            {
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //fatigue alert
        public void doScript7(Input input, Gestion jeu)
        {
            if (scriptEtape == 0)
            {
                if (jeu.son == 1)
                    jeu.woohoo_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 9;
                jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
            }
            else if (scriptEtape == 1)
            {
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //DESTROY_PREVIOUS_WALL
        public void doScript8(Input input, Gestion jeu, ContentManager content, Particles explosion, GameTime gameTime)
        {
            if (scriptEtape == 0)
            {
                Map.AddTile(12, 12, 1, 193);
                jeu.musicNumber = 4;
                jeu.changeSong(content);
                scriptEtape++;
            }
            else if (scriptEtape < 10)
            {
                input.right = true;
                scriptEtape++;
            }
            else if (scriptEtape == 10)
            {
                jeu.activeDoors = true;
                scriptEtape++;
            }
            else if (scriptEtape == 11)
            {
                if (jeu.son == 1)
                    jeu.hey_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 11;
                jeu.dialogHead = Constantes.Calbedex_etonne; scriptEtape++;
            }
            else if (scriptEtape == 12)
            {
                // Hides the dialog box but leaves onDialog as the previous step set it. The first
                // cell of the chain is rewritten in this same call.
                jeu.drawDialog = false;
                // The explosion position is the cell times 32: column 7, row 13 gives x 224, y
                // 416. The other arguments (8, 30, 1000) are the same for all six blasts in this
                // method.
                Map.AddTile(7, 13, 1, 142); explosion.AddExplosion(224, 416, 8, 30, 1000, gameTime);
                if (jeu.son == 1) jeu.destroy_sound.Play();
                scriptEtape++;
            }
            else if (scriptEtape < 32)
            {
                // Steps 13 to 31 only count, so the next blast at step 32 comes 20 calls after
                // this one. The same gap repeats before steps 52, 72, 92 and 112.
                scriptEtape++;
            }
            else if (scriptEtape == 32)
            {
                // Column 8 gives x 256. y stays at 416 because every cell in the chain is on row
                // 13.
                Map.AddTile(8, 13, 1, 142); explosion.AddExplosion(256, 416, 8, 30, 1000, gameTime);
                if (jeu.son == 1) jeu.destroy_sound.Play();
                scriptEtape++;
            }
            else if (scriptEtape < 52)
            {
                scriptEtape++;
            }
            else if (scriptEtape == 52)
            {
                Map.AddTile(9, 13, 1, 142); explosion.AddExplosion(288, 416, 8, 30, 1000, gameTime);
                if (jeu.son == 1) jeu.destroy_sound.Play();
                scriptEtape++;
            }
            else if (scriptEtape < 72)
            {
                scriptEtape++;
            }
            else if (scriptEtape == 72)
            {
                Map.AddTile(10, 13, 1, 142); explosion.AddExplosion(320, 416, 8, 30, 1000, gameTime);
                if (jeu.son == 1) jeu.destroy_sound.Play();
                scriptEtape++;
            }
            else if (scriptEtape < 92)
            {
                scriptEtape++;
            }
            else if (scriptEtape == 92)
            {
                Map.AddTile(11, 13, 1, 142); explosion.AddExplosion(352, 416, 8, 30, 1000, gameTime);
                if (jeu.son == 1) jeu.destroy_sound.Play();
                scriptEtape++;
            }
            else if (scriptEtape < 112)
            {
                scriptEtape++;
            }
            else if (scriptEtape == 112)
            {
                // The last cell is column 12 at x 384, one row below the tile 193 that step 0
                // placed in the same column.
                Map.AddTile(12, 13, 1, 142); explosion.AddExplosion(384, 416, 8, 30, 1000, gameTime);
                if (jeu.son == 1) jeu.destroy_sound.Play();
                scriptEtape++;
            }
            else if (scriptEtape == 113)
            {
                // drawDialog was already cleared at step 12, so only onScript and the counter are
                // reset here.
                jeu.onScript = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //ARCHERE_DOORS
        public void doScript9(Input input, Gestion jeu)
        {
            if (scriptEtape == 0)
            {
                Map.AddTile(12, 10, 1, 60);
                scriptEtape++;
            }
            else if (scriptEtape < 10)
            {
                input.right = true;
                scriptEtape++;
            }
            else if (scriptEtape == 10)
            {
                jeu.activeDoors = true;
                scriptEtape++;
            }
            else if (scriptEtape == 11)
            {
                if (jeu.son == 1)
                    jeu.woohoo_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 10;
                jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
            }
            else if (scriptEtape == 12)
            {
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //LIBERATE_INNOCENT
        public void doScript10(Input input, Gestion jeu)
        {
            if (jeu.clefs == 1)
            {
                if (scriptEtape == 0)
                {
                    // These are the same three cells that step 60 empties by writing tile 0.
                    Map.AddTile(10, 10, 1, 155); Map.AddTile(10, 11, 1, 156); Map.AddTile(10, 12, 1, 155);
                    scriptEtape++;
                }
                else if (scriptEtape < 60)
                {
                    // 59 calls of right input (steps 1 to 59) pass before the cells are emptied.
                    input.right = true;
                    scriptEtape++;
                }
                else if (scriptEtape == 60)
                {
                    Map.AddTile(10, 10, 1, 0); Map.AddTile(10, 11, 1, 0); Map.AddTile(10, 12, 1, 0);
                    if (jeu.son == 1)
                        jeu.woohoo_sound.Play();
                    jeu.onDialog = true;
                    jeu.drawDialog = true;
                    jeu.dialogNumber = 12;
                    jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
                }
                else if (scriptEtape == 61)
                {
                    jeu.onScript = false;
                    jeu.drawDialog = false;
                    // clefs is reset to 0 only on this branch; the other branch leaves it as it
                    // was.
                    jeu.clefs = 0;
                    scriptEtape = 0;
                }
            }
            else
            {
                // This branch lasts three calls (steps 0 to 2) instead of 62.
                if (scriptEtape == 0)
                {
                    Map.AddTile(10, 10, 1, 155); Map.AddTile(10, 11, 1, 156); Map.AddTile(10, 12, 1, 155);
                    scriptEtape++;
                }
                else if (scriptEtape == 1)
                {
                    if (jeu.son == 1)
                        jeu.hey_sound.Play();
                    jeu.onDialog = true;
                    jeu.drawDialog = true;
                    jeu.dialogNumber = 13;
                    jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
                }
                else if (scriptEtape == 2)
                {
                    // Lowers scriptnumberMax by one. doScript16 is the only method in this class
                    // that raises it.
                    jeu.scriptnumberMax--;
                    jeu.onScript = false;
                    jeu.drawDialog = false;
                    scriptEtape = 0;
                }
            }
        }
        #endregion
        #region
        //fatigue alert (bis)
        public void doScript11(Input input, Gestion jeu)
        {
            if (scriptEtape < 40)
            {
                input.right = true;
                scriptEtape++;
            }
            else if (scriptEtape == 40)
            {
                if (jeu.son == 1)
                    jeu.hey_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 14;
                jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
            }
            else if (scriptEtape == 41)
            {
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }

        //launch destroy_block

        public void doScript12(Input input, Gestion jeu, ContentManager content, Particles explosion, GameTime gameTime,GameObject player)
        {
            if (scriptEtape == 0)
            {
                Map.AddTile(14, 12, 1, 186);
                scriptEtape++;
            }
            else if (scriptEtape < 60)
            {
                input.right = true;
                scriptEtape++;
            }
            else if (scriptEtape == 60)
            {
                // Clamp before the dialog: an x below 300, for example 250, becomes 300, and
                // larger values are kept.
                if (player.x < 300) player.x = 300;
                if (jeu.son == 1)
                {
                    jeu.rire_sound.Play();
                }
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 15;
                jeu.dialogHead = Constantes.Prof; scriptEtape++;
            }
            else if (scriptEtape == 61)
            {
                if (jeu.son == 1)
                    jeu.hello_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 16;
                jeu.dialogHead = Constantes.Calbedex_etonne; scriptEtape++;
            }
            else if (scriptEtape == 62)
            {
                // jeu.eclair is set in the same step as the thunder sound, here and in every later
                // step in this class that plays thunder.
                jeu.eclair = true;
                if (jeu.son == 1)
                {
                    jeu.thunder_sound.Play();
                    jeu.rire_sound.Play();
                }
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 17;
                jeu.dialogHead = Constantes.Prof; scriptEtape++;
            }
            else if (scriptEtape == 63)
            {
                jeu.drawDialog = false;
                // Tile 0 is written here, unlike doScript8's 142. x 256 and y 448 are column 8 and
                // row 14 times 32.
                Map.AddTile(8, 14, 1, 0); explosion.AddExplosion(256, 448, 8, 30, 1000, gameTime);
                if (jeu.son == 1) jeu.destroy_sound.Play();
                scriptEtape++;
            }
            else if (scriptEtape < 73)
            {
                // Steps 64 to 72 only count, so the blasts fall on steps 63, 73, 83, 93 and 103,
                // ten calls apart.
                scriptEtape++;
            }
            else if (scriptEtape == 73)
            {
                Map.AddTile(9, 14, 1, 0); explosion.AddExplosion(288, 448, 8, 30, 1000, gameTime);
                if (jeu.son == 1) jeu.destroy_sound.Play();
                scriptEtape++;
            }
            else if (scriptEtape < 83)
            {
                scriptEtape++;
            }
            else if (scriptEtape == 83)
            {
                Map.AddTile(10, 14, 1, 0); explosion.AddExplosion(320, 448, 8, 30, 1000, gameTime);
                if (jeu.son == 1) jeu.destroy_sound.Play();
                scriptEtape++;
            }
            else if (scriptEtape < 93)
            {
                scriptEtape++;
            }
            else if (scriptEtape == 93)
            {
                Map.AddTile(11, 14, 1, 0); explosion.AddExplosion(352, 448, 8, 30, 1000, gameTime);
                if (jeu.son == 1) jeu.destroy_sound.Play();
                scriptEtape++;
            }
            else if (scriptEtape < 103)
            {
                scriptEtape++;
            }
            else if (scriptEtape == 103)
            {
                Map.AddTile(12, 14, 1, 0); explosion.AddExplosion(384, 448, 8, 30, 1000, gameTime);
                if (jeu.son == 1) jeu.destroy_sound.Play();
                // The last blast plays two sounds in one call, each under its own son test.
                if (jeu.son == 1)
                    jeu.hey_sound.Play();
                scriptEtape++;
            }
            else if (scriptEtape < 200)
            {
                // Steps 104 to 199 only count: a 96-call pause.
                scriptEtape++;
            }
            else if (scriptEtape == 200)
            {
                if (jeu.son == 1)
                    jeu.hey_sound.Play();
                // This cell, column 23, row 43, is where step 305 puts the player: 23*32 = 736 and
                // 43*32 = 1376.
                Map.AddTile(23, 43, 1, 189);
                scriptEtape++;
            }
            else if (scriptEtape < 260)
            {
                input.right = true;
                // Steps 201 to 259 hold right (59 calls); steps 260 to 299 then only count.
                scriptEtape++;
            }
            else if (scriptEtape < 300)
            {
                scriptEtape++;
            }
            else if (scriptEtape == 300)
            {
                // Step 300 only moves on to 301 and does nothing else.
                scriptEtape++;
            }
            else if (scriptEtape == 301)
            {
                if (jeu.son == 1)
                    jeu.hello_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 18;
                jeu.dialogHead = Constantes.Calbedex_etonne; scriptEtape++;
            }
            else if (scriptEtape == 302)
            {
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 19;
                // dialogHead alternates between Constantes.Calbedex_etonne and Constantes.Wiwi
                // over dialogs 18 to 21.
                jeu.dialogHead = Constantes.Wiwi; scriptEtape++;
            }
            else if (scriptEtape == 303)
            {
                if (jeu.son == 1)
                    jeu.hey_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 20;
                jeu.dialogHead = Constantes.Calbedex_etonne; scriptEtape++;
            }
            else if (scriptEtape == 304)
            {
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 21;
                jeu.dialogHead = Constantes.Wiwi; scriptEtape++;
            }
            else if (scriptEtape == 305)
            {
                // The last step sets left input, ends the sequence and switches the controlled
                // character, all in one call.
                input.left = true;
                jeu.drawDialog = false;
                jeu.onScript = false;
                scriptEtape = 0;
                // persoControlle becomes Constantes.Wiwi, and the player object moves to pixel
                // (736, 1376), the cell from step 200.
                jeu.persoControlle = Constantes.Wiwi; player.x = 23 * 32; player.y = 43 * 32;
                // jeu.nombrePNJ is set to 0 here and at the end of several later sequences.
                jeu.nombrePNJ = 0;
                Map.AddTile(17, 43, 1, 188);
                // Row 14, columns 8 to 12, which steps 63 to 103 set to 0, now all get tile 124.
                // Tile 188 goes at column 17, row 43.
                Map.AddTile(8, 14, 1, 124); Map.AddTile(9, 14, 1, 124); Map.AddTile(10, 14, 1, 124); Map.AddTile(11, 14, 1, 124); Map.AddTile(12, 14, 1, 124);
            }
        }
        #endregion
        #region
        //end level 2
        public void doScript13(Input input, Gestion jeu, ContentManager content, Particles explosion, GameTime gameTime, GameObject player)
        {
            if (scriptEtape == 0)
            {
                jeu.norespawn = true;
                jeu.musicNumber = 4;
                jeu.changeSong(content);
                // Tile 186 at column 16, row 12. The final explosion at x 512, y 384 lands on this
                // cell (16*32, 12*32).
                Map.AddTile(16, 12, 1, 186);
                Map.AddTile(16, 6, 1, 60);
                // Tile 180 goes on every second column from 7 to 13 along row 12.
                Map.AddTile(7, 12, 1, 180);
                Map.AddTile(9, 12, 1, 180);
                Map.AddTile(11, 12, 1, 180);
                Map.AddTile(13, 12, 1, 180);
                scriptEtape++;
            }
            else if (scriptEtape < 10)
            {
                input.right = true;
                scriptEtape++;
            }
            else if (scriptEtape == 10)
            {
                jeu.activeDoors = true;
                scriptEtape++;
            }
            else if (scriptEtape == 11)
            {
                if (jeu.son == 1)
                {
                    jeu.rire_sound.Play();
                }
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 23;
                jeu.dialogHead = Constantes.Prof; scriptEtape++;
            }
            else if (scriptEtape == 12)
            {
                
                jeu.nombrePNJ = 0; 
                // Its arguments (20, 50, 1500) are larger than the 8, 30, 1000 used by most blasts
                // in this class.
                explosion.AddExplosion(512, 384, 20,50,1500, gameTime);
                if (jeu.son == 1) jeu.destroy_sound.Play();
                jeu.onScript = false;
                jeu.drawDialog = false;
                // clefs is cleared unconditionally here, unlike doScript10, which clears it only
                // on its clefs branch.
                jeu.clefs = 0;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //END LEVEL2
        public void doScript14(Input input, Gestion jeu, ContentManager content, Particles explosion, GameTime gameTime, GameObject player)
        {
            if (jeu.clefs == 1)
            {
                if (scriptEtape == 0)
                {
                    Map.AddTile(8, 12, 1, 188);
                    Map.AddTile(10, 10, 1, 155); Map.AddTile(10, 11, 1, 156); Map.AddTile(10, 12, 1, 155);
                    input.left = true;
                    scriptEtape++;
                }
                else if (scriptEtape == 1)
                {
                    if (jeu.son == 1)
                        jeu.hey_sound.Play();
                    jeu.onDialog = true;
                    jeu.drawDialog = true;
                    jeu.dialogNumber = 25;
                    jeu.dialogHead = Constantes.Calbedex_etonne; scriptEtape++;
                }
                else if (scriptEtape == 2)
                {
                    // Hides the box without opening a new dialog, so left-input steps 3 to 59 (57
                    // calls) run with nothing on screen.
                    jeu.drawDialog = false;
                    scriptEtape++;
                }
                else if (scriptEtape < 60)
                {
                    input.left = true;
                    scriptEtape++;
                }
                else if (scriptEtape == 60)
                {
                    // These are the same three cells step 0 set, now cleared to tile 0.
                    Map.AddTile(10, 10, 1, 0); Map.AddTile(10, 11, 1, 0); Map.AddTile(10, 12, 1, 0);
                    if (jeu.son == 1)
                        jeu.woohoo_sound.Play();
                    jeu.onDialog = true;
                    jeu.drawDialog = true;
                    jeu.dialogNumber = 26;
                    jeu.dialogHead = Constantes.Wiwi; scriptEtape++;
                }
                else if (scriptEtape == 61)
                {
                    jeu.onScript = false;
                    jeu.drawDialog = false;
                    jeu.clefs = 0;
                    scriptEtape = 0;
                    // 8*32 = 256 and 12*32 = 384, so the player lands on the cell where step 0
                    // placed tile 188.
                    jeu.persoControlle = Constantes.Calbedex; player.x = 8 * 32; player.y = 12 * 32;
                    jeu.nombrePNJ = 0;
                    // Tile 189 is added at column 11, row 12 as control changes hands.
                    Map.AddTile(11, 12, 1, 189);
                }
            }
            else
            {
                if (scriptEtape == 0)
                {
                    Map.AddTile(8, 12, 1, 188);
                    Map.AddTile(10, 10, 1, 155); Map.AddTile(10, 11, 1, 156); Map.AddTile(10, 12, 1, 155);
                    input.left = true;
                    scriptEtape++;
                }
                else if (scriptEtape == 1)
                {
                    if (jeu.son == 1)
                        jeu.hey_sound.Play();
                    jeu.onDialog = true;
                    jeu.drawDialog = true;
                    jeu.dialogNumber = 22;
                    jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
                }
                else if (scriptEtape == 2)
                {
                    // The no-clefs branch ends after three calls, with the scriptnumberMax change
                    // as its only lasting effect besides the tiles.
                    jeu.scriptnumberMax--;
                    jeu.onScript = false;
                    jeu.drawDialog = false;
                    scriptEtape = 0;
                }
            }
        }
        #endregion
        #region
        //end destroy_block2
        public void doScript15(Input input, Gestion jeu, ContentManager content, Particles explosion, GameTime gameTime,GameObject player)
        {
            // Compared against the value doScript12 assigns; doScript14 and doScript24 set it to
            // Constantes.Calbedex.
            if (jeu.persoControlle == Constantes.Wiwi)
            {
                Map.AddTile(10, 10, 1, 155); Map.AddTile(10, 11, 1, 156); Map.AddTile(10, 12, 1, 155);
                jeu.scriptnumberMax--;
                jeu.onScript = false;
                // scriptEtape is set to 0 even though this method never advances it.
                scriptEtape = 0;

            }
            else
            {
                Map.AddTile(10, 10, 1, 155); Map.AddTile(10, 11, 1, 156); Map.AddTile(10, 12, 1, 155);
                Map.AddTile(8, 10, 1, 52);
                jeu.scriptnumberMax--;
                jeu.onScript = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //bombard alert (bis)
        public void doScript16(Input input, Gestion jeu)
        {
            if (scriptEtape == 0)
            {
                if (jeu.son == 1)
                    jeu.woohoo_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 24;
                jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
            }
            else if (scriptEtape == 1)
            {
                // These are the same three cells that doScript10, doScript14, doScript15 and
                // others fill with 155, 156, 155.
                Map.AddTile(10, 10, 1, 0); Map.AddTile(10, 11, 1, 0); Map.AddTile(10, 12, 1, 0);
                jeu.scriptnumberMax++;
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //launch destroy_block3
        public void doScript17(Input input, Gestion jeu, ContentManager content, Particles explosion, GameTime gameTime)
        {
            if (scriptEtape == 0)
            {
                // Tile 195 at column 12, row 12; tiles 186 and 187 go at columns 8 and 10 of the
                // same row.
                Map.AddTile(12, 12, 1, 195);
                Map.AddTile(8, 12, 1, 186);
                Map.AddTile(10, 12, 1, 187);
                jeu.musicNumber = 4;
                jeu.changeSong(content);
                scriptEtape++;
            }
            else if (scriptEtape < 10)
            {
                input.right = true;
                scriptEtape++;
            }
            else if (scriptEtape == 10)
            {
                jeu.activeDoors = true;
                scriptEtape++;
            }
            else if (scriptEtape == 11)
            {
                if (jeu.son == 1)
                {
                    jeu.rire_sound.Play();
                }
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 27;
                jeu.dialogHead = Constantes.Prof; scriptEtape++;
            }
            else if (scriptEtape == 12)
            {
                jeu.eclair = true;
                if (jeu.son == 1) jeu.thunder_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 28;
                // Constantes.Arwell is the head for dialog 28, between two Constantes.Prof
                // dialogs.
                jeu.dialogHead = Constantes.Arwell; scriptEtape++;
            }
            else if (scriptEtape == 13)
            {
                if (jeu.son == 1)
                    jeu.hey_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 29;
                jeu.dialogHead = Constantes.Calbedex_etonne; scriptEtape++;
            }
            else if (scriptEtape == 14)
            {
                if (jeu.son == 1)
                {
                    jeu.rire_sound.Play();
                }
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 30;
                jeu.dialogHead = Constantes.Prof; scriptEtape++;
            }
            else if (scriptEtape == 15)
            {
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 31;
                jeu.dialogHead = Constantes.Calbedex_etonne; scriptEtape++;
            }
            else if (scriptEtape == 16)
            {
                jeu.eclair = true;
                if (jeu.son == 1)
                {
                    jeu.thunder_sound.Play();
                    jeu.rire_sound.Play();
                }
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 32;
                jeu.dialogHead = Constantes.Prof; scriptEtape++;
            }
            else if (scriptEtape == 17)
            {
                // x 256 and 320 at y 384 are columns 8 and 10 on row 12, the cells given tiles 186
                // and 187 at step 0. Both blasts share one destroy sound.
                explosion.AddExplosion(256, 384, 8, 30, 1000, gameTime); explosion.AddExplosion(320, 384, 8, 30, 1000, gameTime);
                if (jeu.son == 1) jeu.destroy_sound.Play();
                jeu.nombrePNJ = 0;
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //DESTROY_WALL2
        public void doScript18(Input input, Gestion jeu)
        {
            if (scriptEtape == 0)
            {
                Map.AddTile(12, 10, 1, 53);
                scriptEtape++;
            }
            else if (scriptEtape < 10)
            {
                input.right = true;
                scriptEtape++;
            }
            else if (scriptEtape == 10)
            {
                jeu.activeDoors = true;
                scriptEtape++;
            }
            else if (scriptEtape == 11)
            {
                // No dialog was opened, so drawDialog is not touched.
                jeu.onScript = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //bombard alert
        public void doScript19(Input input, Gestion jeu)
        {
            if (scriptEtape == 0)
            {
                if (jeu.son == 1)
                    jeu.woohoo_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 33;
                jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
            }
            else if (scriptEtape == 1)
            {
                // closeDoors is set after the dialog step, in the same call that ends the
                // sequence.
                jeu.closeDoors = true;
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //exit level3
        public void doScript20(Input input, Gestion jeu)
        {
            if ((jeu.clefs == 0) && (jeu.evolution == 3))
            {
                if (scriptEtape == 0)
                {
                    // Tile 60 at column 14, row 9, the same cell the fallback branch writes.
                    Map.AddTile(14, 9, 1, 60);
                    scriptEtape++;
                }
                else if (scriptEtape < 10)
                {
                    input.right = true;
                    scriptEtape++;
                }
                else if (scriptEtape == 10)
                {
                    jeu.activeDoors = true;
                    scriptEtape++;
                }
                // This is a plain if rather than else-if. On the call that raises the counter from
                // 10 to 11, this block also runs: it plays the hey sound and moves to 12, so the
                // next call ends the sequence.
                if (scriptEtape == 11)
                {
                    if (jeu.son == 1)
                        jeu.hey_sound.Play();
                    scriptEtape++;
                }
                else if (scriptEtape == 12)
                {
                    // The door path opens no dialog, so only onScript and the counter are reset.
                    jeu.onScript = false;
                    scriptEtape = 0;
                }
            }
            else
            {
                // The fallback still places tile 60 before ending, so the cell is set on both
                // paths.
                Map.AddTile(14, 9, 1, 60);
                jeu.scriptnumberMax--;
                jeu.onScript = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //Liberate Innocent (bis)
        public void doScript21(Input input, Gestion jeu)
        {
            if (jeu.clefs == 1)
            {
                if (scriptEtape == 0)
                {
                    Map.AddTile(10, 10, 1, 155); Map.AddTile(10, 11, 1, 156); Map.AddTile(10, 12, 1, 155);
                    scriptEtape++;
                }
                else if (scriptEtape < 60)
                {
                    input.right = true;
                    scriptEtape++;
                }
                else if (scriptEtape == 60)
                {
                    Map.AddTile(10, 10, 1, 0); Map.AddTile(10, 11, 1, 0); Map.AddTile(10, 12, 1, 0);
                    if (jeu.son == 1)
                        jeu.woohoo_sound.Play();
                    jeu.onDialog = true;
                    jeu.drawDialog = true;
                    jeu.dialogNumber = 12;
                    jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
                }
                else if (scriptEtape == 61)
                {
                    jeu.onScript = false;
                    jeu.drawDialog = false;
                    jeu.clefs = 0;
                    scriptEtape = 0;
                }
            }
            else
            {
                if (scriptEtape == 0)
                {
                    Map.AddTile(10, 10, 1, 155); Map.AddTile(10, 11, 1, 156); Map.AddTile(10, 12, 1, 155);
                    scriptEtape++;
                }
                else if (scriptEtape == 1)
                {
                    if (jeu.son == 1)
                        jeu.hey_sound.Play();
                    jeu.onDialog = true;
                    jeu.drawDialog = true;
                    jeu.dialogNumber = 13;
                    jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
                }
                else if (scriptEtape == 2)
                {
                    jeu.scriptnumberMax--;
                    jeu.onScript = false;
                    jeu.drawDialog = false;
                    scriptEtape = 0;
                }
            }
        }
        #endregion
        #region
        //Door 1 cyberzepfs
        public void doScript22(Input input, Gestion jeu)
        {
            if (scriptEtape < 10)
            {
                input.right = true;
                scriptEtape++;
            }
            else if (scriptEtape == 10)
            {
                jeu.activeDoors = true;
                scriptEtape++;
            }
            else if (scriptEtape == 11)
            {
                jeu.onScript = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //END LEVEL 4
        public void doScript23(Input input, Gestion jeu)
        {
            if (scriptEtape == 0)
            {
                Map.AddTile(8, 12, 1, 189);
                scriptEtape++;
            }
            else if (scriptEtape < 21)
            {
                input.right = true;
                scriptEtape++;
            }
            else if (scriptEtape == 21)
            {
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 34;
                jeu.dialogHead = Constantes.Wiwi; scriptEtape++;
            }
            else if (scriptEtape == 22)
            {
                if (jeu.son == 1)
                    jeu.hey_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 35;
                jeu.dialogHead = Constantes.Calbedex_etonne; scriptEtape++;
            }
            else if (scriptEtape == 23)
            {
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 36;
                jeu.dialogHead = Constantes.Wiwi; scriptEtape++;
            }
            else if (scriptEtape == 24)
            {
                if (jeu.son == 1)
                    jeu.woohoo_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 37;
                // dialogHead is set to 0 instead of a Constantes value. doScript29 does the same
                // for the same dialog 37.
                jeu.dialogHead = 0; scriptEtape++;
            }
            else if (scriptEtape == 25)
            {
                jeu.nombrePNJ = 0;
                // switchPersos is set to 1 here, 2 in doScript29, 3 in doScript36 and 0 in
                // doScript24.
                jeu.switchPersos = 1;
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //end dest wall level 4
        public void doScript24(Input input, Gestion jeu, ContentManager content, Particles explosion, GameTime gameTime)
        {
            if (scriptEtape == 0)
            {
                Map.AddTile(10, 12, 1, 186);
                Map.AddTile(12, 12, 1, 187);
                // Tile 60 at column 9, row 6, alongside tiles 186 and 187 at columns 10 and 12 of
                // row 12.
                Map.AddTile(9, 6, 1, 60);
                jeu.musicNumber = 4;
                jeu.changeSong(content);
                scriptEtape++;
            }
            else if (scriptEtape < 10)
            {
                input.right = true;
                scriptEtape++;
            }
            else if (scriptEtape == 10)
            {
                jeu.activeDoors = true;
                scriptEtape++;
            }
            else if (scriptEtape == 11)
            {
                if (jeu.son == 1)
                    jeu.hey_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 38;
                jeu.dialogHead = Constantes.Prof; scriptEtape++;
            }
            else if (scriptEtape == 12)
            {
                // Thunder and laughter play together before the Calbedex_etonne dialog 39.
                jeu.eclair = true;
                if (jeu.son == 1)
                {
                    jeu.thunder_sound.Play();
                    jeu.rire_sound.Play();
                }
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 39;
                jeu.dialogHead = Constantes.Calbedex_etonne; scriptEtape++;
            }
            else if (scriptEtape == 13)
            {
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 40;
                jeu.dialogHead = Constantes.Wiwi; scriptEtape++;
            }
            else if (scriptEtape == 14)
            {
                if (jeu.son == 1)
                    jeu.rire_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 41;
                jeu.dialogHead = Constantes.Prof; scriptEtape++;
            }
            else if (scriptEtape == 15)
            {
                jeu.eclair = true;
                if (jeu.son == 1) jeu.thunder_sound.Play();
                // x 320 and 384 at y 384 are columns 10 and 12 on row 12, the cells that step 0
                // gave tiles 186 and 187.
                explosion.AddExplosion(320, 384, 8, 30, 1000, gameTime); explosion.AddExplosion(384, 384, 8, 30, 1000, gameTime);
                if (jeu.son == 1) jeu.destroy_sound.Play();
                jeu.nombrePNJ = 0;
                scriptEtape++;
            }
            else if (scriptEtape < 50)
            {
                // Counts steps 16 to 49 only, so dialog 42 opens 35 calls after the blasts.
                scriptEtape++;
            }
            else if (scriptEtape == 50)
            {
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 42;
                jeu.dialogHead = Constantes.Wiwi; scriptEtape++;
            }
            else if (scriptEtape == 51)
            {
                if (jeu.son == 1)
                    jeu.hey_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 43;
                jeu.dialogHead = Constantes.Calbedex_etonne; scriptEtape++;
            }
            else if (scriptEtape == 52)
            {
                jeu.eclair = true;
                if (jeu.son == 1) jeu.thunder_sound.Play();
                jeu.switchPersos = 0;
                // Sets switchPersos to 0 (doScript23 sets it to 1) and fixes the controlled
                // character to Constantes.Calbedex in the same call that ends the sequence.
                jeu.persoControlle = Constantes.Calbedex;
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //Liberate Innocent (end)
        public void doScript25(Input input, Gestion jeu)
        {
            if (jeu.clefs == 1)
            {
                if (scriptEtape == 0)
                {
                    Map.AddTile(10, 10, 1, 155); Map.AddTile(10, 11, 1, 156); Map.AddTile(10, 12, 1, 155);
                    scriptEtape++;
                }
                else if (scriptEtape < 60)
                {
                    input.right = true;
                    scriptEtape++;
                }
                else if (scriptEtape == 60)
                {
                    Map.AddTile(10, 10, 1, 0); Map.AddTile(10, 11, 1, 0); Map.AddTile(10, 12, 1, 0);
                    if (jeu.son == 1)
                        jeu.woohoo_sound.Play();
                    jeu.onDialog = true;
                    jeu.drawDialog = true;
                    jeu.dialogNumber = 12;
                    jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
                }
                else if (scriptEtape == 61)
                {
                    jeu.onScript = false;
                    jeu.drawDialog = false;
                    jeu.clefs = 0;
                    scriptEtape = 0;
                }
            }
            else
            {
                if (scriptEtape == 0)
                {
                    Map.AddTile(10, 10, 1, 155); Map.AddTile(10, 11, 1, 156); Map.AddTile(10, 12, 1, 155);
                    scriptEtape++;
                }
                else if (scriptEtape == 1)
                {
                    if (jeu.son == 1)
                        jeu.hey_sound.Play();
                    jeu.onDialog = true;
                    jeu.drawDialog = true;
                    jeu.dialogNumber = 13;
                    jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
                }
                else if (scriptEtape == 2)
                {
                    jeu.scriptnumberMax--;
                    jeu.onScript = false;
                    jeu.drawDialog = false;
                    scriptEtape = 0;
                }
            }
        }
        #endregion
        #region
        //last scene level4 part1
        public void doScript26(Input input, Gestion jeu, ContentManager content, Particles explosion, GameTime gameTime)
        {
            if (scriptEtape == 0)
            {
                Map.AddTile(15, 12, 1, 195);
                Map.AddTile(9, 9, 1, 186);
                Map.AddTile(2, 5, 1, 187);

                jeu.musicNumber = 4;
                jeu.changeSong(content);
                scriptEtape++;
            }
            else if (scriptEtape < 10)
            {
                input.right = true;
                scriptEtape++;
            }
            else if (scriptEtape == 10)
            {
                jeu.activeDoors = true;
                scriptEtape++;
            }
            else if (scriptEtape == 11)
            {
                jeu.eclair = true;
                if (jeu.son == 1)
                {
                    jeu.thunder_sound.Play();
                    jeu.rire_sound.Play();
                }
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 44;
                jeu.dialogHead = Constantes.Prof; scriptEtape++;
            }
            else if (scriptEtape == 12)
            {
                if (jeu.son == 1)
                {
                    jeu.rire_sound.Play();
                }
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 45;
                jeu.dialogHead = Constantes.Prof; scriptEtape++;
            }
            else if (scriptEtape == 13)
            {
                if (jeu.son == 1)
                    jeu.hey_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 46;
                jeu.dialogHead = Constantes.Calbedex_etonne; scriptEtape++;
            }
            else if (scriptEtape == 14)
            {
                jeu.eclair = true;
                if (jeu.son == 1)
                {
                    jeu.thunder_sound.Play();
                    jeu.rire_sound.Play();
                }
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 47;
                jeu.dialogHead = Constantes.Prof; scriptEtape++;
            }
            else if (scriptEtape == 15)
            {
                // x 256, y 288 is column 8, row 9 in cell terms. The count argument is 9, instead
                // of the 8 used in doScript8 and doScript12.
                explosion.AddExplosion(256, 288, 9, 30, 1000, gameTime);
                if (jeu.son == 1) jeu.destroy_sound.Play();
                jeu.nombrePNJ = 0; 
                // Same cell and tile as step 0, written again on the last step.
                Map.AddTile(2, 5, 1, 187);
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //DOOR ZZ34
        public void doScript27(Input input, Gestion jeu, ContentManager content, Particles explosion, GameTime gameTime)
        {
            if (scriptEtape == 0)
            {
                Map.AddTile(14, 10, 1, 55);
                scriptEtape++;
            }
            else if (scriptEtape < 10)
            {
                input.right = true;
                scriptEtape++;
            }
            else if (scriptEtape == 10)
            {
                jeu.activeDoors = true;
                scriptEtape++;
            }
            else if (scriptEtape == 11)
            {
                jeu.onScript = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //bombard alert (bis bis)
        public void doScript28(Input input, Gestion jeu)
        {
            if (scriptEtape == 0)
            {
                if (jeu.son == 1)
                    jeu.woohoo_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 54;
                jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
            }
            else if (scriptEtape == 1)
            {
                jeu.closeDoors = true;
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //last sequence level 4 part 2
        public void doScript29(Input input, Gestion jeu, ContentManager content, Particles explosion, GameTime gameTime)
        {
            // The test reads scriptnumberMax on every call, and the scene never changes it, so
            // once the test is true it stays true through step 17.
            if (jeu.scriptnumberMax == 29)
            {
                if (scriptEtape == 0)
                {
                    Map.AddTile(15, 12, 1, 187);
                    Map.AddTile(13, 12, 1, 189);
                    scriptEtape++;
                }
                else if (scriptEtape < 10)
                {
                    // Left input, not right, for steps 1 to 9: nine calls.
                    input.left = true;
                    scriptEtape++;
                }
                else if (scriptEtape == 10)
                {
                    if (jeu.son == 1)
                        jeu.hey_sound.Play();
                    jeu.onDialog = true;
                    jeu.drawDialog = true;
                    jeu.dialogNumber = 48;
                    jeu.dialogHead = Constantes.Wiwi; scriptEtape++;
                }
                else if (scriptEtape == 11)
                {
                    jeu.onDialog = true;
                    jeu.drawDialog = true;
                    jeu.dialogNumber = 49;
                    jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
                }
                else if (scriptEtape == 12)
                {
                    jeu.onDialog = true;
                    jeu.drawDialog = true;
                    jeu.dialogNumber = 50;
                    jeu.dialogHead = Constantes.Wiwi; scriptEtape++;
                }
                else if (scriptEtape == 13)
                {
                    jeu.onDialog = true;
                    jeu.drawDialog = true;
                    jeu.dialogNumber = 51;
                    jeu.dialogHead = Constantes.Arwell; scriptEtape++;
                }
                else if (scriptEtape == 14)
                {
                    if (jeu.son == 1)
                        jeu.hey_sound.Play();
                    jeu.onDialog = true;
                    jeu.drawDialog = true;
                    jeu.dialogNumber = 52;
                    jeu.dialogHead = Constantes.Calbedex_etonne; scriptEtape++;
                }
                else if (scriptEtape == 15)
                {
                    jeu.onDialog = true;
                    jeu.drawDialog = true;
                    jeu.dialogNumber = 53;
                    jeu.dialogHead = Constantes.Wiwi; scriptEtape++;
                }
                else if (scriptEtape == 16)
                {
                    jeu.onDialog = true;
                    jeu.drawDialog = true;
                    jeu.dialogNumber = 37;
                    jeu.dialogHead = 0; scriptEtape++;
                }
                else if (scriptEtape == 17)
                {
                    // nombrePNJ is zeroed and switchPersos set to 2 in the call that ends the
                    // scene.
                    jeu.nombrePNJ = 0;
                    jeu.switchPersos = 2;
                    jeu.onScript = false;
                    jeu.drawDialog = false;
                    scriptEtape = 0;
                }
            }
            else
            {
                // The fallback ends in one call, with scriptEtape still 0 as it was on entry.
                jeu.scriptnumberMax--;
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }

        //last scene
        public void doScript30(Input input, Gestion jeu, ContentManager content)
        {
            if (scriptEtape == 0)
            {
                Map.AddTile(15, 12, 1, 193);

                jeu.musicNumber = 4;
                jeu.changeSong(content);
                scriptEtape++;
            }
            else if (scriptEtape < 15)
            {
                input.right = true;
                scriptEtape++;
            }
            else if (scriptEtape == 15)
            {
                jeu.activeDoors = true;
                scriptEtape++;
            }
            else if (scriptEtape == 16)
            {
                if (jeu.son == 1)
                {
                    jeu.hey_sound.Play();
                }
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 55;
                jeu.dialogHead = Constantes.Arwell; scriptEtape++;
            }
            else if (scriptEtape == 17)
            {
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 56;
                jeu.dialogHead = Constantes.Wiwi; scriptEtape++;
            }
            else if (scriptEtape == 18)
            {
                if (jeu.son == 1)
                    jeu.woohoo_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 57;
                jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
            }
            else if (scriptEtape == 19)
            {
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //DOOR ZZ68
        public void doScript31(Input input, Gestion jeu, ContentManager content, Particles explosion, GameTime gameTime)
        {
            if (scriptEtape == 0)
            {
                Map.AddTile(13, 10, 1, 56);
                scriptEtape++;
            }
            else if (scriptEtape < 10)
            {
                input.right = true;
                scriptEtape++;
            }
            else if (scriptEtape == 10)
            {
                jeu.activeDoors = true;
                scriptEtape++;
            }
            else if (scriptEtape == 11)
            {
                jeu.onScript = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //destroy block level 4 part3
        public void doScript32(Input input, Gestion jeu)
        {
            if (jeu.scriptnumberMax != 32)
            {
                if (scriptEtape == 0)
                {
                    Map.AddTile(10, 10, 1, 155); Map.AddTile(10, 11, 1, 156); Map.AddTile(10, 12, 1, 155);
                    scriptEtape++;
                }
                else if (scriptEtape == 1)
                {
                    if (jeu.son == 1)
                        jeu.hey_sound.Play();
                    scriptEtape++;
                }
                else if (scriptEtape == 2)
                {
                    jeu.scriptnumberMax--;
                    jeu.onScript = false;
                    // drawDialog is cleared even though this branch never opened a dialog.
                    jeu.drawDialog = false;
                    scriptEtape = 0;
                }
            }
            else
            {
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //Fatigue Alert (ter)
        public void doScript33(Input input, Gestion jeu, ContentManager content, Particles explosion, GameTime gameTime)
        {
            if (scriptEtape == 0)
            {
                Map.AddTile(16, 3, 1, 194);
                jeu.activeDoors = true;
                scriptEtape++;
            }
            else if (scriptEtape < 11)
            {
                // Steps 1 to 10 hold right: ten calls, one more than the walks that end at step
                // 10.
                input.right = true;
                scriptEtape++;
            }
            else if (scriptEtape == 11)
            {
                jeu.eclair = true;
                if (jeu.son == 1)
                {
                    jeu.thunder_sound.Play();
                    jeu.rire_sound.Play();
                }
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 58;
                jeu.dialogHead = Constantes.Prof; scriptEtape++;
            }
            else if (scriptEtape == 12)
            {
                if (jeu.son == 1)
                {
                    jeu.hey_sound.Play();
                }
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 59;
                jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
            }
            else if (scriptEtape == 13)
            {
                if (jeu.son == 1)
                {
                    jeu.rire_sound.Play();
                }
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 60;
                jeu.dialogHead = Constantes.Wiwi; scriptEtape++;
            }
            else if (scriptEtape == 14)
            {
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 61;
                jeu.dialogHead = Constantes.Arwell; scriptEtape++;
            }
            else if (scriptEtape == 15)
            {
                // The last dialog repeats the thunder and laughter of step 11, both tied to
                // jeu.eclair.
                jeu.eclair = true;
                if (jeu.son == 1)
                {
                    jeu.thunder_sound.Play();
                    jeu.rire_sound.Play();
                }
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 62;
                jeu.dialogHead = Constantes.Prof; scriptEtape++;
            }
            else if (scriptEtape == 16)
            {
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //Door fin4
        public void doScript34(Input input, Gestion jeu)
        {
            if (scriptEtape == 0)
            {
                Map.AddTile(13, 10, 1, 57);
                scriptEtape++;
            }
            else if (scriptEtape < 10)
            {
                input.right = true;
                scriptEtape++;
            }
            else if (scriptEtape == 10)
            {
                jeu.activeDoors = true;
                scriptEtape++;
            }
            else if (scriptEtape == 11)
            {
                jeu.onScript = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //Door block 5
        public void doScript35(Input input, Gestion jeu)
        {
            if (scriptEtape == 0)
            {
                if (jeu.son == 1)
                    jeu.woohoo_sound.Play();
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 63;
                jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
            }
            else if (scriptEtape == 1)
            {
                jeu.closeDoors = true;
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }
        #endregion
        #region
        //derniere scene Level 5
        public void doScript36(Input input, Gestion jeu, ContentManager content, Particles explosion, GameTime gameTime)
        {
            if (scriptEtape == 0)
            {
                jeu.drawWagon = true;
                scriptEtape++;
            }
            else if (scriptEtape < 12)
            {
                input.right = true;
                scriptEtape++;
            }
            else if (scriptEtape == 12)
            {
                if (jeu.son == 1)
                {
                    jeu.hey_sound.Play();
                }
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 64;
                jeu.dialogHead = Constantes.Calbedex; scriptEtape++;
            }
            else if (scriptEtape == 13)
            {
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 65;
                jeu.dialogHead = Constantes.Wiwi; scriptEtape++;
            }
            else if (scriptEtape == 14)
            {
                jeu.onDialog = true;
                jeu.drawDialog = true;
                jeu.dialogNumber = 66;
                jeu.dialogHead = Constantes.Arwell; scriptEtape++;
            }
            else if (scriptEtape == 15)
            {
                jeu.switchPersos = 3;
                // This is the only place in the class where persoControlle is set to
                // Constantes.Wagon; drawWagon is turned off in the same step.
                jeu.persoControlle = Constantes.Wagon;
                jeu.drawWagon = false;
                jeu.onScript = false;
                jeu.drawDialog = false;
                scriptEtape = 0;
            }
        }
        #endregion
    }
}
