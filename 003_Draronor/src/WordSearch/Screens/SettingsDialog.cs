/*
 * Settings dialog for sound, timer, colour or grayscale palette, reset, sign-in and an about
 * screen. Button presses write straight to AppSettingsManager and save. Reset and About open child
 * dialogs registered in Initialize. The palette choice is compared against a snapshot taken when
 * the dialog became visible, and colours are refreshed only on Close if it changed. Update
 * rewrites the sign-in button caption each frame, and Draw shows the player name or a sign-in
 * prompt and a dot next to the active palette option.
 */
using System;
using Draronor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MonoStrap.UI;
using Microsoft.Xna.Framework.Input.Touch;
using WordSearch.GameModel;
using Draronor.Advertising;
using MonoStrap.MonoStrap.Extension;
using WordSearch.Helpers.MonoStrap.Extension;

namespace WordSearch.Screens
{
	public class SettingsDialog : JalviNoComponent
	{
		/// <summary>
		/// These indices follow the order in which buttons are passed to InitializeDrawMode, so
		/// reordering that list changes which action each press triggers.
		/// </summary>
		const int CLOSE_BUTTON = 0;
		const int SOUND_TOGGLE = 1;
		const int TIME_TOGGLE = 2;
		const int COLOR_BUTTON = 3;
		const int GRAYSCALE_BUTTON = 4;
		const int RESET_BUTTON = 5;
		const int SIGN_IN_BUTTON = 6;
		const int ABOUT_BUTTON = 7;

		/// <summary>
		/// The same toggle instances are placed in both draw modes, so their state is shared
		/// whichever layout is active.
		/// </summary>
		ToggleButton soundToggle;
		ToggleButton timeToggle;

		ResetConfirmDialog resetConfirmDialog;
		SimpleWordSearch.InstructionsScreen instructionsScreen;

		/// <summary>
		/// Palette value captured when the dialog is shown, used on Close to detect a change.
		/// </summary>
		bool isColorSelection;

		DrawMode landscapeDraw = new DrawMode (1300, 1300);
		DrawMode portraitDraw = new DrawMode (960, 960);

		/// <summary>
		/// Added to every button and text position, moving the 960-sized dialog layout into the
		/// 1300x1300 canvas.
		/// </summary>
		Vector2 LandscapeOffset = new Vector2 (170, 210);

		public SettingsDialog (JalviNo game) : base(game)
		{
		}


		public override void Initialize ()
		{
			base.Initialize ();

			string stoggleoff = game.GetResourceString ("Off");
			string stoggleon = game.GetResourceString ("On");

			soundToggle = new ToggleButton (new Vector2 (258, 222) + LandscapeOffset, "settings/toggleon", game.GetResourceString("SettingsDialog/Sound"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", 1f, -1, new Rectangle(0, -65, 222, 60), "settings/togleoff", "settings/toggleon", stoggleon, stoggleoff);
			timeToggle = new ToggleButton (new Vector2 (701, 222) + LandscapeOffset, "settings/toggleon", game.GetResourceString("SettingsDialog/Timer"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", 1f, -1, new Rectangle(0, -65, 222, 60), "settings/togleoff", "settings/toggleon", stoggleon, stoggleoff);

			// Vertical position of the sign-in button before the offset is added.
			var offSet = 715; 

		
			InitializeDrawMode (landscapeDraw, new GameButton  (new Vector2(880, 20) + LandscapeOffset, "settings/closebutton", null, null, null, false, "sounds/button", 1f), 
				soundToggle,
				timeToggle,

				new GameButton  (new Vector2(471, 344)+ LandscapeOffset, "settings/dotbackground", game.GetResourceString("Settings/ColorSelection"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", 1f, -1, new Rectangle(50, 22, 500, 60)),
				new GameButton  (new Vector2(471, 456)+ LandscapeOffset, "settings/dotbackground", game.GetResourceString("Settings/GrayscaleSelection"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", 1f, -1, new Rectangle(100, 22, 500, 60)),
				new GameButton  (new Vector2(254, 910)+ LandscapeOffset, "settings/resetbutton_narrow", game.GetResourceString("Settings/Reset"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", 1f),
				new GameButton  (new Vector2(485, offSet)+ LandscapeOffset, "settings/signinbutton", game.GetResourceString("Settings/GooglePlay"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", 1f, -1, new Rectangle(100, 28, 500, 72)),
				new GameButton  (new Vector2(708, 910)+ LandscapeOffset, "settings/aboutbutton", game.GetResourceString("About"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", 1f)
			); 

			// Portrait receives the same buttons, offset included, as landscape, so both modes lay
			// out identically.
			InitializeDrawMode (portraitDraw, new GameButton  (new Vector2(880, 20) + LandscapeOffset, "settings/closebutton", null, null, null, false, "sounds/button", 1f), 
				soundToggle,
				timeToggle,

				new GameButton  (new Vector2(471, 344)+ LandscapeOffset, "settings/dotbackground", game.GetResourceString("Settings/ColorSelection"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", 1f, -1, new Rectangle(50, 22, 500, 60)),
				new GameButton  (new Vector2(471, 456)+ LandscapeOffset, "settings/dotbackground", game.GetResourceString("Settings/GrayscaleSelection"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", 1f, -1, new Rectangle(100, 22, 500, 60)),			
				new GameButton  (new Vector2(254, 910)+ LandscapeOffset, "settings/resetbutton_narrow", game.GetResourceString("Settings/Reset"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", 1f),
				new GameButton  (new Vector2(485, offSet)+ LandscapeOffset, "settings/signinbutton", game.GetResourceString("Settings/GooglePlay"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", 1f, -1, new Rectangle(100, 28, 500, 72)),
				new GameButton  (new Vector2(708, 910)+ LandscapeOffset, "settings/aboutbutton", game.GetResourceString("About"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", 1f)
			);


			// Both children are registered so they can later be opened over this dialog with
			// ChildFadeIn.
			resetConfirmDialog = new ResetConfirmDialog (game);

			RegisterChild (resetConfirmDialog);

			instructionsScreen = new SimpleWordSearch.InstructionsScreen (game);

			RegisterChild (instructionsScreen);

			RegisterDemandAssets ("settings/closebutton", "settings/dialog", "settings/dialog_nogplay", "settings/dot", "settings/dotbackground", 
				"settings/resetbutton", "settings/toggleon", "settings/togleoff", "settings/reviewbutton", "settings/signinbutton",
				"settings/resetbutton_narrow","settings/aboutbutton");
		}
		protected override void OnVisibleChanged (object sender, EventArgs args)
		{
			base.OnVisibleChanged (sender, args);			

			// The toggles and palette snapshot are refreshed only when the dialog becomes visible,
			// so changes made elsewhere appear the next time it opens.
			if (Visible) {
				soundToggle.SetState (AppSettingsManager.DraronorSettings.SFXEnabled);
				timeToggle.SetState (AppSettingsManager.AppSettings.ShowTimer);
				isColorSelection = AppSettingsManager.AppSettings.IsGrayscaleColors;
			}

			DraronorAnalytics.Instance.Dialog.OnDialogVisibilityChanged (this, GetType().Name);
		}

		/// <summary>
		/// Leaving the dialog also unpauses the game. This path does not compare the palette
		/// snapshot; only the Close button calls RefreshColors.
		/// </summary>
		internal override void OnBackButton ()
		{
			base.OnBackButton ();

			game.GetGameModel<GameModelUI> ().GamePaused = false;

			ChildPopOut ();
		}

		public override void ButtonSelected (int button)
		{				
			base.ButtonSelected (button);

			// Each toggle flips its own state first, then copies that state into settings and
			// saves at once.
			if (button == SOUND_TOGGLE) {
				soundToggle.Toggle ();
				AppSettingsManager.DraronorSettings.SFXEnabled = soundToggle.IsOn;
				AppSettingsManager.SaveSettings ();
			} else if (button == TIME_TOGGLE) {
				timeToggle.Toggle ();
				AppSettingsManager.AppSettings.ShowTimer = timeToggle.IsOn;
				AppSettingsManager.SaveSettings ();
			} else if (button == GRAYSCALE_BUTTON) {
				AppSettingsManager.AppSettings.IsGrayscaleColors = true;
				AppSettingsManager.SaveSettings ();
			} else if (button == COLOR_BUTTON) {
				AppSettingsManager.AppSettings.IsGrayscaleColors = false;
				AppSettingsManager.SaveSettings ();
			} else if (button == RESET_BUTTON) {				
				resetConfirmDialog.ChildFadeIn ();					
			}			
			else if (button == CLOSE_BUTTON) {

				// Refreshes colours only if the palette differs from the value captured on show.
				// Selecting grayscale and then colour again leaves the flag unchanged, so no
				// refresh happens.
				if (isColorSelection != AppSettingsManager.AppSettings.IsGrayscaleColors) {					
					game.GetGameModel<GameModelUI> ().RefreshColors ();
				}

				OnBackButton ();
			} else if (button == SIGN_IN_BUTTON) {

				// One button both signs in and signs out, depending on the current state.
				if (GameServicesHelper.Instance.SignedIn)
					GameServicesHelper.Instance.SignOut ();
				else
					GameServicesHelper.Instance.SignIn ();
			} else if (button == ABOUT_BUTTON) {
				instructionsScreen.ChildFadeIn ();
			}
		}

		public override void Update (GameTime gameTime)
		{						
			base.Update (gameTime);

			// The caption is reset every frame, so it follows sign-in state changes that finish
			// asynchronously or outside this dialog.
			if (GameServicesHelper.Instance.SignedIn) {
				DrawMode.Buttons [SIGN_IN_BUTTON].Caption = game.GetResourceString ("Settings/SignOut");
			} else {
				DrawMode.Buttons [SIGN_IN_BUTTON].Caption = game.GetResourceString ("Settings/GooglePlay");
			}
		}

		public override void Draw (GameTime gameTime)
		{			
			base.Draw (gameTime);	

			// The dialog panel is centred at (480, 480) of the unshifted layout, moved by
			// LandscapeOffset like everything else.
			batch.DrawAssetCentered (AssetHelper.GetTexture ("settings/dialog"), new Vector2 (480, 480) + LandscapeOffset, Color.White);

			batch.DrawWrappedString (game.GetResourceString ("Settings/Settings"), new Rectangle (230 + (int)LandscapeOffset.X, -20 + (int)LandscapeOffset.Y, 500, 100), FontMode.Center, 
				VerticalAlign.Center, Color.White, true, AssetHelper.GetBMFont ("fonts/effra100title"));

			DrawAllButtons ();

			// The toggles are also in the draw mode's button list; here they are additionally
			// drawn through their own Draw method.
			soundToggle.Draw (batch);
			timeToggle.Draw (batch);

			// When signed in, the player's name fills the text area; otherwise a sign-in prompt is
			// drawn three pixels lower.
			if (GameServicesHelper.Instance.SignedIn) {			
				batch.DrawWrappedString (GameServicesHelper.Instance.PlayerName, new Rectangle (180 + (int)LandscapeOffset.X, 550 + (int)LandscapeOffset.Y, 600, 90), FontMode.Center, 
					VerticalAlign.Center, Color.White, true, AssetHelper.GetBMFont ("fonts/effra100title"));
			} else {
				batch.DrawWrappedString (game.GetResourceString("Settings/SignIn"), new Rectangle (180 + (int)LandscapeOffset.X, 553 + (int)LandscapeOffset.Y, 600, 90), FontMode.Center, 
					VerticalAlign.Center, Color.White, true, AssetHelper.GetBMFont ("fonts/effra100title"));
			}

			// The dot's y matches the active option's button row (455 near grayscale at 456, 340
			// near colour at 344). It reads the live setting, so it moves as soon as a palette
			// button is pressed.
			var dotCenter = AppSettingsManager.AppSettings.IsGrayscaleColors ? new Vector2(202, 455) : new Vector2(202, 340);

			batch.DrawAssetCentered (AssetHelper.GetTexture ("settings/dot"), dotCenter + LandscapeOffset, Color.White);
	}
		}
	}
