/*
 * Shows a modal offer to watch a video ad in exchange for a word hint, drawn on a fixed 960x960
 * layout with Yes and No buttons. Both answers save settings and close the dialog. Yes plays the
 * video only if one is available. The hint is granted through the shared GameModelUI only when the
 * ad player's callback reports that the video finished.
 */
using System;
using Draronor;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MonoStrap.UI;
using WordSearch.GameModel;
using Draronor.Advertising;

namespace WordSearch.Screens
{
	public class DialogWatchVideoForHint : JalviNoComponent
	{
		/// <summary>
		/// Left uninitialised, so it is 0 and matches the first button passed to
		/// InitializeDrawMode, the Yes button. NO_BUTTON is 1, the second button.
		/// </summary>
		private readonly int YES_BUTTON;
		private readonly int NO_BUTTON = 1;

		private GameModelUI _gameUI;

		/// <summary>
		/// Logical 960x960 canvas, so the point (480, 480) used in Draw is its centre.
		/// </summary>
		DrawMode mainDraw = new DrawMode (960, 960);

		public DialogWatchVideoForHint (GameModelUI gameUI, JalviNo game) : base(game)
		{		
			_gameUI = gameUI;
		}

		public override void Initialize ()
		{
			base.Initialize ();

			InitializeDrawMode (mainDraw, 
				new GameButton  (new Vector2(685, 645), "confirm/yesbutton", game.GetResourceString("Yes"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", .9f), 
				new GameButton  (new Vector2(275, 645), "confirm/nobutton", game.GetResourceString("No"), "fonts/effra72ui", Color.Black * 0.75f, false, "sounds/button", .65f)
			);

			RegisterDemandAssets ("confirm/yesbutton", "confirm/nobutton");
			RegisterDemandAssets ("hint/dialog-hint");
		}

		public override void OnResize ()
		{
			base.OnResize ();
		}

		protected override void OnVisibleChanged (object sender, EventArgs args)
		{
			base.OnVisibleChanged (sender, args);			
			DraronorAnalytics.Instance.Dialog.OnDialogVisibilityChanged (this, GetType().Name);
		}

		/// <summary>
		/// The hardware back button counts as choosing No, so the dialog closes without offering a
		/// video.
		/// </summary>
		internal override void OnBackButton ()
		{
			ButtonSelected (NO_BUTTON);
		}

		protected override GameButtonState GetButtonState (int button)
		{
			return base.GetButtonState (button);
		}

		public override void ButtonSelected (int button)
		{
			base.ButtonSelected (button);

			// Settings are saved on every button press, before the branch, whichever answer was
			// chosen.
			GameServicesHelper.Instance.SaveSettings ();

			if (button == YES_BUTTON) {

				int placementId = 1;
				var videoController = AdManager.Instance.VideoAdController;

				// The dialog closes in every branch. Only when a video is available for this
				// placement is it played. The hint marker is added inside the callback, and only
				// if the video was watched to the end; a skipped or missing video gives no hint.
				if (videoController.IsVideoAvailable (placementId)) {
					ChildPopOut ();

					videoController.PlayVideo (placementId, 
						(bool bFinished) => {
						if (bFinished)
							_gameUI.AddHintWordMarker ();							
					},
						null
					);	

				}
				else
					ChildPopOut ();
					
			} else {

				ChildPopOut ();
			}
		}

		public override void Draw (GameTime gameTime)
		{
			base.Draw (gameTime);

			var background = AssetHelper.GetTexture ("hint/dialog-hint");

			batch.DrawAssetCentered (background, new Vector2 (480, 480), Color.White);	

			batch.DrawWrappedString (game.GetResourceString ("FreeHint"), new Rectangle (80, 180, 800, 180), FontMode.Center, VerticalAlign.Center, Color.White, true, AssetHelper.GetBMFont ("fonts/effra100title"));		
			batch.DrawWrappedString (game.GetResourceString ("WatchVideoForWordHint"), new Rectangle (80, 375, 800, 180), FontMode.Center, VerticalAlign.Center, Color.Black * 0.75f, true, AssetHelper.GetBMFont ("fonts/effra72ui"));		

			DrawAllButtons ();
		}
	}
}
