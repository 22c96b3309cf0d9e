using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System.IO;
using System.Collections.Concurrent;

namespace Draronor
{
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public class JalviNo : Game
    {
        public static readonly string LOADING_SCREEN = "loadingScreen";

        public static Color MAIN_COLOR = Color.Black;
        public static Color ACCENT_COLOR = Color.White;
        public string GameName;

        public TimeSpan BaseTransitionTime = TimeSpan.FromMilliseconds(800);

        /// <summary>
        /// A Static Instance used to refer back to the game object in asynchronous situations
        /// </summary>
        public static JalviNo Instance = null;

        private Dictionary<string, HighScoreManager> ScoreManagers;

        /// <summary>
        /// Map string to component
        /// </summary>
        private Dictionary<string, JalviNoComponent> ComponentMap;

        private GraphicsDeviceManager graphics;

        /// <summary>
        /// The only SpriteBatch for the game. Please don't make any others
        /// </summary>
        internal DraronorSpriteBatch gameBatch;

        public GraphicsUtil Util;

        /// <summary>
        /// The game's sounds engine
        /// </summary>
        public DraronorSounds SoundsEngine;

        /// <summary>
        /// Whether or not the board is currently transitioning
        /// </summary>
        public bool IsTransitioning;
        /// <summary>
        /// Used internally to keep track of the current transition
        /// </summary>
        public TimeSpan TransitionTime;
        /// <summary>
        /// Used internally to keep track of non-transition related state
        /// </summary>
        public string TransitionSource;
        public string TransitionDest;

        /// <summary>
        /// Used internally to keep track of touch state
        /// </summary>
        private TouchCollection touchCollection;
        private MouseState lastMouseState;
        private MouseState mouseState;
        private KeyboardState lastKeyboardState;
        private KeyboardState keyboardState;
        private string backgroundImage;
        private string lastBackgroundImage;
        private TimeSpan backgroundTransitionTime;

        /// <summary>
        /// A dummy platform helper that will use by default if there is no defined implementation
        /// </summary>
        public static PlatformHelper PlatformHelper;

        private ConcurrentQueue<Action> tasksToExecuteInGameThread = new ConcurrentQueue<Action>();
        private bool didLoadPlatformSpecificAssets = false;

        private int frameCount = 0;

        public JalviNo(string gameName, DisplayOrientation supportedOrientations, Color mainColor, Color accentColor, bool fixedTimeStep = false, TimeSpan? targetTimeStep = null)
        {
            JalviNo.Instance = this;

            this.GameName = gameName;

            LocalizationFixHelper.FixLocalizations();
            
            PlatformHelper.Initialize(this);

            this.graphics = new GraphicsDeviceManager(this);
#if __ANDROID__
            if ((int)Android.OS.Build.VERSION.SdkInt <= 15) { // Android 4.0.4 is buggy as hell when complex orientations are provided
                if ((supportedOrientations & DisplayOrientation.LandscapeLeft) == DisplayOrientation.LandscapeLeft ||
                    (supportedOrientations & DisplayOrientation.LandscapeRight) == DisplayOrientation.LandscapeRight)
                {
                    supportedOrientations = DisplayOrientation.LandscapeLeft | DisplayOrientation.LandscapeRight;
                }
            }
#endif
            this.graphics.IsFullScreen = true;
            this.graphics.SupportedOrientations = supportedOrientations;
            this.graphics.PreferredBackBufferWidth = Window.ClientBounds.Width;
            this.graphics.PreferredBackBufferHeight = Window.ClientBounds.Height;

            try
            {
                IsMouseVisible = true;
            }
            catch (System.Exception)
            {
            }
            Content.RootDirectory = "Content";
            IsFixedTimeStep = fixedTimeStep;
            if (targetTimeStep != null)
                TargetElapsedTime = targetTimeStep.Value;
            else
                TargetElapsedTime = TimeSpan.FromMilliseconds(35);

            JalviNo.MAIN_COLOR = mainColor;
            JalviNo.ACCENT_COLOR = accentColor;

            this.ScoreManagers = new Dictionary<string, HighScoreManager>();
            this.ComponentMap = new Dictionary<string, JalviNoComponent>();
            this.SoundsEngine = new DraronorSounds(this);
            this.Components.Add(this.SoundsEngine);
            this.Window.ClientSizeChanged += new EventHandler<EventArgs>(this.OnResize);
        }


        protected override void OnDeactivated(object sender, EventArgs args)
        {
            base.OnDeactivated(sender, args);

            foreach (var kv in ComponentMap)
            {
                kv.Value.OnDeactivated(sender, args);
            }
        }

        public void EnqueueTaskOnGameThread(Action task)
        {
            tasksToExecuteInGameThread.Enqueue(task);
        }

        public Stream OpenResolvedResourceStream(string originalPath)
        {
            return JalviNo.PlatformHelper.OpenResolvedResourceStream(originalPath);
        }

        public string GetResourceString(string id)
        {
            return JalviNo.PlatformHelper.GetResourceString(id);
        }
        public Texture2D LoadTexture(string key)
        {
            return JalviNo.PlatformHelper.LoadTexture(key);
        }


        /// <summary>
        /// Access an underlying component randomly
        /// </summary>
        /// <param name="name">The name of the component</param>
        public JalviNoComponent this[string name]
        {
            get
            {
                JalviNoComponent result = null;
                if (ComponentMap.TryGetValue(name, out result))
                    return result;
                return null;
            }
        }

        public HighScoreManager GetScoreManager(string name, bool rankMode = false)
        {
            if (!ScoreManagers.TryGetValue(name, out HighScoreManager manager))
            {
                manager = new HighScoreManager(name, rankMode);
                ScoreManagers[name] = manager;
                AppSettingsManager.RegisterScoreManager(manager);
            }
            return manager;
        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            this.Util = new GraphicsUtil(GraphicsDevice);
            this.gameBatch = new DraronorSpriteBatch(GraphicsDevice);
            base.Initialize();
            while (!AssetHelper.DoneFirstLoad)
                AssetHelper.LoadOne();
            this.SetupDrawMode(this.ComponentMap[LOADING_SCREEN]);
            this.gameBatch.Begin();
            this.DrawBackground(null);
            this.gameBatch.End();
            this.gameBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, transformMatrix: this.ComponentMap[LOADING_SCREEN].DrawMode.Transform);
            this.ComponentMap[LOADING_SCREEN].Draw(null);
            this.gameBatch.End();
            GraphicsDevice.Present();
        }

        public virtual string GetVersionString()
        {
            return JalviNo.PlatformHelper.GetVersionString();
        }
        /// <summary>
        /// Add a component that will be wholely running and displaying during loading
        /// which will until all assets have finished
        /// </summary>
        /// <param name="component">The component that will run and display during loading</param>
        protected void AddLoadingScreenComponent(JalviNoComponent component)
        {
            // We start off in the loading screen
            TransitionSource = JalviNo.LOADING_SCREEN;
            AddDraronorComponent(JalviNo.LOADING_SCREEN, component);
            component.Visible = component.Enabled = true;
        }



        /// <summary>
        /// Add a component to the game
        /// </summary>
        /// <param name="name">The name by which the component can be accessed through the map</param>
        /// <param name="component">The component to be added</param>
        protected void AddDraronorComponent(string name, JalviNoComponent component)
        {
            ComponentMap[name] = component;
            Components.Add(component);
        }

        public void SetBackgroundImage(string background)
        {
            if (backgroundImage != null && background != backgroundImage)
            {
                backgroundTransitionTime = BaseTransitionTime;
            }
            lastBackgroundImage = backgroundImage;
            backgroundImage = background;
        }
        /// <summary>
        /// Resize the game to the current window size
        /// </summary>
        protected void OnResize(object sender, EventArgs e)
        {
            foreach (IGameComponent c in Components)
            {
                var component = c as JalviNoComponent;
                if (component != null && component.Visible)
                {
                    SetupDrawMode(component);

                    while (component.ActiveChild != null)
                    {
                        component = component.ActiveChild;
                        SetupDrawMode(component);
                    }
                }
            }
        }

        public double GetEasedTransitionFrame()
        {
            return 1 - Math.Pow(1 - (TransitionTime.TotalSeconds / BaseTransitionTime.TotalSeconds), 3);
        }

        public virtual void StartTransition(string dest)
        {
            if (!ComponentMap.ContainsKey(dest))
                throw new System.Exception($"Unknown Transition Targets");
            if (IsTransitioning)
                return;
            this.TransitionTime = TimeSpan.Zero;
            this.IsTransitioning = true;
            this.TransitionDest = dest;
            ComponentMap[TransitionDest].DemandAllAssets();
            this.SetupDrawMode(this.ComponentMap[TransitionDest]);
            this.ComponentMap[TransitionDest].Visible = true;
            this.ComponentMap[TransitionSource].Enabled = false;
            this.ComponentMap[TransitionDest].OnEnter();
        }

        /// <summary>
        /// Setups the draw mode.
        /// </summary>
        /// <param name="component">Component.</param>
        public void SetupDrawMode(JalviNoComponent component)
        {
            int width = Window.ClientBounds.Width;
            int height = Window.ClientBounds.Height;
            DrawMode mode = null;
            float minDifference = 0;
            for (int i = 0; i < component.AllDrawModes.Count; i++)
            {
                var candidateMode = component.AllDrawModes[i];
                var modeAspectRatio = candidateMode.BaseWidth / (float)candidateMode.BaseHeight;
                var windowAspectRatio = width / (float)height;
                if ((width / (float)candidateMode.BaseWidth) * candidateMode.BaseHeight > height)
                {
                    candidateMode.Scale.X = candidateMode.Scale.Y = height / (float)candidateMode.BaseHeight;
                    var paddingWidth = width - candidateMode.Scale.X * candidateMode.BaseWidth;
                    candidateMode.Translate.X = paddingWidth / 2;
                    candidateMode.Translate.Y = 0;
                }
                else
                {
                    candidateMode.Scale.X = candidateMode.Scale.Y = width / (float)candidateMode.BaseWidth;
                    var paddingHeight = height - candidateMode.Scale.Y * candidateMode.BaseHeight;
                    candidateMode.Translate.Y = paddingHeight / 2;
                    candidateMode.Translate.X = 0;
                }
                var difference = Math.Abs(windowAspectRatio - modeAspectRatio);
                if (mode == null || difference < minDifference)
                {
                    mode = candidateMode;
                    minDifference = difference;
                }
            }
            component.DrawMode = mode;
            component.OnResize();
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            if (!AssetHelper.Loaded && frameCount > 1)
            {
                // Load whatever assets we can this core cycle.
                // Everything else will come in later.
                var startTime = DateTime.Now;
                // Use up to half of the frame's remaining time load assets,
                // so that the UI stay responsive.
                while (!AssetHelper.LoadOne())
                {
                    if ((DateTime.Now - startTime) > TimeSpan.FromTicks(TargetElapsedTime.Ticks / 2)) {
                        break;
                    }
                }
                if (!didLoadPlatformSpecificAssets)
                {
                    didLoadPlatformSpecificAssets = true;
                    PlatformHelper.LoadPlatformSpecificAssets();
                }
            }
            processEnqueuedTasks();
            if (this.IsTransitioning)
            {
                this.TransitionTime += gameTime.ElapsedGameTime;
                if (this.TransitionTime >= this.BaseTransitionTime)
                {
                    this.ComponentMap[TransitionSource].OnExit();
                    this.ComponentMap[TransitionSource].Visible = false;
                    this.ComponentMap[TransitionDest].Enabled = true;
                    this.IsTransitioning = false;
                    this.TransitionSource = this.TransitionDest;
                }
            }
            if (this.backgroundTransitionTime != TimeSpan.Zero)
            {
                this.backgroundTransitionTime -= gameTime.ElapsedGameTime;
                if (this.backgroundTransitionTime < TimeSpan.Zero)
                    this.backgroundTransitionTime = TimeSpan.Zero;
            }
            this.touchCollection = TouchPanel.GetState();
            this.lastMouseState = this.mouseState;
            this.mouseState = Mouse.GetState();
            this.lastKeyboardState = this.keyboardState;
            this.keyboardState = Keyboard.GetState();
            bool goBack = GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed || IsKeyPressed(Keys.Escape);
            for (int i = 0; i < Components.Count; i++)
            {
                var component = Components[i] as GameComponent;
                var draronorComponent = component as JalviNoComponent;
                if (draronorComponent == null)
                {
                    if (component.Enabled)
                        component.Update(gameTime);
                }
                else
                {
                    bool hadChild = false;
                    while (draronorComponent.ActiveChild != null)
                    {
                        draronorComponent = draronorComponent.ActiveChild;
                        hadChild = true;
                    }
                    if (draronorComponent.Enabled)
                    {
                        if (hadChild)
                        {
                            draronorComponent.UpdateChildTransitions(gameTime);
                        }
                        if (goBack)
                        {
                            draronorComponent.OnBackButton();
                        }
                        draronorComponent.Update(gameTime);
                    }
                }
            }
            this.frameCount++;
        }

        public bool IsKeyPressed(Keys key)
        {
            return keyboardState.IsKeyDown(key) && !lastKeyboardState.IsKeyDown(key);
        }
        public bool IsKeyJustReleased(Keys key)
        {
            return !keyboardState.IsKeyDown(key) && lastKeyboardState.IsKeyDown(key);
        }
        public bool IsKeyDown(Keys key)
        {
            return keyboardState.IsKeyDown(key);
        }
        public int GetScrollWheelDelta()
        {
            return (mouseState.ScrollWheelValue - lastMouseState.ScrollWheelValue);
        }

        /// <summary>
        /// Get the raw touch state in terms of game space coordinates
        /// </summary>
        /// <param name="drawMode">The draw mode used to translate real coordinates into game space coordinates</param>
        /// <returns>The touch collection</returns>
        public TouchCollection GetRawTouchState(DrawMode drawMode)
        {
            var touchLocations = new List<TouchLocation>();
            // Touch conversion from global to local space 
            for (int i = 0; i < this.touchCollection.Count; i++)
            {
                var touchLocation = this.touchCollection[i];
                TouchLocation prevLocation;
                bool hasPrevLocation = touchLocation.TryGetPreviousLocation(out prevLocation);
                var pos = new Vector2((touchLocation.Position.X - drawMode.Translate.X) / drawMode.Scale.X,
                                (touchLocation.Position.Y - drawMode.Translate.Y) / drawMode.Scale.Y);
                var prevPos = prevLocation.Position;
                if (hasPrevLocation)
                {
                    prevPos = new Vector2((prevPos.X - drawMode.Translate.X) / drawMode.Scale.X,
                                          (prevPos.Y - drawMode.Translate.Y) / drawMode.Scale.Y);
                }
                touchLocations.Add(new TouchLocation(touchLocation.Id, touchLocation.State, pos, hasPrevLocation ? prevLocation.State : TouchLocationState.Invalid, hasPrevLocation ? prevPos : Vector2.Zero));
            }
            var mouseState = TouchLocationState.Invalid;
            if (this.lastMouseState.LeftButton == ButtonState.Released && this.mouseState.LeftButton == ButtonState.Pressed)
            {
                mouseState = TouchLocationState.Pressed;
            }
            else if (this.lastMouseState.LeftButton == ButtonState.Pressed && this.mouseState.LeftButton == ButtonState.Pressed)
            {
                mouseState = TouchLocationState.Moved;
            }
            else if (this.lastMouseState.LeftButton == ButtonState.Pressed && this.mouseState.LeftButton == ButtonState.Released)
            {
                mouseState = TouchLocationState.Released;
            }
            if (mouseState != TouchLocationState.Invalid)
                touchLocations.Add(new TouchLocation(int.MaxValue, mouseState, new Vector2((this.mouseState.X - drawMode.Translate.X) / drawMode.Scale.X,
                                    (this.mouseState.Y - drawMode.Translate.Y) / drawMode.Scale.Y), TouchLocationState.Moved,
                                        new Vector2((this.lastMouseState.X - drawMode.Translate.X) / drawMode.Scale.X,
                                    (this.lastMouseState.Y - drawMode.Translate.Y) / drawMode.Scale.Y)));
            return new TouchCollection(touchLocations.ToArray());
        }

        /// <summary>
        /// Get the proper background scaling
        /// </summary>
        /// <param name="tex">The background texture</param>
        /// <param name="screenWidth">The width of the game area</param>
        /// <param name="screenHeight">The height of the game area</param>
        /// <returns>The scaling value to be passed to Draw(texture, position, color, scale, ...)</returns>
        public float GetBackgroundScale(Texture2D tex, float screenWidth, float screenHeight)
        {
            float scale = 1;
            if ((screenWidth / tex.Width) * tex.Height > screenHeight)
            {
                scale = screenWidth / tex.Width;
            }
            else
            {
                scale = screenHeight / tex.Height;
            }
            return scale;
        }
        public virtual void DrawBackground(GameTime gameTime)
        {
            float screenWidth = Window.ClientBounds.Width;
            float screenHeight = Window.ClientBounds.Height;
            // Go ahead and resize the background image on the go
            Vector2 backgroundPosition = new Vector2(screenWidth, screenHeight) / 2;
            if (lastBackgroundImage != null && backgroundTransitionTime != TimeSpan.Zero)
            {
                float t = 1 - (float)(backgroundTransitionTime.TotalSeconds / BaseTransitionTime.TotalSeconds);
                Texture2D last = AssetHelper.GetTexture(lastBackgroundImage);
                gameBatch.Draw(last, backgroundPosition, null, Color.White, 0, new Vector2(last.Width, last.Height) / 2, GetBackgroundScale(last, screenWidth, screenHeight), 0, 0);
                Texture2D cur = AssetHelper.GetTexture(backgroundImage);
                gameBatch.Draw(cur, backgroundPosition, null, Color.White * t, 0, new Vector2(cur.Width, cur.Height) / 2, GetBackgroundScale(cur, screenWidth, screenHeight), 0, 0);
            }
            else if (backgroundImage != null)
            {
                Texture2D texture = AssetHelper.GetTexture(backgroundImage);
                gameBatch.Draw(texture, backgroundPosition, null, Color.White, 0, new Vector2(texture.Width, texture.Height) / 2, GetBackgroundScale(texture, screenWidth, screenHeight), 0, 0);
            }
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);
            this.gameBatch.Begin();
            this.DrawBackground(gameTime);

            // Draw each component
            for (int i = 0; i < Components.Count; i++)
            {
                var component = Components[i];
                var drawable = component as DrawableGameComponent;
                var drawMode = drawable is JalviNoComponent ? ((JalviNoComponent)drawable).DrawMode : null;
                if (drawable != null && drawable.Visible)
                {
                    // we have to do transition transforms here rather than allow components to do them themselves,
                    // since we're talking about component-level scaling
                    var transform = Matrix.Identity;
                    if (drawMode != null)
                    {
                        drawMode.TransitionTransform = Matrix.Identity;
                        transform = drawMode.Transform;
                    }

                    var child = Vector2.Zero;
                    if (this.IsTransitioning)
                    {
                        int dest = Components.IndexOf(ComponentMap[this.TransitionDest]);
                        int source = Components.IndexOf(ComponentMap[this.TransitionSource]);
                        if (component == ComponentMap[this.TransitionDest])
                        {
                            if (dest > source)
                            {
                                child.X = this.Window.ClientBounds.Width + this.Window.ClientBounds.Width * -(float)(1 - Math.Pow(1 - TransitionTime.TotalSeconds / BaseTransitionTime.TotalSeconds, 3));
                            }
                            else
                            {
                                child.X = -this.Window.ClientBounds.Width + this.Window.ClientBounds.Width * (float)(1 - Math.Pow(1 - TransitionTime.TotalSeconds / BaseTransitionTime.TotalSeconds, 3));
                            }
                        }
                        else if (component == ComponentMap[this.TransitionSource])
                        {
                            if (dest > source)
                            {
                                child.X = this.Window.ClientBounds.Width * -(float)(1 - Math.Pow(1 - TransitionTime.TotalSeconds / BaseTransitionTime.TotalSeconds, 3));
                            }
                            else
                            {
                                child.X = this.Window.ClientBounds.Width * (float)(1 - Math.Pow(1 - TransitionTime.TotalSeconds / BaseTransitionTime.TotalSeconds, 3));
                            }
                        }
                        var matrix = Matrix.CreateTranslation(child.X, child.Y, 0);
                        // propagate transition transform
                        if (drawMode != null)
                        {
                            drawMode.TransitionTransform = matrix;
                        }
                        transform = transform * matrix;
                    }
                    gameBatch.SaveContext();
                    gameBatch.MatrixContext(transform);
                    drawable.Draw(gameTime);
                    gameBatch.RestoreContext();

                    // Child draw
                    if (drawable is JalviNoComponent)
                    {
                        var draronorComponent = drawable as JalviNoComponent;
                        while (draronorComponent.ActiveChild != null)
                        {
                            draronorComponent = draronorComponent.ActiveChild;

                            if (draronorComponent.transitionMode == TransitionMode.FadingOut ||
                               draronorComponent.transitionMode == TransitionMode.FadingIn ||
                               draronorComponent.transitionMode == TransitionMode.FadedIn)
                            {
                                Util.DrawRectangle(gameBatch, Window.ClientBounds, Color.Black * 0.85f * draronorComponent.GetChildTransitionValue());
                            }
                            gameBatch.SaveContext();
                            gameBatch.MatrixContext(draronorComponent.DrawMode.Transform);
                            draronorComponent.Draw(gameTime);
                            gameBatch.RestoreContext();
                        }
                    }
                }
            }
            this.gameBatch.End();
        }

        private void processEnqueuedTasks() {
            Action task;
            while (tasksToExecuteInGameThread.TryDequeue(out task)) {
                task();
            }

        }
    }
}
