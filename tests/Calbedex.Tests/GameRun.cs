// Runs the real Game1 as Program does (stand-in pad attached, then Run), under the display the tests are
// given (Xvfb). The test's script runs on a thread of its own, in turns with the game's: Frames(n) lets the
// game play n frames, and between frames the script presses the pad's buttons and reads the game's fields.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calbedex.Tests
{
    class GameRun : DrawableGameComponent
    {
        // saves go to a folder of the tests' own, emptied before each game unless told otherwise
        public static readonly string SaveFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "calbedex-tests", "Calbedex");
        /// <summary>
        /// The game takes its save folder from XDG_DATA_HOME. The variable is set in the static
        /// constructor, so it is in place before the first game is created.
        /// </summary>
        static GameRun() { Environment.SetEnvironmentVariable("XDG_DATA_HOME", System.IO.Path.GetDirectoryName(SaveFolder)); }

        /// <summary>
        /// These two semaphores hand control back and forth, so only one of the game thread and the
        /// script thread runs at a time.
        /// </summary>
        readonly SemaphoreSlim toScript = new SemaphoreSlim(0), toGame = new SemaphoreSlim(0);
        int wait;
        bool done, capture;
        public Color[] Screen;

        GameRun(Game game) : base(game) { }

        // MonoGame can't start SDL and GL again in one process once a game is disposed (Mesa crashes), so
        // the games of a test run are left undisposed, and the pad attached with the first stays for all.
        static readonly List<Game1> games = new List<Game1>();

        public static void Play(Action<GameRun> script, bool keepSave = false)
        {
            if (!keepSave && System.IO.Directory.Exists(SaveFolder)) System.IO.Directory.Delete(SaveFolder, true);
            Exception failure = null;
            Game1 game = new Game1();
            if (games.Count == 0) StandInGamePad.Attach();
            games.Add(game);
            GameRun run = new GameRun(game);
            game.Components.Add(run);
            Thread thread = new Thread(() =>
            {
                // The script starts only at the first Update, once the game has been initialised.
                run.toScript.Wait();
                // A failure is kept and done is still set, so the game exits and the failure is
                // rethrown on the test's thread.
                try { script(run); } catch (Exception e) { failure = e; }
                run.done = true;
                run.toGame.Release();
            });
            // A background thread does not keep the test process alive if a script never returns.
            thread.IsBackground = true;
            thread.Start();
            game.Run();
            // Buttons left held would otherwise carry into the next game.
            Array.Clear(StandInGamePad.Held);
            // Rethrowing through ExceptionDispatchInfo keeps the script's original stack trace.
            if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
        }

        public override void Update(GameTime gameTime)
        {
            // After Frames(n), this counts down: with n = 3, the first two updates return and the
            // third hands back to the script.
            if (--wait > 0) return;
            toScript.Release();
            toGame.Wait();
            // The script's finished turn ends in an Exit on the game's next turn.
            if (done) Game.Exit();
        }

        public override void Draw(GameTime gameTime)
        {
            // The back buffer is read only when Shot has asked for it; the buffer is assumed to be
            // 640 x 480.
            if (!capture) return;
            Screen = new Color[640 * 480];
            GraphicsDevice.GetBackBufferData(Screen);
            capture = false;
        }

        public void Frames(int n)
        {
            wait = n;
            toGame.Release();
            toScript.Wait();
        }

        public void Until(Func<bool> condition, int maxFrames = 600)
        {
            // The condition is checked before each frame, so a condition already true costs no
            // frames. After maxFrames frames the wait gives up.
            for (int i = 0; !condition(); i++)
            {
                if (i == maxFrames) throw new TimeoutException("not within " + maxFrames + " frames");
                Frames(1);
            }
        }

        // what Game1 drew last, 640 x 480
        public Color[] Shot()
        {
            Screen = null;
            capture = true;
            Until(() => Screen != null);
            return Screen;
        }

        static readonly Buttons[] buttons = { Buttons.A, Buttons.B, Buttons.X, Buttons.Y, 0, 0, Buttons.Start, 0, 0, 0, 0, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };

        bool PadShows(int button, bool down) { return GamePad.GetState(PlayerIndex.One).IsButtonDown(buttons[button]) == down; }

        // holds a button until the game has read it down, then lets it go until it reads it up
        public void Press(int button)
        {
            StandInGamePad.Held[button] = true;
            // The release waits until the pad reads down, and the next press waits until it reads
            // up. This makes every Press a separate down then up, so two Presses of one button
            // never merge.
            Until(() => PadShows(button, true));
            StandInGamePad.Held[button] = false;
            Until(() => PadShows(button, false));
        }

        public void Hold(int button, int frames)
        {
            StandInGamePad.Held[button] = true;
            Frames(frames);
            StandInGamePad.Held[button] = false;
            Until(() => PadShows(button, false));
        }

        /// <summary>
        /// Fields are looked up by name, so renaming one in Game1 makes GetField return null, and
        /// the test fails when it runs.
        /// </summary>
        public T Field<T>(string name) { return (T)typeof(Game1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game); }
        public Gestion Jeu { get { return Field<Gestion>("jeu"); } }
        public Menu Menu { get { return Field<Menu>("menu"); } }
        public GameObject Player { get { return Field<GameObject>("player"); } }

        // logo, then A: the title menu, once it takes input
        public void Title()
        {
            Frames(20);
            Press(StandInGamePad.A);
            Until(() => Menu.menuType == 1 && !Jeu.GameLoadRequested);
            Frames(20);
        }

        // Start on the title, then A through the opening scene's dialogues
        public void StartLevel1()
        {
            Title();
            Press(StandInGamePad.A);
            Until(() => !Menu.onMenu);
            Skip();
        }

        // A through a scene's dialogues until the scene is over
        public void Skip()
        {
            Until(() => Jeu.onScript);
            for (int i = 0; Jeu.onScript; i++)
            {
                if (Jeu.onDialog) Press(StandInGamePad.A); else Frames(1);
                // This bounds the scene at 1000 steps, each a press or a frame.
                if (i == 1000) throw new TimeoutException("the scene does not end");
            }
        }

        // from level 1's right end, right into level 2, where its scene begins
        public void ToLevel2()
        {
            // x = 3104, at tile column 97.
            PlacePlayer(97 * 32, 366);
            StandInGamePad.Held[StandInGamePad.Right] = true;
            Until(() => Jeu.Level == 2);
            StandInGamePad.Held[StandInGamePad.Right] = false;
        }

        public void PlacePlayer(float x, float y)
        {
            Player.x = x;
            Player.y = y;
            // Clearing the velocity keeps the player from carrying its earlier motion. The two
            // frames let the game take in the new position.
            Player.dirX = Player.dirY = 0;
            Frames(2);
        }
    }
}
