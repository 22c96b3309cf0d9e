/*
 * Dialog offering the day's puzzle, opened from MainMenu. It draws a panel with a title, a
 * description, the puzzle name from MainMenu.GetPuzzleName and three buttons. Play marks the daily
 * puzzle as taken and in progress, starts a new board, switches to the game screen, closes itself
 * and saves settings. Close and the back button only close it. The checkbox flips
 * CanShowDailyPuzzle, which MainMenu.Update checks before opening this dialog by itself.
 */
#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using Draronor;
using WordSearch;
using GameCore.BoardGenerators;


#endregion

namespace SimpleWordSearch.Common.Screens
{
	class DailyPuzzleDialog : Draronor.JalviNoComponent
	{
        /// <summary>
        /// Indices of the buttons in the order InitializeDrawMode receives them: play, close,
        /// checkbox.
        /// </summary>
        readonly int NEW_GAME_BUTTON = 0;
		readonly int CLOSE_BUTTON = 1;
		readonly int CHECK_BOX = 2;
		
		public DailyPuzzleDialog(Draronor.JalviNo game) : base(game)
		{
		}


		private WordSearch.GameModel.GameModelUI GameModel
		{
			get
			{
				return game["gameModel"] as WordSearch.GameModel.GameModelUI;
			}
		}
		
		/// <summary>
		/// Layout uses a 960 by 960 base space; the panel's centre, (480, 480), and every button
		/// and text position below are in these units.
		/// </summary>
		DrawMode mainDraw = new DrawMode(960,960);

		public override void Initialize()
		{
			base.Initialize();
			this.InitializeDrawMode(mainDraw,
			    new Draronor.GameButton(new Vector2(480,735),"dailydialog/play", game.GetResourceString("DailyPuzzle/Play"), "fonts/effra72ui",Color.Black,false,"sounds/button"),
			    new Draronor.GameButton(new Vector2(820,110), "settings/closebutton",null,null,null,false,"sounds/button",0.85f),
			    new Draronor.GameButton(new Vector2(260,865), "dailydialog/checkbox",null,null,null,false,"sounds/button")
				);

			// Lists the textures this dialog uses so they are registered for demand loading.
			RegisterDemandAssets("dailydialog/themeimage", "dailydialog/dialog", "dailydialog/starsoverlay",
				"dailydialog/play",
				"dailydialog/checkbox",
				"dailydialog/checkmark", "settings/closebutton");
		}
		
		public override void OnResize()
		{
			base.OnResize();
		}

        protected override void OnVisibleChanged (object sender, EventArgs args)
        {
            base.OnVisibleChanged (sender, args);

            DraronorAnalytics.Instance.Dialog.OnDialogVisibilityChanged(this, this.GetType().Name);
        }
		
		/// <summary>
		/// Back closes only this dialog, just like the close button.
		/// </summary>
		internal override void OnBackButton()
		{
			ChildPopOut();
		}
		
		protected override Draronor.GameButtonState GetButtonState(int button)
		{
			return base.GetButtonState(button);
		}
		
		
		
		public override void ButtonSelected(int button)
		{
			base.ButtonSelected(button);
			if(button == NEW_GAME_BUTTON)
			{
				// With DailyPuzzleAvailable false and PlayingDailyPuzzle true, MainMenu keeps its
				// daily button clickable and captions it Continue instead of showing the
				// countdown.
				Draronor.AppSettingsManager.AppSettings.DailyPuzzleAvailable = false;
				Draronor.AppSettingsManager.AppSettings.PlayingDailyPuzzle = true;
				
				GameModel.NewGame(new PrilarenBoardGenerator());
				
				game.StartTransition("gameModel");
				
				ChildPopOut();
				Draronor.AppSettingsManager.SaveSettings();
			} 
			else if(button == CLOSE_BUTTON)
			{
				ChildPopOut();
			}
			else if(button == CHECK_BOX)
			{
				// A tick means CanShowDailyPuzzle is false, which stops MainMenu.Update from
				// opening this dialog by itself.
				Draronor.AppSettingsManager.AppSettings.CanShowDailyPuzzle = !Draronor.AppSettingsManager.AppSettings.CanShowDailyPuzzle;
			}
		}
		
		public override void Update (GameTime gameTime)
		{
			base.Update (gameTime);
			
		}
		
		public override void Draw (GameTime gameTime)
		{
			base.Draw (gameTime);

			batch.DrawAssetCentered(Draronor.AssetHelper.GetTexture("dailydialog/dialog"), new Vector2(480, 480), Color.White);
			
			batch.DrawWrappedString(game.GetResourceString("DailyPuzzle/DailyPuzzle"), new Rectangle(180, 95, 600, 100), FontMode.Center, VerticalAlign.Center, Color.White, true, Draronor.AssetHelper.GetBMFont("fonts/effra100title"));
			
			batch.DrawWrappedString(game.GetResourceString("DailyPuzzle/Content"), new Rectangle(130, 360, 700, 100), FontMode.Center, VerticalAlign.Center, Color.Black, true, Draronor.AssetHelper.GetBMFont("fonts/effra72ui"));
			batch.DrawWrappedString(game.GetResourceString("DailyPuzzle/CheckboxContent"), new Rectangle(310, 835, 500, 54), FontMode.LeftJustify, VerticalAlign.Center, Color.Black, true, Draronor.AssetHelper.GetBMFont("fonts/effra72ui"));
			
			var puzzleName = MainMenu.GetPuzzleName();
			
			batch.DrawWrappedString(puzzleName, new Rectangle(180, 520, 600, 100), FontMode.Center, VerticalAlign.Center, Color.White, true, Draronor.AssetHelper.GetBMFont("fonts/effra100title"));
			
			DrawAllButtons();
			// Drawn after the buttons so the mark sits on top of the checkbox.
			if(Draronor.AppSettingsManager.AppSettings.CanShowDailyPuzzle == false)
				batch.DrawAssetCentered(Draronor.AssetHelper.GetTexture("dailydialog/checkmark"),DrawMode.Buttons[CHECK_BOX].Center, Color.White);
		}
	}
}
