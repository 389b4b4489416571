/*
 * Checks saving and loading: setting GameSaveRequested or GameLoadRequested makes the game act,
 * and the flag clears once it is done. Tests chain GameRun.Play calls; the first run omits
 * keepSave and the tests expect such a run to start with no save file, while keepSave: true lets
 * the next run find the file the previous one left in GameRun.SaveFolder. Loading also happens on
 * reaching the title, so Title alone reads back what was saved.
 */
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

namespace Calbedex.Tests
{
    public class SaveTests
    {
        /// <summary>
        /// The save file path that every test checks.
        /// </summary>
        static readonly string file = Path.Combine(GameRun.SaveFolder, "savegame.sav");

        [Fact]
        public void NoSaveUntilResetGameSaysYesThenLevel1IsSaved()
        {
            GameRun.Play(run =>
            {
                run.Title();
                Assert.False(File.Exists(file));
                run.Press(StandInGamePad.Down);
                run.Frames(16);
                run.Press(StandInGamePad.A);
                Assert.Equal(11, run.Menu.menuType);
                run.Frames(16);
                run.Press(StandInGamePad.Down);
                // Down in menu 11 raises the yes/no question; A then answers it.
                Assert.True(run.Jeu.question);
                run.Frames(16);
                run.Press(StandInGamePad.A);
                // Waits until the file exists and the request has cleared, then the saved level
                // must be 1.
                run.Until(() => File.Exists(file) && !run.Jeu.GameSaveRequested);
                Assert.Contains("<level>1</level>", File.ReadAllText(file));
                Assert.False(run.Menu.onMenu);
            });
        }

        [Fact]
        public void WhatOneRunSavesTheNextLoads()
        {
            GameRun.Play(run =>
            {
                run.Title();
                Gestion jeu = run.Jeu;
                // Eight fields get values unlike the load defaults, then a save is asked for.
                jeu.Level = 2; jeu.coeursMax = 4; jeu.evolution = 2; jeu.clefs = 1;
                jeu.scriptnumberMax = 5; jeu.persoControlle = 3; jeu.switchPersos = 1; jeu.difficulty = 1;
                jeu.GameSaveRequested = true;
                run.Until(() => !jeu.GameSaveRequested);
            });
            GameRun.Play(run =>
            {
                run.Title();
                Gestion jeu = run.Jeu;
                // The same eight fields, in the same order, must come back from the file.
                Assert.Equal(new[] { 2, 4, 2, 1, 5, 3, 1, 1 },
                    new[] { jeu.Level, jeu.coeursMax, jeu.evolution, jeu.clefs, jeu.scriptnumberMax, jeu.persoControlle, jeu.switchPersos, jeu.difficulty });
            }, keepSave: true);
        }

        [Fact]
        public void WithNoSaveLoadingGoesBackToLevel1()
        {
            GameRun.Play(run =>
            {
                run.Title();
                Gestion jeu = run.Jeu;
                jeu.Level = 3; jeu.coeursMax = 6; jeu.evolution = 4; jeu.clefs = 1;
                jeu.scriptnumberMax = 9; jeu.persoControlle = 3; jeu.switchPersos = 2; jeu.difficulty = 1;
                jeu.GameLoadRequested = true;
                run.Until(() => !jeu.GameLoadRequested);
                // The defaults with no save: level 1, coeursMax 3, persoControlle 1, difficulty 2,
                // the other four 0.
                Assert.Equal(new[] { 1, 3, 0, 0, 0, 1, 0, 2 },
                    new[] { jeu.Level, jeu.coeursMax, jeu.evolution, jeu.clefs, jeu.scriptnumberMax, jeu.persoControlle, jeu.switchPersos, jeu.difficulty });
                Assert.False(File.Exists(file));
            });
        }

        [Fact]
        public void ASaveThatFailsIsNotTriedAgainAndADamagedSaveLoadsOnceAsNoSave()
        {
            GameRun.Play(run =>
            {
                run.Title();
                Directory.CreateDirectory(file); // the device can't make the file
                run.Jeu.GameSaveRequested = true;
                // Even when the save fails, the request must clear within 5 frames.
                run.Until(() => !run.Jeu.GameSaveRequested, 5);
                Directory.Delete(file);
            });
            // A cut-off XML document stands in the save file for the next run.
            File.WriteAllText(file, "<SaveGameData><level>2");
            GameRun.Play(run =>
            {
                run.Title(); // waits until the load is no longer asked for
                Assert.Equal(1, run.Jeu.Level);
                // FileShare.None makes this open throw if any handle to the file is still held.
                using (File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { } // the game closed it
            }, keepSave: true);
        }

        [Theory]
        [InlineData(true, 1)]
        [InlineData(false, 2)]
        public void StartContinuesAtTheSavedLevelOnlyOutOfTrial(bool trial, int level)
        {
            GameRun.Play(run =>
            {
                run.Title();
                run.Jeu.Level = 2;
                run.Jeu.GameSaveRequested = true;
                run.Until(() => !run.Jeu.GameSaveRequested);
            });
            // IsTrialMode is static, so it is restored to true in finally for the tests that
            // follow.
            Guide.IsTrialMode = trial;
            try
            {
                GameRun.Play(run =>
                {
                    run.Title();
                    Assert.Equal(2, run.Jeu.Level); // the title reads "Continue"
                    run.Press(StandInGamePad.A);
                    run.Until(() => !run.Menu.onMenu);
                    Assert.Equal(level, run.Jeu.Level);
                    // warp_gauche is the level minus 1: 0 after the trial restart at level 1, 1 at
                    // the saved level 2.
                    Assert.Equal(level - 1, Map.warp_gauche);
                }, keepSave: true);
            }
            finally
            {
                Guide.IsTrialMode = true;
            }
        }
    }
}
