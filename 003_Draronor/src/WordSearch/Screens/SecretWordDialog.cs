/*
 * Shows the secret word and the game board over a stretched background, with a title bar and a
 * single close button. The layout comes from one of two draw modes, 1600x960 landscape or 960x1600
 * portrait, chosen each frame by the current orientation. The secret word line and board are drawn
 * by the game's GameModelUI inside a saved and translated (and in landscape, scaled) batch
 * context. That context is restored before the buttons are drawn on top.
 */
using System;
using Draronor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MonoStrap.UI;
using WordSearch.GameModel;
using MonoStrap.MonoStrap.Extension;
using WordSearch.Helpers.MonoStrap.Extension;

namespace WordSearch.Screens
{
	public class SecretWordDialog : JalviNoComponent
	{
		const int CLOSE_BUTTON = 0;

		/// <summary>
		/// Landscape logical size. The close button sits near its top-right corner at x 1530, which
		/// is 70 inside the 1600 width.
		/// </summary>
		DrawMode landscapeDraw = new DrawMode (1600, 960);

		/// <summary>
		/// Portrait logical size. The close button sits at x 890, likewise 70 inside the 960 width.
		/// </summary>
		DrawMode potraitDraw = new DrawMode (960, 1600);

		public SecretWordDialog (JalviNo game) : base(game)
		{
			InitializeDrawMode (landscapeDraw, new GameButton  (new Vector2(1530, 65), "settings/closebutton"));
			InitializeDrawMode (potraitDraw, new GameButton  (new Vector2(890, 65), "settings/closebutton")); 

			RegisterDemandAssets ("settings/closebutton", "letters/topbar");
		}

		protected override void OnVisibleChanged (object sender, EventArgs args)
		{
			base.OnVisibleChanged (sender, args);	
			DraronorAnalytics.Instance.Dialog.OnDialogVisibilityChanged (this, GetType().Name);
		}

		public override void OnResize ()
		{
			base.OnResize ();

			// The constructor sets the close buttons' first positions. Each resize re-snaps them
			// to the top edge of their draw mode, so they stay pinned to the visible top when the
			// window's aspect changes.
			landscapeDraw.Buttons [CLOSE_BUTTON].Center = new Vector2 (1530, 65).SnapToTightTopDrawMode (landscapeDraw);

			potraitDraw.Buttons [CLOSE_BUTTON].Center = new Vector2 (890, 65).SnapToTightTopDrawMode (potraitDraw);
		}

		public override void Initialize ()
		{
			base.Initialize ();
		}

		internal override void OnBackButton ()
		{
			ChildPopOut ();
		}

		public override void ButtonSelected (int button)
		{				
			base.ButtonSelected (button);

			if (button == CLOSE_BUTTON) {
				OnBackButton ();
			} 
		}

		public override void Draw (GameTime gameTime)
		{
			base.Draw (gameTime);

			// The landscape check picks which layout to draw. The buttons are then drawn from
			// whichever draw mode is active.
			if (this.IsLandscapeMode (landscapeDraw)) {
				DrawLandscape ();
			} else {
				DrawPortrait ();
			}

			DrawAllButtons ();
		}

		void DrawPortrait ()
		{			
			Texture2D background = AssetHelper.GetTexture ("gamemodel/background0");

			// Scales the background so it covers the window plus one extra texture size in each
			// direction. For example, a 1080-pixel-wide window with a 540-pixel texture gives
			// (1080 + 540) / 540 = 3.
			float scaleWidth = (float)(Math.Abs (game.Window.ClientBounds.Width) + background.Width) / (float)background.Width;
			float scaleHeight = (float)(Math.Abs (game.Window.ClientBounds.Height) + background.Height) / (float)background.Height;


			batch.DrawAssetCentered (AssetHelper.GetTexture ("gamemodel/background0"), new Vector2 (480, 800), Color.White, new Vector2(scaleWidth, scaleHeight));

			background = AssetHelper.GetTexture ("letters/topbar");
			// The top bar is stretched horizontally by its texture width plus twice the draw
			// mode's padding, relative to the texture width, so it reaches into the padding on
			// both sides.
			scaleWidth = (Math.Abs (potraitDraw.PaddingWidth * 2) + background.Width) / background.Width;

			batch.Draw (background, new Vector2 (0, 0).SnapToLeftTopDrawMode (potraitDraw), null, Color.White, 0f, Vector2.Zero, new Vector2 (scaleWidth, 1f), SpriteEffects.None, 0);

			batch.DrawWrappedString (game.GetResourceString ("GameOverDialog/SecretWord"), new Rectangle (80, 30, 740, 100).SnapToTopDrawMode (potraitDraw), FontMode.Center, VerticalAlign.Center, Color.White, false, AssetHelper.GetBMFont ("fonts/effra100title"));

			// The save/restore pair keeps the translation applied to the secret word and board
			// from shifting the buttons drawn afterwards in Draw.
			batch.SaveContext ();

			batch.TranslateContext (new Vector2 (0, 100));
			// The same offset given to TranslateContext is passed to DrawSecretWordLine.
			game.GetGameModel<GameModelUI> ().DrawSecretWordLine (new Vector2 (0, 100), Vector2.One);

			game.GetGameModel<GameModelUI> ().DrawBoard ();

			batch.RestoreContext ();
		}

		void DrawLandscape ()
		{			
			Texture2D background = AssetHelper.GetTexture ("gamemodel/background0");

			float scaleWidth = (float)(Math.Abs (game.Window.ClientBounds.Width) + background.Width) / (float)background.Width;
			float scaleHeight = (float)(Math.Abs (game.Window.ClientBounds.Height) + background.Height) / (float)background.Height;


			batch.DrawAssetCentered (AssetHelper.GetTexture ("gamemodel/background0"), new Vector2 (800, 480), Color.White, new Vector2(scaleWidth, scaleHeight));

			background = AssetHelper.GetTexture ("letters/topbar");
			scaleWidth = (Math.Abs (landscapeDraw.PaddingWidth * 2) + background.Width) / background.Width;		

			batch.Draw (background, new Vector2 (0, 0).SnapToLeftTopDrawMode (landscapeDraw), null, Color.White, 0f, Vector2.Zero, new Vector2 (scaleWidth, 1f), SpriteEffects.None, 0);

			batch.DrawWrappedString (game.GetResourceString ("GameOverDialog/SecretWord"), new Rectangle (400, 30, 800, 100).SnapToTopDrawMode (landscapeDraw), FontMode.Center, VerticalAlign.Center, Color.White, true, AssetHelper.GetBMFont ("fonts/effra100title"));

			batch.SaveContext ();

			// Landscape shifts the content 50 left and 135 down, then shrinks it to 85%. The same
			// offset and scale are passed to DrawSecretWordLine.
			batch.TranslateContext (new Vector2 (-50, 135));

			batch.ScaleContext (new Vector2 (0.85f));
			game.GetGameModel<GameModelUI> ().DrawSecretWordLine (new Vector2 (-50, 135), new Vector2(0.85f));

			game.GetGameModel<GameModelUI> ().DrawBoard ();

			batch.RestoreContext ();
		}
	}
}
