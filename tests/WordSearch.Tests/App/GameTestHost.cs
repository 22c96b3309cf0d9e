using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using Android.App;
using Dalmelor;
using Draronor;
using Draronor.Advertising;
using GameCore;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using SimpleWordSearch;
using WordSearch.GameModel;

namespace WordSearch.Tests.App
{
    // Runs the game's screens (loading screen, main menu, game model and their dialogs) in one
    // game made once per test run, without a display: SDL's offscreen video driver gives MonoGame a
    // real GL device (Mesa's software renderer through EGL). MonoGame expects every graphics call
    // on the thread that made the game, so the game lives on a thread of its own and tests hand it
    // their steps with Run.
    internal static class GameTestHost
    {
        private static readonly TimeSpan RunTimeout = TimeSpan.FromMinutes(2);
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private static readonly object startLock = new object();
        private static HostGame game;
        private static bool stuck;

        [DllImport("libc", EntryPoint = "setenv")]
        private static extern int SetNativeEnvironmentVariable(string name, string value, int overwrite);

        // Runs the step on the game's thread and waits for it; an exception in the step fails the
        // test, and a step that does not finish in time fails it and the later ones instead of
        // hanging the run.
        public static void Run(Action<HostGame> step)
        {
            if (stuck)
            {
                throw new InvalidOperationException("an earlier step still holds the game's thread");
            }
            Start();
            ExceptionDispatchInfo failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        game.TakeBackStatics();
                        step(game);
                    }
                    catch (Exception e)
                    {
                        failure = ExceptionDispatchInfo.Capture(e);
                    }
                    done.Set();
                });
                if (!done.Wait(RunTimeout))
                {
                    stuck = true;
                    throw new TimeoutException("the game's thread did not finish the step");
                }
            }
            failure?.Throw();
        }

        private static void Start()
        {
            lock (startLock)
            {
                if (game != null)
                {
                    return;
                }

                // SDL reads the driver from the process environment, which Environment does not
                // change on Unix. There is no sound device, so OpenAL gets its null output.
                SetNativeEnvironmentVariable("SDL_VIDEODRIVER", "offscreen", 1);
                SetNativeEnvironmentVariable("ALSOFT_DRIVERS", "null", 1);
                UseLocalServers();

                ExceptionDispatchInfo failure = null;
                using (ManualResetEventSlim started = new ManualResetEventSlim())
                {
                    Thread thread = new Thread(() =>
                    {
                        try
                        {
                            game = new HostGame();
                            game.Start();
                        }
                        catch (Exception e)
                        {
                            failure = ExceptionDispatchInfo.Capture(e);
                            game = null;
                        }
                        started.Set();
                        if (game == null)
                        {
                            return;
                        }
                        foreach (Action action in work.GetConsumingEnumerable())
                        {
                            action();
                        }
                    });
                    thread.IsBackground = true;
                    thread.Name = "game";
                    thread.Start();
                    if (!started.Wait(RunTimeout))
                    {
                        throw new TimeoutException("the game did not start");
                    }
                }
                failure?.Throw();
            }
        }

        // Scores and logs the screens send go to a port on this machine that was opened and closed
        // here, so they fail at once instead of leaving the machine.
        private static void UseLocalServers()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            foreach (string name in new[] { "LEADERBOARD_URL", "METRICS_URL", "ADSERVICE_URL" })
            {
                if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(name)))
                {
                    Environment.SetEnvironmentVariable(name, "http://127.0.0.1:" + port);
                }
            }
        }
    }

    // The game put together as SimpleWordSearchGame does it (loading screen, "mainMenu",
    // "gameModel" as the settings' game data, the ad server library the screens ask), less the
    // daily reminder, which needs the launcher activity; the ad server library gets a plain
    // activity. Frames are run one by one with a chosen frame time.
    internal class HostGame : JalviNo
    {
        public readonly MainMenu Menu;
        public readonly GameModelUI Model;
        private TimeSpan total;

        private static readonly PlatformHelper platform = new AndroidPlatformHelper(null, null);

        static HostGame()
        {
            JalviNo.PlatformHelper = platform;
        }

        public HostGame()
            : base("SimpleWordSearch", DisplayOrientation.Portrait | DisplayOrientation.LandscapeLeft | DisplayOrientation.LandscapeRight, Color.White, Color.Black)
        {
            AssetHelper.DefineAssets(this, ContentAssets());
            AddLoadingScreenComponent(new LoadingScreen(this));
            AddDraronorComponent("mainMenu", Menu = new MainMenu(this));
            AddDraronorComponent("gameModel", Model = new GameModelUI(this));
            AppSettingsManager.RegisterAppSettings(Model);
            AppSettingsManager.LoadSettings();

            // The ad server library is started once per process; one another test started is
            // left as it is.
            if (!Dalmelor.FenleRex.WasInitialized)
            {
                DalmelorInitializer.PrepareForInitialization()
                    .SetApplicationKeyGooglePlayServerProduction("test")
                    .SetSupportedOrientations(DisplayOrientation.Portrait | DisplayOrientation.LandscapeLeft)
                    .SetLoadAdsPromoGrid()
                    .SetLoadAdsPopup()
                    .SetAndroidActivity(new Activity())
                    .SetHandlerNewSessionStarted(() => { })
                    .SetHandlerMediationLoaded(config => { })
                    .FinishInitialization();
            }
            Dalmelor.FenleRex.SetupDalmelorParamsForGame(h => Activated += h, h => Deactivated += h);

            // A phone held upright, in the shape of the 960x1600 main menu.
            GraphicsDeviceManager graphics = (GraphicsDeviceManager)Services.GetService(typeof(IGraphicsDeviceManager));
            graphics.IsFullScreen = false;
            graphics.PreferredBackBufferWidth = 480;
            graphics.PreferredBackBufferHeight = 800;
        }

        // Every texture and bitmap font in the output's Content folder; sounds are left out (a
        // missing sound only stays silent).
        private static List<Asset> ContentAssets()
        {
            string root = Path.Combine(AppContext.BaseDirectory, "Content");
            List<Asset> assets = new List<Asset>();
            foreach (string file in Directory.GetFiles(root, "*.xnb", SearchOption.AllDirectories))
            {
                string key = Path.ChangeExtension(Path.GetRelativePath(root, file), null).Replace('\\', '/');
                if (File.Exists(Path.ChangeExtension(file, ".fnt")))
                {
                    assets.Add(new Asset(key, typeof(BMFont)));
                }
                else if (!key.StartsWith("sounds/"))
                {
                    assets.Add(new Asset(key, typeof(Texture2D)));
                }
            }
            return assets;
        }

        // Other tests set the game's static helpers for themselves; this game's are put back
        // before each step.
        public void TakeBackStatics()
        {
            JalviNo.Instance = this;
            JalviNo.PlatformHelper = platform;
            AppSettingsManager.RegisterAppSettings(Model);
        }

        // Makes the device and initializes the game and its screens, with every asset loaded
        // first (the loading screen's progress is not under test), then runs frames until the
        // loading screen has moved on to the main menu.
        public void Start()
        {
            RunOneFrame();
            StepUntil(() => Menu.Visible && !IsTransitioning, TimeSpan.FromSeconds(5));
        }

        protected override void Initialize()
        {
            while (!AssetHelper.LoadOne())
            {
            }
            base.Initialize();
        }

        // A first start: default settings, the main menu on screen with every dialog closed, and
        // a model that holds no game (a board still being built is dropped).
        public void Reset()
        {
            AppSettingsManager.AppSettings = new AppSettings();
            AppSettingsManager.DraronorSettings = new DraronorSettings();
            StepUntil(() => Model.boardGenerationState != AysncBoardGenerationState.Generating, TimeSpan.FromSeconds(30));
            foreach (JalviNoComponent screen in new JalviNoComponent[] { Menu, Model })
            {
                while (screen.ActiveChild != null)
                {
                    TopChild(screen).ChildPopOut();
                }
            }
            FinishTransitions();
            if (TransitionSource != "mainMenu")
            {
                StartTransition("mainMenu");
                FinishTransitions();
            }
            Model.boardGenerationState = AysncBoardGenerationState.Idle;
            Model.Board = null;
            Model.OrderedWord = null;
            Model.GameInProgress = false;
        }

        // The ad zones run each frame as in the game, so an advert shown at game over ends.
        protected override void Update(GameTime gameTime)
        {
            AdManager.Instance.Update(gameTime);
            base.Update(gameTime);
        }

        // One frame of the given length: update, then draw.
        public void Step(TimeSpan elapsed)
        {
            total += elapsed;
            GameTime time = new GameTime(total, elapsed);
            Update(time);
            Draw(time);
        }

        public void Step()
        {
            Step(TimeSpan.FromMilliseconds(35));
        }

        public void StepFor(TimeSpan span)
        {
            TimeSpan until = total + span;
            while (total < until)
            {
                Step();
            }
        }

        // Runs 35 ms frames until the condition holds; fails after the given game time or after
        // a minute of real time (the board is built on a task of its own).
        public void StepUntil(Func<bool> condition, TimeSpan within)
        {
            TimeSpan until = total + within;
            DateTime deadline = DateTime.UtcNow.AddMinutes(1);
            while (!condition())
            {
                if (total > until || DateTime.UtcNow > deadline)
                {
                    throw new TimeoutException("the game did not reach the expected state");
                }
                Step();
                if (Model.boardGenerationState == AysncBoardGenerationState.Generating)
                {
                    Thread.Sleep(5);
                }
            }
        }

        // Runs frames until a started transition has ended.
        public void FinishTransitions()
        {
            StepUntil(() => !IsTransitioning, TimeSpan.FromSeconds(5));
        }

        // Runs frames until the board asked for is built and the game screen shows it.
        public void WaitForBoard()
        {
            StepUntil(() => Model.boardGenerationState == AysncBoardGenerationState.Idle && !IsTransitioning && Model.Visible, TimeSpan.FromSeconds(30));
        }

        // The active child at the end of a component's chain of open dialogs.
        public static JalviNoComponent TopChild(JalviNoComponent component)
        {
            while (component.ActiveChild != null)
            {
                component = component.ActiveChild;
            }
            return component;
        }

        // A finger taps a button of a screen: down in one frame, up in the next.
        public void Tap(JalviNoComponent screen, int button)
        {
            Vector2 position = screen.DrawMode.Buttons[button].Center * screen.DrawMode.Scale + screen.DrawMode.Translate;
            Touch(TouchLocationState.Pressed, position);
            Touch(TouchLocationState.Released, position);
        }

        // A finger drags over the board from one cell to another.
        public void Drag(GridPoint from, GridPoint to)
        {
            Touch(TouchLocationState.Pressed, CellOnScreen(from));
            Touch(TouchLocationState.Moved, CellOnScreen(to));
            Touch(TouchLocationState.Released, CellOnScreen(to));
        }

        // A drag over a word, from its first letter to its last or the other way.
        public void Find(Word word, bool reverse = false)
        {
            if (reverse)
            {
                Drag(word.EndPoint, word.StartPoint);
            }
            else
            {
                Drag(word.StartPoint, word.EndPoint);
            }
        }

        // Where a board cell shows in the upright window: GameModelUI centres the board in
        // PORTRAIT_RECT with a 76-unit pitch, transposed, and the draw mode maps game units to the
        // window.
        public Vector2 CellOnScreen(GridPoint point)
        {
            Vector2 first = GameModelUI.PORTRAIT_RECT.Center.ToVector2() - new Vector2(Model.Board.Cols, Model.Board.Rows) * 38 + new Vector2(38);
            Vector2 cell = first + new Vector2(point.Y, point.X) * 76;
            return cell * Model.DrawMode.Scale + Model.DrawMode.Translate;
        }

        private static readonly MethodInfo addTouchEvent = typeof(TouchPanel).GetMethod("AddEvent", BindingFlags.Static | BindingFlags.NonPublic, new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2) });

        // Hands a touch to MonoGame's touch panel as the platform does, then runs a frame.
        private void Touch(TouchLocationState state, Vector2 position)
        {
            addTouchEvent.Invoke(null, new object[] { 1, state, position });
            Step();
        }
    }
}
