using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using Android.App;
using Android.Content;
using Draronor;
using GameCore;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using SimpleWordSearch;
using WordSearch.GameModel;

namespace WordSearch.Tests.App
{
    // Starts the game once per test run as stubs/AndroidHost does (MainActivity through OnCreate,
    // OnStart and OnResume), without a display: SDL's offscreen video driver gives MonoGame a real
    // GL device (Mesa's software renderer through EGL). MonoGame expects every graphics call on the
    // thread that made the game, so the game lives on a thread of its own and tests hand it their
    // steps with Run.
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
    }

    // The game MainActivity made and its screens; frames are run one by one with a chosen frame
    // time, through the game's own Update and Draw.
    internal class HostGame
    {
        public readonly MainActivity Activity;
        public readonly SimpleWordSearchGame Game;
        public readonly MainMenu Menu;
        public readonly GameModelUI Model;
        private readonly PlatformHelper platform;
        private TimeSpan total;

        private static readonly MethodInfo update = typeof(Game).GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic);
        private static readonly MethodInfo draw = typeof(Game).GetMethod("Draw", BindingFlags.Instance | BindingFlags.NonPublic);

        // A launcher tap: the activity is created, started and resumed, and makes the game.
        public HostGame()
        {
            Activity = new MainActivity();
            Activity.Intent = new Intent(Activity, typeof(MainActivity)) { Action = Intent.ActionMain };
            Instrumentation.CallActivityOnCreate(Activity, null);
            Instrumentation.CallActivityOnStart(Activity);
            Instrumentation.CallActivityOnResume(Activity);
            Game = (SimpleWordSearchGame)JalviNo.Instance;
            platform = JalviNo.PlatformHelper;
            Menu = (MainMenu)Game["mainMenu"];
            Model = (GameModelUI)Game["gameModel"];

            // A phone held upright, in the shape of the 960x1600 main menu.
            GraphicsDeviceManager graphics = (GraphicsDeviceManager)Game.Services.GetService(typeof(IGraphicsDeviceManager));
            graphics.IsFullScreen = false;
            graphics.PreferredBackBufferWidth = 480;
            graphics.PreferredBackBufferHeight = 800;
        }

        // Other tests set the game's static helpers for themselves; this game's are put back
        // before each step.
        public void TakeBackStatics()
        {
            JalviNo.Instance = Game;
            JalviNo.PlatformHelper = platform;
            AppSettingsManager.RegisterAppSettings(Model);
        }

        // Makes the device and initializes the game and its screens, then runs frames until the
        // loading screen has loaded the assets and moved on to the main menu.
        public void Start()
        {
            Game.RunOneFrame();
            StepUntil(() => Menu.Visible && !Game.IsTransitioning, TimeSpan.FromSeconds(30));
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
            if (Game.TransitionSource != "mainMenu")
            {
                Game.StartTransition("mainMenu");
                FinishTransitions();
            }
            Model.boardGenerationState = AysncBoardGenerationState.Idle;
            Model.Board = null;
            Model.OrderedWord = null;
            Model.GameInProgress = false;
        }

        // From a first start, the menu's New game button and the board it builds.
        public void StartNewGame()
        {
            Reset();
            Tap(Menu, 0);
            WaitForBoard();
        }

        // One frame of the given length: update, then draw.
        public void Step(TimeSpan elapsed)
        {
            total += elapsed;
            object[] time = { new GameTime(total, elapsed) };
            update.Invoke(Game, time);
            draw.Invoke(Game, time);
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
        // a minute of real time (the board is built, and the servers answer, on threads of their
        // own).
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
            StepUntil(() => !Game.IsTransitioning, TimeSpan.FromSeconds(5));
        }

        // Runs frames until the board asked for is built and the game screen shows it.
        public void WaitForBoard()
        {
            StepUntil(() => Model.boardGenerationState == AysncBoardGenerationState.Idle && !Game.IsTransitioning && Model.Visible, TimeSpan.FromSeconds(30));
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
