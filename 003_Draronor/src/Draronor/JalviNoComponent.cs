/*
 * Base class for the game's screens and the child overlays shown on top of them. Each holds draw
 * modes of buttons, plus parallel per-button lists of selected, hover and touch-id state that
 * Update fills from touch, mouse and keyboard input. Update then reports presses through the
 * ButtonSelected and ButtonHolding overrides. A parent and child link through Parent and
 * ActiveChild: while a parent has an active child, it ignores its own touch input and hover
 * highlight. The Child* methods start a transition, and UpdateChildTransitions moves it from
 * Start* to a running state and on to a final state. A draw mode must be set before Update or
 * drawing runs, and a child must be registered before any Child* call.
 */
using System;

using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Draronor
{
	public class JalviNoComponent : DrawableGameComponent
	{
		/// <summary>
		/// The child currently shown over this component, or null; at most one child per parent,
		/// enforced by the Child*In methods.
		/// </summary>
		internal JalviNoComponent ActiveChild;
		internal JalviNoComponent Parent;


		/// <summary>
		/// Both transitions finish once accumulated time exceeds 700 ms; GetChildTransitionValue
		/// divides by the fade time to get its 0..1 progress.
		/// </summary>
		protected readonly System.TimeSpan TRANSITION_FADE_TIME = TimeSpan.FromMilliseconds(700.0);
		protected readonly System.TimeSpan TRANSITION_SLIDE_TIME = TimeSpan.FromMilliseconds(700.0);

		/// <summary>
		/// Fraction of the button texture used as the default caption box, e.g. a 200x80 texture
		/// gives a 150x60 box.
		/// </summary>
		public static readonly float BUTTON_TEXT_SCALE_CONST = 0.75f;


		protected JalviNo game;
		protected DraronorSpriteBatch batch;
		/// <summary>
		/// Handles GameButtonWithCallback buttons on its own, separately from the DrawMode buttons
		/// tracked by the lists below.
		/// </summary>
		protected CallbackButtonManager callbackButtonManager = new CallbackButtonManager();


		/// <summary>
		/// Parallel lists indexed by button index. InitializeDrawMode grows them to the longest
		/// Buttons array seen and never shrinks them, so every index of any registered draw mode is
		/// valid.
		/// </summary>
		protected List<bool> buttonSelected;
		protected List<bool> buttonHover;
		protected List<int> buttonTouchId;

		protected bool keyboardButtonsEnabled;
		/// <summary>
		/// -1 means no button has keyboard focus.
		/// </summary>
		protected int curKeyboardButton = -1;

		internal TransitionMode transitionMode = TransitionMode.None;
		internal TimeSpan transitionTime = TimeSpan.Zero;
		/// <summary>
		/// Consumed by DemandAllAssets, which then nulls it so each registered asset is demanded
		/// once.
		/// </summary>
		internal List<string> demandAssets; // can be set null

		public JalviNoComponent (JalviNo game)
			: base(game)
		{
			this.game = game;

			this.AllDrawModes = new List<DrawMode>();

			this.buttonSelected = new List<bool>();
			this.buttonHover = new List<bool>();
			this.buttonTouchId = new List<int>();

			// Starts hidden and disabled; the Child* methods or the game switch it on.
			Visible = Enabled = false;
		}

		public override void Initialize ()
		{
			base.Initialize ();

			// The batch is only available after Initialize; drawing earlier has no batch to use.
			this.batch = game.gameBatch;
		}

		internal List<DrawMode> AllDrawModes;
		/// <summary>
		/// The mode that Update, the drawing methods and GetTrueMouseVector read; they dereference
		/// it, so it must be assigned first.
		/// </summary>
		internal DrawMode DrawMode;



		public void InitializeDrawMode(DrawMode drawMode, params GameButton[] buttons)
		{
			// Only an explicit null reaches here (params with no arguments gives an empty array),
			// and it also leaves ButtonGroupMapping null, which DrawAllButtons checks.
			if (buttons == null)
				drawMode.Buttons = new GameButton[0];
			else
			{
				drawMode.Buttons = buttons;

				// Pads the state lists with "untouched" entries up to this mode's button count.
				while (this.buttonTouchId.Count < buttons.Length)
				{
					this.buttonTouchId.Add(-1);

					this.buttonSelected.Add(false);
					this.buttonHover.Add(false);
				}


				// Rebuilt on each call: buttons are bucketed by GroupID in array order, and group
				// -1 means ungrouped.
				drawMode.ButtonGroupMapping = new Dictionary<int, List<GameButton>>();
				foreach (GameButton button in drawMode.Buttons)
				{
					if (!drawMode.ButtonGroupMapping.ContainsKey(button.GroupID))
						drawMode.ButtonGroupMapping.Add(button.GroupID, new List<GameButton>());
					drawMode.ButtonGroupMapping[button.GroupID].Add(button);
				}
			}
			// register drawmode

			if (!AllDrawModes.Contains(drawMode))
				AllDrawModes.Add(drawMode);
		}



		public virtual void OnEnter()
		{
		}


		public virtual void OnExit()
		{
		}

		public virtual void OnDeactivated(object sender, EventArgs args)
		{
		}

		public virtual void OnResize()
		{
		}

		public bool IsTransitioning
		{
			get
			{
				// True during a game-wide transition or any Start* or running state of this
				// component; None, FadedIn, SlidIn and PoppedInNoFade count as settled.
				return game.IsTransitioning || transitionMode == TransitionMode.FadingIn || transitionMode == TransitionMode.FadingOut || transitionMode == TransitionMode.SlidingOut || transitionMode == TransitionMode.SlidingIn
					|| transitionMode == TransitionMode.StartFadingIn || transitionMode == TransitionMode.StartFadingOut || transitionMode == TransitionMode.StartSlidingIn || transitionMode == TransitionMode.StartSlidingOut;
			}
		}

		protected void RegisterDemandAssets(params string[] assets)
		{
			if (this.demandAssets == null)
				this.demandAssets = new List<string>();
			// Appends without removing duplicates; a later DemandAllAssets demands each entry in
			// turn.
			this.demandAssets.AddRange(assets);
		}

		public void DemandAllAssets()
		{
			if (this.demandAssets != null)
			{
				foreach (string asset in this.demandAssets)
					AssetHelper.Demand(asset);
				this.demandAssets = null;
			}
		}

		protected void DrawButtonsWithCallbackArray(params GameButtonWithCallback[] buttons)
		{
			// The mouse is passed in drawboard coordinates, along with ActiveChild so the manager
			// can take an open child into account.
			this.callbackButtonManager.DrawSpecifiedButtons(game, batch, GetTrueMouseVector(), ActiveChild, buttons);
		}

		protected void DrawButtonsWithCallbackGroup(int groupId)
		{
			this.callbackButtonManager.DrawButtonsWithGroupID(game, batch, GetTrueMouseVector(), ActiveChild, groupId);
		}

		protected void DrawButtonsWithCallback()
		{
			this.callbackButtonManager.DrawAllButtons(game, batch, GetTrueMouseVector(), ActiveChild);
		}

		/// <summary>
		/// Draws in three passes: every visible button's texture, then captions of each grouped set
		/// in one batched call, then captions of ungrouped buttons one by one.
		/// </summary>
		protected void DrawAllButtons()
		{
			for (int i = 0; i < DrawMode.Buttons.Length; i++)
			{
				GameButtonState state = GetButtonState(i);
				// Invisible states skip drawing only; touch input still treats ClickableInvisible
				// as pressable.
				if (state == GameButtonState.NonClickableInvisible || state == GameButtonState.ClickableInvisible)
					continue;

				// draw button
				game.Util.DrawButton(batch, DrawMode.Buttons[i],
									 buttonSelected[i] || state == GameButtonState.ClickableHighlighted || state == GameButtonState.NonClickableHighlighted || curKeyboardButton == i,
									 state == GameButtonState.ClickableNormal || state == GameButtonState.ClickableHighlighted || state == GameButtonState.NonClickableNormal || state == GameButtonState.NonClickableHighlighted,
									 Color.White,
									 buttonHover[i] && ActiveChild == null);
			}

			// Null only when InitializeDrawMode was given null buttons, in which case there are no
			// captions to draw.
			if (this.DrawMode.ButtonGroupMapping == null)
				return;

			foreach (KeyValuePair<int, List<GameButton>> groupIdMapping in this.DrawMode.ButtonGroupMapping)
			{
				if (groupIdMapping.Key == -1)
					continue;

				List<GameButton> buttons = groupIdMapping.Value;

				List<WrappedTextCall> wrappedTextCalls = new List<WrappedTextCall>();
				bool drawWrappedString = false;

				// Walks DrawMode.Buttons rather than the group list so that i stays the index into
				// the per-button state lists.
				for (int i = 0; i < DrawMode.Buttons.Length; i++)
				{
					GameButton button = DrawMode.Buttons[i];
					if (!buttons.Contains(button))
						continue;

					Texture2D tex = AssetHelper.GetTexture(button.ButtonTex);
					


					GameButtonState state = GetButtonState(i);
					if (state == GameButtonState.NonClickableInvisible || state == GameButtonState.ClickableInvisible)
						continue; // won't be drawn

					var color = button.CaptionColor;

					switch (state)
					{
					case GameButtonState.ClickableNormal:
					case GameButtonState.ClickableHighlighted:
					case GameButtonState.NonClickableNormal:
					case GameButtonState.NonClickableHighlighted:
						// In this grouped pass a highlighted caption becomes white at alpha 135
						// regardless of CaptionColor; non-normal, non-highlighted states (such as
						// grey) become opaque dark grey.
						if (buttonSelected[i] || state == GameButtonState.ClickableHighlighted || state == GameButtonState.NonClickableHighlighted || curKeyboardButton == i)
							color = new Color(255, 255, 255, 135);
						break;
					default:
						color = new Color(100, 100, 100, 255);
						break;
					}




					if (button.ButtonFont != null && button.ButtonFont.Length > 0)
					{
						BMFont font = AssetHelper.GetBMFont(button.ButtonFont);
						// Default caption box is 75% of the texture, centred on button.Center; +.5
						// then truncation rounds. Center (400,300) with a 200x80 texture gives
						// (325,270,150,60).
						float scaleX = tex.Width * BUTTON_TEXT_SCALE_CONST;
						float scaleY = tex.Height * BUTTON_TEXT_SCALE_CONST;
						Rectangle rect = new Rectangle((int)(button.Center.X - scaleX / 2f + .5f), (int)(button.Center.Y - scaleY / 2f + .5f),
							(int)(scaleX + .5f), (int)(scaleY + .5f));
						// TextRectangle is an offset from the texture's top-left corner; tex.Width
						// / 2 is integer division, so a 201-wide texture offsets by 100.
						if (button.TextRectangle != null)
							rect = new Rectangle((int)(button.Center.X - tex.Width / 2 + button.TextRectangle.Value.Left + .5f),
												 (int)(button.Center.Y - tex.Height / 2 + button.TextRectangle.Value.Top + .5f),
												 button.TextRectangle.Value.Width, button.TextRectangle.Value.Height);

						wrappedTextCalls.Add(new WrappedTextCall(button.Caption, rect, FontMode.Center, VerticalAlign.Center, color, button.CaptionMultiline, null));
						drawWrappedString = true;
					}
				}
				if (drawWrappedString)
				{
					// The whole group is drawn with the font of the group's first button.
					this.batch.DrawWrappedString(AssetHelper.GetBMFont(buttons[0].ButtonFont), wrappedTextCalls.ToArray());
				}

			}



			// non grouped
			for (int i = 0; i < DrawMode.Buttons.Length; i++)
			{
				GameButton button = DrawMode.Buttons[i];
				// Grouped buttons were captioned above; this pass handles only GroupID -1.
				if (button.GroupID != -1)
					continue;

				Texture2D tex = AssetHelper.GetTexture(button.ButtonTex);
				

				GameButtonState state = GetButtonState(i);
				if (state == GameButtonState.NonClickableInvisible || state == GameButtonState.ClickableInvisible)
					continue; // won't be drawn
				

				var color = button.CaptionColor;

				switch (state)
				{
				case GameButtonState.ClickableNormal:
				case GameButtonState.ClickableHighlighted:
				case GameButtonState.NonClickableNormal:
				case GameButtonState.NonClickableHighlighted:
					// Here the highlight keeps the button's own caption colour and only lowers
					// alpha to 135.
					if (buttonSelected[i] || state == GameButtonState.ClickableHighlighted || state == GameButtonState.NonClickableHighlighted || curKeyboardButton == i)
						color = new Color(button.CaptionColor, 135);
					break;
				default:
					color = new Color(100, 100, 100, 255);
					break;
				}


				if (button.ButtonFont != null && button.ButtonFont.Length > 0)
				{
					BMFont font = AssetHelper.GetBMFont(button.ButtonFont);
					float scaleX = tex.Width * BUTTON_TEXT_SCALE_CONST;
					float scaleY = tex.Height * BUTTON_TEXT_SCALE_CONST;
					Rectangle rect = new Rectangle((int)(button.Center.X - scaleX / 2f + .5f), (int)(button.Center.Y - scaleY / 2f + .5f),
							(int)(scaleX + .5f), (int)(scaleY + .5f));
					if (button.TextRectangle != null)
						rect = new Rectangle((int)(button.Center.X - tex.Width / 2 + button.TextRectangle.Value.Left + .5f),
											 (int)(button.Center.Y - tex.Height / 2 + button.TextRectangle.Value.Top + .5f),
											 button.TextRectangle.Value.Width, button.TextRectangle.Value.Height);

					batch.DrawWrappedString(button.Caption, rect, FontMode.Center, VerticalAlign.Center,
											color, button.CaptionMultiline, font);
				}
			}
		}

		protected void DrawButton(int button, Color baseColor)
		{
			// Indices past the end are ignored. Unlike DrawAllButtons, keyboard focus does not
			// highlight the button here.
			if (button >= DrawMode.Buttons.Length)
				return;

			GameButtonState state = GetButtonState(button);
			if (state == GameButtonState.NonClickableInvisible || state == GameButtonState.ClickableInvisible)
				return;

			game.Util.DrawButton(batch, DrawMode.Buttons[button],
			                     buttonSelected[button] || state == GameButtonState.ClickableHighlighted || state == GameButtonState.NonClickableHighlighted,
			                     state == GameButtonState.ClickableNormal || state == GameButtonState.ClickableHighlighted || state == GameButtonState.NonClickableNormal || state == GameButtonState.NonClickableHighlighted,
			                     baseColor,
								 buttonHover[button] && ActiveChild == null);
		}


		protected void RegisterChild(JalviNoComponent child)
		{
			// Parent must be set before any Child* method runs, since they all dereference it.
			child.Initialize();
			child.Parent = this;
		}

		public void RegisterButtonWithCallback(GameButtonWithCallback button)
		{
			callbackButtonManager.RegisterButton(button);
		}

		public void UnregisterButtonWithCallback(GameButtonWithCallback button)
		{
			callbackButtonManager.UnregisterButton(button);
		}

		// call after Initialize
		public virtual void ChildFadeIn()
		{
			// Only one child may be active: if any child, including this one, is already active,
			// the call does nothing.
			if (Parent.ActiveChild != null)
				return;

			Parent.ActiveChild = this;
			transitionMode = TransitionMode.StartFadingIn;

			// Draw mode setup and asset demands happen before the child becomes visible, so its
			// first Draw has both.
			game.SetupDrawMode(this);

			DemandAllAssets();

			Enabled = Visible = true;
		}

		public virtual void ChildSlideIn()
		{
			if (Parent.ActiveChild != null)
				return;

			Parent.ActiveChild = this;
			transitionMode = TransitionMode.StartSlidingIn;

			game.SetupDrawMode(this);

			DemandAllAssets();

			// Input stays off while sliding; UpdateChildTransitions enables it once the slide
			// completes.
			Enabled = false;
			Visible = true;
		}

		public virtual void ChildPopIn()
		{
			if (Parent.ActiveChild != null)
				return;

			Parent.ActiveChild = this;

			game.SetupDrawMode(this);

			DemandAllAssets();

			Enabled = Visible = true;
			// Skips any running state: FadedIn makes GetChildTransitionValue return 1 at once.
			transitionMode = TransitionMode.FadedIn;
		}

		public virtual void ChildPopInNoFade()
		{
			if (Parent.ActiveChild != null)
				return;

			// The mode is set after ChildPopIn because that method sets FadedIn itself.
			ChildPopIn();
			transitionMode = TransitionMode.PoppedInNoFade;
		}

		public virtual void ChildSlideOut()
		{
			// No ActiveChild check here; the child stays visible until UpdateChildTransitions
			// finishes the slide, hides it and clears the parent's link.
			transitionMode = TransitionMode.StartSlidingOut;
			Enabled = false;
		}

		public virtual void ChildPopOut()
		{
			// Only the active child can pop itself out; it hides immediately and leaves
			// transitionMode unchanged.
			if (Parent.ActiveChild != this)
				return;
			Parent.ActiveChild = null;
			Enabled = Visible = false;
		}

		protected override void OnVisibleChanged (object sender, EventArgs args)
		{
			base.OnVisibleChanged (sender, args);

			// Runs on both show and hide, so a press or hover from before cannot carry over.
			for (int i = 0; i < buttonSelected.Count; i++)
			{
				buttonSelected[i] = false;
				buttonTouchId[i] = -1;
				buttonHover[i] = false;
			}
			// When keyboard buttons are off, Update clears the focus every frame anyway.
			if (keyboardButtonsEnabled)
				curKeyboardButton = -1; // no keyboard button chosen
		}


		public virtual void ButtonSelected(int button)
		{

		}

		public virtual void ButtonHolding(int button)
		{

		}

		protected virtual GameButtonState GetButtonState(int button)
		{
			// Every button is clickable and normal unless a subclass overrides this.
			return GameButtonState.ClickableNormal;
		}


		internal virtual void OnBackButton()
		{
			// ChildPopOut still checks that this component is the parent's active child.
			if (Parent != null && Parent.ActiveChild != null)
				ChildPopOut();
		}

		public void UpdateChildTransitions(GameTime gameTime)
		{

			// A Start* state resets the timer and moves to its running state; the running branch
			// below then adds this frame's time in the same call.
			if (transitionMode == TransitionMode.StartFadingIn)
			{
				transitionTime = TimeSpan.Zero;
				transitionMode = TransitionMode.FadingIn;
			}
			else if (transitionMode == TransitionMode.StartFadingOut)
			{
				transitionTime = TimeSpan.Zero;
				transitionMode = TransitionMode.FadingOut;
			}
			else if (transitionMode == TransitionMode.StartSlidingIn)
			{
				transitionTime = TimeSpan.Zero;
				transitionMode = TransitionMode.SlidingIn;
			}
			else if (transitionMode == TransitionMode.StartSlidingOut)
			{
				transitionTime = TimeSpan.Zero;
				transitionMode = TransitionMode.SlidingOut;
			}

			if (transitionMode == TransitionMode.FadingIn)
			{
				transitionTime += gameTime.ElapsedGameTime;

				// Strict comparison: with 16 ms frames, 43 frames reach 688 ms and the 44th (704
				// ms) ends the fade.
				if (transitionTime > TRANSITION_FADE_TIME)
				{
					transitionMode = TransitionMode.FadedIn;
				}
			}
			else if (transitionMode == TransitionMode.FadingOut)
			{
				transitionTime += gameTime.ElapsedGameTime;

				if (transitionTime > TRANSITION_FADE_TIME)
				{
					// Unlike slide-out, this branch leaves Visible and Parent.ActiveChild as they
					// are.
					transitionMode = TransitionMode.None;
				}
			}
			else if (transitionMode == TransitionMode.SlidingIn)
			{
				transitionTime += gameTime.ElapsedGameTime;
				if (transitionTime > TRANSITION_SLIDE_TIME)
				{
					transitionMode = TransitionMode.SlidIn;

					// Input is enabled only now, matching ChildSlideIn, which leaves it off.
					Enabled = true;
				}
			}
			else if (transitionMode == TransitionMode.SlidingOut)
			{
				transitionTime += gameTime.ElapsedGameTime;
				if (transitionTime > TRANSITION_SLIDE_TIME)
				{
					transitionMode = TransitionMode.None;

					Visible = false;
					// Frees the parent for another child and resumes its own touch handling.
					Parent.ActiveChild = null;
				}
			}
		}

		/// <summary>
		/// How far the child's fade has got, from 0 (hidden) to 1 (fully shown). It scales the dark
		/// backdrop JalviNo draws under the child.
		/// </summary>
		public float GetChildTransitionValue()
		{
			// E.g. 350 ms into a 700 ms fade gives t = 0.5; fading in returns 0.5 and fading out
			// returns 1 - 0.5.
			float t = (float)(transitionTime.TotalMilliseconds / TRANSITION_FADE_TIME.TotalMilliseconds);
			if (transitionMode == TransitionMode.FadingIn)
				return MathHelper.Clamp(t, 0f, 1f);
			if (transitionMode == TransitionMode.FadingOut)
				return MathHelper.Clamp(1f - t, 0f, 1f);
			if (transitionMode == TransitionMode.FadedIn || transitionMode == TransitionMode.PoppedInNoFade)
				return 1f;
			return 0f;
		}

		/// <summary>
		/// Returns the touch state for the current draw mode.
		/// </summary>
		/// <returns>The touch state.</returns>
		public TouchCollection GetTrueTouchState()
		{
			return game.GetRawTouchState(DrawMode);
		}
		
		/// <summary>
		/// Used for GraphicsUtil. This is used to translate drawboard coordinates: due to automatic aspect ratio keeping, the drawing
		/// area is usually not the same as the area where input is accepted. 
		/// </summary>
		/// <returns>The raw mouse position.</returns>
		public Microsoft.Xna.Framework.Vector2 GetTrueMouseVector()
		{
			var ms = Microsoft.Xna.Framework.Input.Mouse.GetState();
			Microsoft.Xna.Framework.Vector2 playerMouse = new Microsoft.Xna.Framework.Vector2(ms.X, ms.Y);

			DrawMode drawMode = this.DrawMode;
			// Inverts the draw mode's scale and translation, so Scale components must be nonzero.
			// With Translate (80,0), Scale 1.5 and mouse (380,150), the result is (200,100).
			return new Microsoft.Xna.Framework.Vector2((playerMouse.X - drawMode.Translate.X) / drawMode.Scale.X, (playerMouse.Y - drawMode.Translate.Y) / drawMode.Scale.Y);
		}

		public override void Update(GameTime gameTime)
		{
			// update button states
			base.Update(gameTime);

			Microsoft.Xna.Framework.Vector2 playerMouse = GetTrueMouseVector();
			TouchCollection touchState = GetTrueTouchState();

			// Callback buttons are updated first and on every frame, before the ActiveChild check
			// below.
			callbackButtonManager.Update(game, keyboardButtonsEnabled, touchState, ActiveChild, playerMouse);

			// With an active child, or with no touches, every selection and touch id is cleared,
			// so a held touch drops when a child opens.
			if (touchState.Count > 0 && ActiveChild == null)
			{
				bool usedTouch = false;

				for (int i = 0; i < touchState.Count; i++)
				{
					TouchLocation location = touchState[i];

					if (location.State == TouchLocationState.Pressed)
					{
						for (int j = 0; j < DrawMode.Buttons.Length; j++)
						{
							if (DrawMode.Buttons[j].Contains(location.Position))
							{
								GameButtonState s = GetButtonState(j);
								// Any Clickable* state, even grey or invisible, accepts a press;
								// NonClickable* states ignore it. Overlapping buttons under the
								// finger are all selected and each plays its sound.
								if (s == GameButtonState.ClickableNormal || s == GameButtonState.ClickableGrey || s == GameButtonState.ClickableHighlighted || s == GameButtonState.ClickableInvisible)
								{
									if (DrawMode.Buttons[j].Sound != null)
										game.SoundsEngine.PlaySoundEffect(DrawMode.Buttons[j].Sound);

									buttonSelected[j] = true;
									buttonTouchId[j] = location.Id;
								}
							}
						}
					}
					else if (location.State == TouchLocationState.Moved)
					{
						for (int j = 0; j < this.DrawMode.Buttons.Length; j++)
						{
							if (buttonTouchId[j] == location.Id)
							{
								// Sliding off deselects the button but keeps its touch id, so
								// sliding back reselects it; ButtonHolding fires on every move
								// while inside.
								buttonSelected[j] = this.DrawMode.Buttons[j].Contains(location.Position);
								if (!buttonSelected[j])
									break;
								ButtonHolding(j);
								break;
							}
						}
					}
					else if (location.State == TouchLocationState.Released)
					{
						for (int j = 0; j < this.DrawMode.Buttons.Length; j++)
						{
							if (buttonTouchId[j] == location.Id)
							{
								GameButtonState s = GetButtonState(j);
								// usedTouch limits touch activation to one ButtonSelected call per
								// Update, even if several fingers lift in the same frame.
								if (buttonSelected[j] && (s == GameButtonState.ClickableNormal || s == GameButtonState.ClickableGrey || s == GameButtonState.ClickableHighlighted || s == GameButtonState.ClickableInvisible)) // if we didn't leave our finger and nothing else was pressed
								{
									if (!usedTouch)
									{
										ButtonSelected(j);
										usedTouch = true;
									}
								}

								buttonSelected[j] = false;
								buttonTouchId[j] = -1;

								// Only the first button bound to this touch id is handled.
								break;
							}
						}
					}
				}


			}
			else
			{
				for (int i = 0; i < DrawMode.Buttons.Length; i++)
				{
					buttonSelected[i] = false;
					buttonTouchId[i] = -1;
				}
			}

			// Hover is computed from the mouse even while a child is active; drawing masks it by
			// checking ActiveChild.
			for (int i = 0; i < DrawMode.Buttons.Length; i++)
				buttonHover[i] = DrawMode.Buttons[i].Contains(playerMouse);


			if (keyboardButtonsEnabled)
			{
				int buttons = DrawMode.Buttons.Length;
				// The first navigation or activation key only places focus, on the first clickable
				// button. If none is clickable, the loop ends on the last button; with zero
				// buttons, focus stays -1.
				if (curKeyboardButton == -1)
				{
					if (game.IsKeyPressed(Keys.Left) || game.IsKeyPressed(Keys.Right) || game.IsKeyPressed(Keys.Up) || game.IsKeyPressed(Keys.Down) || game.IsKeyPressed(Keys.Space) || game.IsKeyPressed(Keys.Enter) || game.IsKeyPressed(Keys.Tab))
						for (int i = 0; i < buttons; i++)
						{
							curKeyboardButton = i;
							GameButtonState s = GetButtonState(curKeyboardButton);
							if (s == GameButtonState.ClickableNormal || s == GameButtonState.ClickableGrey || s == GameButtonState.ClickableHighlighted)
								break;
						}
				}
				else
				{
					// Shift+Tab is tested before plain Tab below, so it moves backward instead of
					// forward.
					if (game.IsKeyPressed(Keys.Left) || game.IsKeyPressed(Keys.Up) || (game.IsKeyPressed(Keys.Tab) && (game.IsKeyDown(Keys.LeftShift) || game.IsKeyDown(Keys.RightShift))))
						for (int i = 0; i < buttons; i++)
						{
							// Adding buttons keeps the index non-negative: with 4 buttons, 0 wraps
							// to 3. At most one full cycle is tried.
							curKeyboardButton = (curKeyboardButton + buttons - 1) % buttons;
							GameButtonState s = GetButtonState(curKeyboardButton);
							if (s == GameButtonState.ClickableNormal || s == GameButtonState.ClickableGrey || s == GameButtonState.ClickableHighlighted)
								break;
						}
					else if (game.IsKeyPressed(Keys.Right) || game.IsKeyPressed(Keys.Down) || game.IsKeyPressed(Keys.Tab))
						for (int i = 0; i < buttons; i++)
						{
							curKeyboardButton = (curKeyboardButton + 1) % buttons;
							GameButtonState s = GetButtonState(curKeyboardButton);
							if (s == GameButtonState.ClickableNormal || s == GameButtonState.ClickableGrey || s == GameButtonState.ClickableHighlighted)
								break;
						}
					else if (game.IsKeyPressed(Keys.Space) || game.IsKeyPressed(Keys.Enter))
					{
						// The focused index goes straight to ButtonSelected; keyboard activation
						// plays no sound, unlike touch.
						ButtonSelected(curKeyboardButton);
					}
				}
			}
			else
			{
				// Turning keyboard buttons off drops focus every frame, so nothing stays
				// highlighted.
				curKeyboardButton = -1;
			}
		}



	}
}
