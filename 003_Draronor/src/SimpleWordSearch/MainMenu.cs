/*
 * Main menu of the word search game. Initialize lays out seven buttons in a 960 by 1600 base space
 * and registers the daily puzzle, settings, letter collection, new game and cross-promotion
 * dialogs as children. ButtonSelected starts or resumes games, opens those dialogs, calls the
 * review action or buys ad removal. GetButtonState and Draw read the settings flags
 * DailyPuzzleAvailable and PlayingDailyPuzzle to decide whether the daily button shows, what it
 * says and when a countdown replaces it. Update opens the daily dialog by itself once per menu
 * instance, and back saves settings and ends the process.
 */
#region Using Statements
using System;

using Android.App;
using Android.Content;
using Android.OS;

using Java.Lang;
using Java.IO;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using WordSearch;
using GameCore.BoardGenerators;



using Draronor;
using MonoStrap.MonoStrap.Extension;
using SimpleWordSearch.Common.Screens;
using Draronor.Billing;
using BrireRel.Letters.Screens;





#endregion

namespace SimpleWordSearch
{
	public class MainMenu : JalviNoComponent
	{
		
		/// <summary>
		/// Indices into DrawMode.Buttons, matching the order the buttons are passed to
		/// InitializeDrawMode in Initialize.
		/// </summary>
		private const int NEW_GAME_BUTTON = 0;
		private const int CONTINUE_BUTTON = 1;
		private const int SETTINGS_BUTTON = 2;
		
		private const int DAILY_BUTTON = 3;
		private const int RATE_BUTTON_BUTTON = 4;
		private const int LETTERS_BUTTON = 5;
		
		private const int REMOVE_ADS = 6;
		private const int TEST_AD = 7;

		DailyPuzzleDialog dailyPuzzleDialog;
		/// <summary>
		/// Set once the daily dialog has opened by itself, so Update does not open it again while
		/// this menu instance lives.
		/// </summary>
		public bool DailyDialogAlreadyShowed = false;

		public bool ShowingRateTask
		{
		    get;
		    internal set;
		}

		WordSearch.Screens.SettingsDialog settingsDialog;
		WordSearch.Screens.LetterCollectionDialog letterCollectionDialog;

		

		

		public MainMenu(JalviNo game) : base(game)
		{
		}

		private WordSearch.GameModel.GameModelUI GameModel
		{
			get
			{
				return base.game["gameModel"] as WordSearch.GameModel.GameModelUI;
			}
		}
		
		DrawMode mainDraw = new DrawMode(960,1600);

        public override void Initialize()
		{
			base.Initialize();
			
			// The daily button starts with the new-game texture; Draw swaps its texture and
			// caption every frame to match the daily puzzle state.
			this.InitializeDrawMode(mainDraw,new Draronor.GameButton(new Vector2(480,700), "mainmenu/newgame",game.GetResourceString("GameSetup/PlayButton"), "fonts/effra72ui",Color.Black,false,"sounds/button",0.83f),
				new Draronor.GameButton(new Vector2(480,840), "mainmenu/continue",game.GetResourceString("MainMenu/Continue"), "fonts/effra72ui",Color.Black,false,"sounds/button",0.83f),
				new Draronor.GameButton(new Vector2(480,980), "mainmenu/settings",game.GetResourceString("Settings/Settings"), "fonts/effra72ui",Color.Black,false,"sounds/button",0.83f),
				new Draronor.GameButton(new Vector2(480,1326), "mainmenu/newgame",game.GetResourceString("DailyPuzzle/ReadyToPlay"), "fonts/effra72ui",Color.Black,false,"sounds/button",0.83f),
				new Draronor.GameButton(new Vector2(480,1533), "mainmenu/ratebutton",game.GetResourceString("MainMenu/Review"),"fonts/effra72ui",Color.Black,false,"sounds/button",0.83f,-1,new Rectangle(25,70,600,60)),
							 new Draronor.GameButton(new Vector2(120,65),"mainmenu/lettercircle", null,null, null,false,"sounds/button",0.75f,-1),
							 new Draronor.GameButton(new Vector2(240,65),"mainmenu/btn-no-ads", null,null, null,false,"sounds/button",0.75f,-1)
				);
			      
			      dailyPuzzleDialog = new DailyPuzzleDialog(game);
			      this.RegisterChild(dailyPuzzleDialog);

			      settingsDialog = new WordSearch.Screens.SettingsDialog(game);
			      RegisterChild(settingsDialog);

			      letterCollectionDialog = new WordSearch.Screens.LetterCollectionDialog(game);
			      RegisterChild(letterCollectionDialog);

			      newGameDialog = new WordSearch.NewGameDialog(game);
			      RegisterChild(newGameDialog);

				  crossPromoAdDialog = new DalmelorUIHelpers.AdCrossPromoDialogUI(game);

				  crossPromoGridButtonWidget = new DalmelorUIHelpers.AdCrossPromoDialogBase.GridButtonWidget(this, "ads_crosspromo/defaultgrid", "ads_crosspromo/gridglow", 1.4f, 1.0f,  crossPromoAdDialog, "sounds/button");
				  RegisterChild(crossPromoAdDialog);
		}
		
        protected override void OnVisibleChanged (object sender, EventArgs args)
        {
            base.OnVisibleChanged (sender, args);

            DraronorAnalytics.Instance.Screen.OnScreenVisibilityChanged(this, this.GetType().Name);

            // Purchase manager setup waits until the menu is visible and runs only while
            // Initialized is false.
            if ((Visible == true) && (Draronor.Billing.PurchaseManager.Instance.Initialized == false))
            {
                Draronor.Billing.PurchaseManager.Instance.Initialize();
            }
        }

		WordSearch.NewGameDialog newGameDialog;
		DalmelorUIHelpers.AdCrossPromoDialogBase.GridButtonWidget crossPromoGridButtonWidget;
		DalmelorUIHelpers.AdCrossPromoDialogUI crossPromoAdDialog;
		
		internal override void OnBackButton()
		{
			base.OnBackButton();
			
			// The process ends at once, so the settings and the game in progress are saved first.
			Draronor.AppSettingsManager.SaveSettings();
			var activity = MainActivity.Current as Activity;
			activity.Finish();
			JavaSystem.Exit(0);
		}

		private string logoTexture;
		private Vector2 logoPosition;
		
		public override void OnResize()
		{
			base.OnResize();
			// Pins the letters button near the top-left corner of the padded screen: subtracting
			// the padding moves it past the base area's edge. With 60 units of side padding and
			// 100 on top it sits at (43, 20).
			DrawMode.Buttons[LETTERS_BUTTON].Center.Y = -DrawMode.PaddingHeight + 120;
			DrawMode.Buttons[LETTERS_BUTTON].Center.X = -DrawMode.PaddingWidth + 103;

			// Index 6 is the remove-ads button, placed 197 units right of the letters button on
			// the same row.
			DrawMode.Buttons[6].Center.Y = -DrawMode.PaddingHeight + 120;
			DrawMode.Buttons[6].Center.X = -DrawMode.PaddingWidth + 103 + 197;

			logoTexture = "loading/logo";
			// The logo is centred horizontally, 420 units above the middle; for a 960 by 1600 base
			// that is (480, 380).
			logoPosition = new Vector2(DrawMode.BaseWidth / 2, DrawMode.BaseHeight / 2 - 420);

		}

		protected override Draronor.GameButtonState GetButtonState(int button)
		{
			// The daily button exists only while a daily puzzle is waiting or being played;
			// otherwise it is invisible and ignores taps, and Draw shows the countdown in its
			// place.
			if (button == DAILY_BUTTON)
			{
				if(Draronor.AppSettingsManager.AppSettings.DailyPuzzleAvailable ||
						Draronor.AppSettingsManager.AppSettings.PlayingDailyPuzzle)
				{
					return Draronor.GameButtonState.ClickableNormal;
				} 
				else 
				{
					return Draronor.GameButtonState.NonClickableInvisible;
				}
			
			}
			else if(button == CONTINUE_BUTTON)
			{
				if (!GameModel.GameInProgress)
				{
					return Draronor.GameButtonState.NonClickableGrey;
				}
			}
			else if(button == REMOVE_ADS && RemoveAdsProduct.Current != null)
			{
				// Ad removal is hidden once bought or while the product is marked unavailable;
				// with no current product the button stays clickable.
				if(RemoveAdsProduct.Current.Purchased == true || RemoveAdsProduct.Current.Available == false)
				{
					return Draronor.GameButtonState.NonClickableInvisible;
				}
			}
			return Draronor.GameButtonState.ClickableNormal;
		}
		
		public override void ButtonSelected(int button)
		{
			if(button == NEW_GAME_BUTTON)
			{
				// A game in progress or a daily puzzle in play goes through the new game dialog
				// with IsDalyPuzzle false; otherwise a fresh board starts right away.
				if(GameModel.GameInProgress || Draronor.AppSettingsManager.AppSettings.PlayingDailyPuzzle)
				{
					newGameDialog.IsDalyPuzzle = false;
					
					newGameDialog.ChildFadeIn();
				} 
				else  
				{
                    Draronor.AppSettingsManager.AppSettings.PlayingDailyPuzzle = false;

                    GameModel.NewGame(new PrilarenBoardGenerator());
                    game.StartTransition("gameModel");
				}
			}
			else if(button == CONTINUE_BUTTON)
			{
				game.StartTransition("gameModel");
			}
			else if(button == SETTINGS_BUTTON)
			{
				settingsDialog.ChildFadeIn();
			}
				else if(button == DAILY_BUTTON)
				{
				// Three cases: a regular game in progress opens the new game dialog in daily mode;
				// with no daily puzzle in play, it is marked taken and in progress, settings are
				// saved and a board starts; a daily puzzle already in play is simply resumed.
				if(GameModel.GameInProgress && !Draronor.AppSettingsManager.AppSettings.PlayingDailyPuzzle)
				{
					newGameDialog.IsDalyPuzzle = true;
					newGameDialog.ChildFadeIn();
				} 
				else if (!Draronor.AppSettingsManager.AppSettings.PlayingDailyPuzzle)  
				{
					
					Draronor.AppSettingsManager.AppSettings.DailyPuzzleAvailable = false;
					Draronor.AppSettingsManager.AppSettings.PlayingDailyPuzzle = true;

					Draronor.AppSettingsManager.SaveSettings();

					GameModel.NewGame(new PrilarenBoardGenerator());
					game.StartTransition("gameModel");
					
					
					Draronor.AppSettingsManager.SaveSettings();
				} 
				else 
				{
					
					game.StartTransition("gameModel");
				}
				}
				else if(button == RATE_BUTTON_BUTTON)
				{

					Draronor.JalviNo.PlatformHelper.Review();
					Draronor.DraronorAnalytics.Instance.Review.ReviewGameDialogClicked();
				}
				else if(button == LETTERS_BUTTON)
				{
					letterCollectionDialog.ChildFadeIn();
				}
				else if(button == REMOVE_ADS)
				{
					Draronor.Billing.PurchaseManager.Instance.Purchase(RemoveAdsProduct.Current);
				}
	
		}
		
		public override void Update (GameTime gameTime)
		{
			base.Update (gameTime);
			crossPromoGridButtonWidget.Update(game, gameTime);

			// Opens the daily dialog by itself only when no transition is running, there have been
			// at least two sessions, a daily puzzle is waiting, the checkbox has not turned the
			// prompt off, and it has not opened for this menu already.
			if ((game.IsTransitioning == false) && (Draronor.AppSettingsManager.AppSettings.Sessions >= 2) && 
				Draronor.AppSettingsManager.AppSettings.DailyPuzzleAvailable && 
				Draronor.AppSettingsManager.AppSettings.CanShowDailyPuzzle &&
				(DailyDialogAlreadyShowed == false))
			{
				dailyPuzzleDialog.ChildFadeIn();
				DailyDialogAlreadyShowed = true;
			}
		}
		
		public override void Draw (GameTime gameTime)
		{
			base.Draw (gameTime);
			{
				Texture2D barTexture = Draronor.AssetHelper.GetTexture("gamemodel/topbar");
				// Stretches the bar across the base width plus padding on both sides; a 960 base,
				// 60 padding and a 540-wide texture give 1080 / 540 = 2.
				float barScale = (DrawMode.BaseWidth + DrawMode.PaddingWidth * 2)/barTexture.Width;
				batch.Draw(barTexture, new Vector2(0,0).SnapToLeftTopDrawMode(mainDraw),null, Color.White,0,Vector2.Zero,
				new Vector2(barScale, 1),SpriteEffects.None,0);
			}
			{
				Texture2D barTexture = Draronor.AssetHelper.GetTexture("mainmenu/dailyoverlay");
				float barScale = (DrawMode.BaseWidth + DrawMode.PaddingWidth * 2)/barTexture.Width;
				batch.Draw(barTexture, new Vector2(0,1290 - barTexture.Height/2).SnapToLeftDrawMode(mainDraw),null, Color.White,0,Vector2.Zero,
				new Vector2(barScale, 1),SpriteEffects.None,0);
			}
			{
				{
				batch.DrawAssetCentered(Draronor.AssetHelper.GetTexture("mainmenu/newgameoverlay"), new Vector2(480,1326),Color.White,0.83f);
				
				batch.DrawWrappedString(game.GetResourceString("DailyPuzzle/DailyPuzzle"), new Rectangle(180+50, 1160, 500, 100), FontMode.Center, VerticalAlign.Center, Color.White, true, Draronor.AssetHelper.GetBMFont("fonts/effra100title"));

				if(Draronor.AppSettingsManager.AppSettings.DailyPuzzleAvailable == false && Draronor.AppSettingsManager.AppSettings.PlayingDailyPuzzle == false)
				{
					// Countdown ends 18 hours after DailyPuzzleTimer; a timer of 06:00 read at
					// 20:00 leaves four hours.
					var time = Draronor.AppSettingsManager.AppSettings.DailyPuzzleTimer.AddHours(18).AddSeconds(0) - DateTime.Now;
					batch.DrawWrappedString(time.ToTimeFormatForGame(), new Rectangle(180+50, 1270, 500, 100), FontMode.Center, VerticalAlign.Center, Color.Black, true, Draronor.AssetHelper.GetBMFont("fonts/effra72ui"));
				}
				else if (Draronor.AppSettingsManager.AppSettings.PlayingDailyPuzzle)
				{
					// Caption and texture are set here, before DrawAllButtons below, so the change
					// shows in this same frame.
					DrawMode.Buttons[DAILY_BUTTON].Caption = game.GetResourceString("MainMenu/Continue");
					DrawMode.Buttons[DAILY_BUTTON].ButtonTex = "mainmenu/continue";
				} 
				else 
				{
					DrawMode.Buttons[DAILY_BUTTON].ButtonTex = "mainmenu/newgame";
					DrawMode.Buttons[DAILY_BUTTON].Caption = GetPuzzleName();
				}
			}
				
			}

			batch.DrawAssetCentered(Draronor.AssetHelper.GetTexture(logoTexture), logoPosition, Color.White);
			crossPromoGridButtonWidget.Draw(game, batch, gameTime, new Vector2(DrawMode.BaseWidth + DrawMode.PaddingWidth - 100, -DrawMode.PaddingHeight + 120), 1);

			DrawAllButtons();

			// The letter on the letters button: 122 - level is a character code clamped to 97–122,
			// 'a' to 'z'. Level 0 gives 'z', level 3 gives 'w', and any level of 25 or more gives
			// 'a'.
			int frame = 122 - LevelManager.GetLevelFromScore(Draronor.AppSettingsManager.AppSettings.ColectedStars);

			frame = MathHelper.Clamp(frame, 97, 122);

			batch.DrawAssetCentered(Draronor.AssetHelper.GetTexture("alphabet/"+((char)frame).ToString()), DrawMode.Buttons[LETTERS_BUTTON].Center + new Vector2(0,4),Color.White, 0.6f);
		}




        /// <summary>
        /// Builds a display name from the daily puzzle file chosen by DailyPuzzleIndex: directory
        /// and extension are dropped, the rest is split on underscores, and each piece gets an
        /// upper-case first letter and a trailing space, so "lists/ocean_life.txt" becomes "Ocean
        /// Life ". DailyPuzzleDialog uses it too.
        /// </summary>
        public static string GetPuzzleName()
        {
            string retPuzzleName = "";
            
            var words = System.IO.Path.GetFileNameWithoutExtension(LevelManager.DAILY_PUZZLE_WORDS_FILES[Draronor.AppSettingsManager.AppSettings.DailyPuzzleIndex]).Split(new char[] { '_' });

            foreach (var word in words)
            {
                retPuzzleName += Char.ToUpper(word[0]) + word.Substring(1) + " ";
            }

            return retPuzzleName;
        }
	}
}
