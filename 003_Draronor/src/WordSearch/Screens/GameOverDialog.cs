/*
 * Runs the end-of-game dialog, which shows the stars the player earned, animates them into the
 * letter progress bar and then lets the player start a new board. When the dialog becomes visible,
 * OnVisibleChanged decides which stars were earned, resets the sprites and flags, and reads the
 * level boundaries from LevelManager using the saved star count. Each Update then moves animState
 * through star reveal, star fall, bar easing and finally EndAnimation, and SetNextState picks each
 * transition so that unearned stars are skipped. Draw reads the same fields to render every phase.
 * The new-game button, handled through EndGameStartNew, only works once EndAnimation is reached,
 * and an ad bonus can replay part of the sequence through ContinueStarAnimationAfterAd.
 */
using System;
using GameCore.BoardGenerators;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Draronor;
using Draronor.Sound;
using WordSearch.GameModel;
using WordSearch.Helpers;
using WordSearch.Helpers.MonoStrap.Extension;
using WordSearch.Helpers.MonoStrap.Helpers;
using WordSearch.Helpers.MonoStrap.UI;
using WordSearch.Helpers.MonoStrap.UI.View;
using MonoStrap.MonoStrap.Extension;

namespace WordSearch.Screens {
public class GameOverDialog : JalviNoComponent {
	/// <summary>
	/// Centres of the three large star slots. The same positions are used for the star backgrounds,
	/// the faded stars and the growing star sprites.
	/// </summary>
	private Vector2 firstStarPos = new Vector2(250, 175);
	private Vector2 secondStarPos = new Vector2(480, 175);
	private Vector2 thirdStarPos = new Vector2(710, 175);

	/// <summary>
	/// A finish time at or below this value earns the third star. The field is static and not
	/// readonly, so the limit is shared by every instance and can be changed at run time.
	/// </summary>
	public static TimeSpan THREE_STAR_TIME = TimeSpan.FromMinutes(10);

	private AnimState animState;

	/// <summary>
	/// These indices follow the order of the buttons passed to InitializeDrawMode: new game, the
	/// question button that opens the secret-word dialog, then the ad button.
	/// </summary>
	private readonly int NEW_GAME_BUTTON = 0;
	private readonly int SECRET_WORD_BUTTON = 1;
	private readonly int AD_BUTTON = 2;

	/// <summary>
	/// Earned-star flags. oneStar is always set on show, while the ad bonus can later turn the
	/// other two on.
	/// </summary>
	private bool oneStar;
	private bool twoStar;
	private bool threeStar;

	private SpriteNode firstStar;
	private SpriteNode secondStar;
	private SpriteNode thirdStar;

	private SpriteNode advanceLetter;

	private SpriteNode progressCircle;
	private SpriteNode progressLetter;

	private SpriteNode firstToolTip;
	private SpriteNode secondToolTip;

	/// <summary>
	/// The value the progress bar actually shows. It eases toward currentLevelScore a little each
	/// Update and is measured from the start of the current level, not from zero.
	/// </summary>
	private float currentEma;

	/// <summary>
	/// currentLevelScore is the target position inside the current level, toLevelScore is the
	/// level's span, and toAllLevelScore is the absolute star count needed for the next level.
	/// </summary>
	private int currentLevelScore;
	private int toLevelScore;
	private int toAllLevelScore;

	private int fromAllLevelScore;
	private int fromLevelScore;

	/// <summary>
	/// The number of stars this game adds: one per earned flag, so 1 to 3. The ad bonus forces it
	/// to 3.
	/// </summary>
	private int scoreToAdd;

	/// <summary>
	/// Set while the bar is held still after crossing into a new level, and cleared when
	/// progressTimer next triggers.
	/// </summary>
	private bool advanceToNextLevel;

	private bool playedStarAppearSound;
	private bool playedStarFallSound;

	private DrawMode mainDraw = new DrawMode(960, 960);
	/// <summary>
	/// Shared by the three star-reveal states and by the pause after a level advance. Each reveal
	/// state ends when this timer triggers.
	/// </summary>
	private TimerHelper progressTimer = new TimerHelper(1000);
	/// <summary>
	/// Paces the three star-fall states.
	/// </summary>
	private TimerHelper fallStarsTimer = new TimerHelper(1000);

	private SecretWordDialog secretWordDialog;
	private ReviewDialog reviewDialog;

	private bool canShowAdButton;
	private bool playedBonusStarAnimation;

	/// <summary>
	/// These flags mark the second or third star as granted by the ad rather than earned in play.
	/// They change which stars fly to the bar and which rows get a win overlay.
	/// </summary>
	private bool adStarModeTwo;
	private bool adStarModeThree;

	private int starsToGet;

	public GameOverDialog(JalviNo game)
		: base(game) {
	}

	public override void Initialize() {
		base.Initialize();

		// The third button's clip rectangle and scale apply only to the ad button. GetButtonState
		// keeps both the new-game and ad buttons hidden until the animation ends.
		InitializeDrawMode(mainDraw, new GameButton(new Vector2(480, 865), "gameover/newgamebutton", this.game.GetResourceString("GameOverDialog/NewGame"), "fonts/effra72ui", Color.Black, false, "sounds/button", 0.85f), new GameButton(new Vector2(505, 495), "gameover/questionbutton"), new GameButton(new Vector2(720f, 865f), "gameover/adbutton", this.game.GetResourceString("GameOverDialog/GetBonusStar"), "fonts/effra72ui", Color.Black, sound: "sounds/button", scale: 0.65f, clipRect: new Rectangle(0, 50, 570, 46)));

		// Child dialogs are registered so this component can open them over itself: the
		// secret-word dialog from the question button and the review dialog after a new game.
		secretWordDialog = new SecretWordDialog(game);
		RegisterChild(secretWordDialog);

		reviewDialog = new ReviewDialog(game);
		RegisterChild(reviewDialog);

		RegisterDemandAssets(
			"gameover/closebutton",
			"gameover/dialog",
			"gameover/star",
			"gameover/progressbar",
			"gameover/progressbaroverlay",
			"gameover/winoverlay",
			"gameover/questionbutton",
			"gameover/startooltip",
			"gameover/lettertooltip",
			"gameover/newgamebutton",
			"gameover/starbackground",
			"gameover/adbutton"
			);
	}

	public override void OnResize() {
		base.OnResize();
	}

	protected override void OnVisibleChanged(object sender, EventArgs args) {
		base.OnVisibleChanged(sender, args);

		// All of the setup below runs only when the dialog is shown. The analytics call at the end
		// runs on both show and hide.
		if (Visible) {

			scoreToAdd = 0;

			firstStar = new SpriteNode("gameover/star");
			firstStar.Position = firstStarPos;

			secondStar = new SpriteNode("gameover/star");
			secondStar.Position = secondStarPos;

			thirdStar = new SpriteNode("gameover/star");
			thirdStar.Position = thirdStarPos;

			oneStar = true;
			twoStar = game.GetGameModel<GameModelUI>().HiddenWordFound;
			// Time is compared with THREE_STAR_TIME, so exactly ten minutes still earns the star.
			threeStar = game.GetGameModel<GameModelUI>().Time <= THREE_STAR_TIME;

			if (oneStar)
				scoreToAdd++;

			if (twoStar)
				scoreToAdd++;

			if (threeStar)
				scoreToAdd++;

			// Stars start at zero scale so the scale tweens grow them into view. Only the first
			// star starts growing now, because animState begins at FirstStar.
			firstStar.Scale = secondStar.Scale = thirdStar.Scale = Vector2.Zero;

			animState = AnimState.FirstStar;

			Tweener.Scale(firstStar, Vector2.One, 1f);

			progressTimer.Reset();

			// Example, assuming LevelManager gives a level start of 5 and a next threshold of 10
			// for 7 saved stars, with three stars earned: toLevelScore = 5, toAllLevelScore = 10,
			// currentLevelScore = 7 - 5 + 3 = 5, and the bar starts from currentEma = 2.
			fromLevelScore = LevelManager.GetCurrentLevelDownScore(AppSettingsManager.AppSettings.ColectedStars);
			toLevelScore = LevelManager.GetScoreForNextLevel(AppSettingsManager.AppSettings.ColectedStars) - fromLevelScore;
			toAllLevelScore = LevelManager.GetScoreForNextLevel(AppSettingsManager.AppSettings.ColectedStars);
			currentLevelScore = AppSettingsManager.AppSettings.ColectedStars - fromLevelScore + scoreToAdd;
			currentEma = (AppSettingsManager.AppSettings.ColectedStars - fromLevelScore);



			if (LevelManager.CanUpdateLevel(toAllLevelScore)) {
				// Letters count down from 'z' as the level rises: level 0 gives "alphabet/z" and
				// level 1 gives "alphabet/y".
				char c = (char)('z' - LevelManager.GetLevelFromScore(fromLevelScore));
				string asset = "alphabet/" + c;

				advanceLetter = new SpriteNode(asset) { Position = new Vector2(740, 495), Opacity = 1f, Scale = new Vector2(1.5f) };
			}
			else {
				advanceLetter = new SpriteNode("alphabet/a") { Position = new Vector2(740, 495), Opacity = 1f, Scale = new Vector2(1.5f) };
			}

			progressCircle = new SpriteNode("gamemodel/lettercircle") { Scale = new Vector2(0.5f) };
			progressLetter = new SpriteNode("alphabet/z") { Scale = new Vector2(0.35f) };

			firstToolTip = new SpriteNode("gameover/startooltip") { Position = new Vector2(545, 265), Opacity = 0f };
			secondToolTip = new SpriteNode("gameover/lettertooltip") { Position = new Vector2(545, 630), Opacity = 0f };

			playedStarAppearSound = false;
			playedStarFallSound = false;

			canShowAdButton = false;
			adStarModeTwo = adStarModeThree = false;
			playedBonusStarAnimation = false;

			starsToGet = 0;


			// Puts the new-game button back at its default scale and centre each time the dialog
			// is shown. ContinueStarAnimationAfterAd sets the same values.
			mainDraw.Buttons[NEW_GAME_BUTTON].Scale = 0.85f;
			mainDraw.Buttons[NEW_GAME_BUTTON].Center = new Vector2(480, 865);

		}

		DraronorAnalytics.Instance.Dialog.OnDialogVisibilityChanged(this, GetType().Name);

	}

	/// <summary>
	/// Saves the score and starts a new board, but only once the animation has reached
	/// EndAnimation. Otherwise it returns false and ButtonSelected does nothing.
	/// </summary>
	private bool EndGameStartNew() {
		if (animState == AnimState.EndAnimation) {
			// Each ad-granted star is counted separately and passed to SaveScore alongside
			// scoreToAdd.
			int extraStartsCount = 0;

			if (adStarModeTwo) {
				extraStartsCount++;
			}

			if (adStarModeThree) {
				extraStartsCount++;
			}
			game.GetGameModel<GameModelUI>().SaveScore(scoreToAdd, extraStartsCount);

			game.GetGameModel<GameModelUI>().NewGame(new PrilarenBoardGenerator());
			// Clearing this flag stops the first-run tooltips from being drawn on later game-over
			// screens, and SaveSettings persists the change.
			AppSettingsManager.AppSettings.IsFirstGameOverRun = false;
			GameServicesHelper.Instance.SaveSettings();

			return true;
		}
		return false;
	}

	internal override void OnBackButton() {
		// Leaves for the main menu without going through EndGameStartNew, so SaveScore is not
		// called on this path.
		game.StartTransition("mainMenu");
		ChildPopOut();
	}

	protected override GameButtonState GetButtonState(int button) {

		if (button == NEW_GAME_BUTTON) {
			if (animState == AnimState.EndAnimation)
				return GameButtonState.ClickableNormal;

			return GameButtonState.NonClickableInvisible;
		}
		if (button == AD_BUTTON) {
			// The ad button needs both canShowAdButton and a finished animation. Any other button
			// index falls through to the base state.
			if (canShowAdButton) {
				if (animState == AnimState.EndAnimation)
					return GameButtonState.ClickableNormal;

				return GameButtonState.NonClickableInvisible;
			}
			else
				return GameButtonState.NonClickableInvisible;

		}

		return base.GetButtonState(button);
	}

	public override void ButtonSelected(int button) {
		base.ButtonSelected(button);

		if (button == NEW_GAME_BUTTON) {
			bool ok = EndGameStartNew();

			if (ok) {

				// The review prompt appears when the game has not been reviewed and GamesPlayed
				// leaves remainder 4 when divided by 7, for example at 4, 11 or 18. The value is
				// read after EndGameStartNew has run.
				if (AppSettingsManager.AppSettings.ReviewedGameAlready == false && AppSettingsManager.AppSettings.GamesPlayed % 7 == 4) {
					reviewDialog.ChildFadeIn();
				}
				else {
					ChildPopOut();
				}
			}
		}
		else if (button == SECRET_WORD_BUTTON) {
			secretWordDialog.ChildPopIn();
		}
		else if (button == AD_BUTTON) {
			// Pressing the ad button only sets this model flag. Update checks the flag when the
			// animation reaches EndAnimation and then runs ContinueStarAnimationAfterAd.
			game.GetGameModel<GameModelUI>().DidAdStarBoostTombstoned = true;
		}
	}


	public override void Update(GameTime gameTime) {
		base.Update(gameTime);

		Tweener.Update(gameTime);

		// prevState lets the end of this method detect the single frame in which animState first
		// becomes EndAnimation.
		AnimState prevState = animState;
		if (animState == AnimState.FirstStar) {

			// Each appear sound plays once per state. The flag is cleared when the state advances,
			// so the next state can play its own sound.
			if (!playedStarAppearSound) {
				playedStarAppearSound = true;
				game.SoundsEngine.PlaySoundEffect("sounds/starappear1");
			}

			progressTimer.Update(gameTime);

			if (progressTimer.IsTriggered()) {
				SetNextState();
				playedStarAppearSound = false;
			}
		}
		else if (animState == AnimState.SecondStar) {

			// The second and third states still wait out the timer when their star was not earned,
			// but they play no sound.
			if (!playedStarAppearSound && twoStar) {
				playedStarAppearSound = true;
				game.SoundsEngine.PlaySoundEffect("sounds/starappear2");
			}

			progressTimer.Update(gameTime);

			if (progressTimer.IsTriggered()) {
				SetNextState();
				playedStarAppearSound = false;
			}
		}
		else if (animState == AnimState.ThirdStar) {

			if (!playedStarAppearSound && threeStar) {
				playedStarAppearSound = true;
				game.SoundsEngine.PlaySoundEffect("sounds/starappear3");
			}

			progressTimer.Update(gameTime);

			if (progressTimer.IsTriggered()) {
				SetNextState();
				playedStarAppearSound = false;
			}
		}

		// Bar easing only happens while another level can still be reached. Without it,
		// SetNextState moves straight to EndAnimation.
		if (LevelManager.CanUpdateLevel(toAllLevelScore)) {
			if (animState >= AnimState.LevelProgress && !advanceToNextLevel) {

				// Each Update closes a fixed fraction of the remaining gap, and the step is not
				// scaled by elapsed time. Example with factor 0.03: a gap of 3 shrinks to 2.91
				// after one call. Totals of 2 or less use a slower factor and a tighter snap
				// tolerance.
				if (toAllLevelScore <= 2) {
					if (Math.Abs(currentLevelScore - currentEma) < 0.003f) {
						currentEma = currentLevelScore;
						animState = AnimState.EndAnimation;
					}
					else
						currentEma = currentEma + (currentLevelScore - currentEma) * 0.015f;
				}
				else {
					if (Math.Abs(currentLevelScore - currentEma) < 0.005f) {
						currentEma = currentLevelScore;
						animState = AnimState.EndAnimation;
					}
					else
						currentEma = currentEma + (currentLevelScore - currentEma) * 0.03f;
				}
				// When the bar fills, CheckLevelAdvance moves the level boundaries up and sets
				// currentEma back to 0, so the bar restarts in the next level. advanceToNextLevel
				// holds easing until progressTimer triggers.
				if (currentEma >= toLevelScore) {
					CheckLevelAdvance();

					advanceToNextLevel = true;
					game.SoundsEngine.PlaySoundEffect("sounds/unlock");
				}
			}
		}

		if (advanceToNextLevel) {
			progressTimer.Update(gameTime);

			if (progressTimer.IsTriggered())
				advanceToNextLevel = false;
		}

		// The fall states follow the same one-shot sound pattern as the reveal states, using
		// fallStarsTimer instead.
		if (animState == AnimState.FirstStarFall) {
			if (!playedStarFallSound) {
				playedStarFallSound = true;
				game.SoundsEngine.PlaySoundEffect("sounds/starfall1");
			}

			fallStarsTimer.Update(gameTime);

			if (fallStarsTimer.IsTriggered()) {
				SetNextState();
				playedStarFallSound = false;
			}
		}
		else if (animState == AnimState.SecondStarFall) {
			if (!playedStarFallSound) {
				playedStarFallSound = true;
				game.SoundsEngine.PlaySoundEffect("sounds/starfall2");
			}

			fallStarsTimer.Update(gameTime);

			if (fallStarsTimer.IsTriggered()) {
				SetNextState();
				playedStarFallSound = false;
			}
		}
		else if (animState == AnimState.ThirdStarFall) {
			if (!playedStarFallSound) {
				playedStarFallSound = true;
				game.SoundsEngine.PlaySoundEffect("sounds/starfall3");
			}

			fallStarsTimer.Update(gameTime);

			if (fallStarsTimer.IsTriggered()) {
				SetNextState();
				playedStarFallSound = false;
			}
		}

		// The bonus animation starts only on the transition frame into EndAnimation, and at most
		// once, because playedBonusStarAnimation is set afterwards.
		if (animState == AnimState.EndAnimation && prevState != animState) {

			if (game.GetGameModel<GameModelUI>().DidAdStarBoostTombstoned && !playedBonusStarAnimation) {

				ContinueStarAnimationAfterAd();
				
				return;
			}
		}
	}

	public override void Draw(GameTime gameTime) {
		base.Draw(gameTime);

		batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/dialog"), new Vector2(480, 480), Color.White);

		batch.DrawWrappedString(game.GetResourceString("GameModel/Congratulations"), new Rectangle(180, 10, 600, 100), FontMode.Center, VerticalAlign.Center, Color.White, true,
			AssetHelper.GetBMFont("fonts/effra100title"));

		batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/starbackground"), firstStarPos, Color.White);
		batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/starbackground"), secondStarPos, Color.White);
		batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/starbackground"), thirdStarPos, Color.White);

		batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/starbackground"), new Vector2(60, 385), Color.White, 0.6f);
		batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/starbackground"), new Vector2(60, 385 + 107), Color.White, 0.6f);
		batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/starbackground"), new Vector2(60, 385 + 214), Color.White, 0.6f);

		// Faded stars stay in the earned slots once the reveal is over, so a slot does not look
		// empty after its bright star has flown to the bar.
		if (animState > AnimState.ThirdStar || adStarModeTwo) {

			if (oneStar) {
				batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/star"), firstStarPos, Color.White * 0.5f);
			}

			if (twoStar) {
				batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/star"), secondStarPos, Color.White * 0.5f);
			}

			if (threeStar) {
				batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/star"), thirdStarPos, Color.White * 0.5f);
			}
		}


		Color color = Color.Black;


		batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/winoverlay"), new Vector2(340, 385), Color.White);
		batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/star"), new Vector2(60, 385), Color.White, 0.6f); // Star
		// A row whose star came from the ad gets its star icon but no win overlay.
		if (twoStar && animState >= AnimState.SecondStar) {
			if (!adStarModeTwo)
				batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/winoverlay"), new Vector2(340, 385 + 107 * 1), Color.White);

			batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/star"), new Vector2(60, 385 + 107 * 1), Color.White, 0.6f);// Star
		}

		if (threeStar && animState >= AnimState.ThirdStar) {
			if (!adStarModeThree)
				batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/winoverlay"), new Vector2(340, 385 + 107 * 2), Color.White);

			batch.DrawAssetCentered(AssetHelper.GetTexture("gameover/star"), new Vector2(60, 385 + 107 * 2), Color.White, 0.6f); // Star
		}

		batch.DrawWrappedString(game.GetResourceString("GameOver/FindAllWords"), new Rectangle(150, 345, 400, 38), FontMode.Center,
			VerticalAlign.Center, Color.Black, true,
																		  AssetHelper.GetBMFont("fonts/effra72"));

		batch.DrawWrappedString(game.GetResourceString("GameOver/FindSecretWords"), new Rectangle(150, 452, 400, 38), FontMode.Center,
			VerticalAlign.Center, Color.Black, true,
																		  AssetHelper.GetBMFont("fonts/effra72"));

		// The number shown here is the literal 10 and is not read from THREE_STAR_TIME.
		batch.DrawWrappedString(String.Format(game.GetResourceString("GameOver/FinishIn"), 10), new Rectangle(150, 560, 400, 38), FontMode.Center,
			VerticalAlign.Center, Color.Black, true,
																		  AssetHelper.GetBMFont("fonts/effra72"));

		// During FirstStar the word count fades in with the timer's clamped percent. In every
		// other state it is drawn fully black.
		if (animState == AnimState.FirstStar)
			color *= progressTimer.GetClampPercent();
		else
			color = Color.Black;

		batch.DrawWrappedString(game.GetGameModel<GameModelUI>().WordFound + " " + game.GetResourceString("GameOver/WordsFound"), new Rectangle(150, 375, 400, 44), FontMode.Center,
			VerticalAlign.Center, color, true,
																		  AssetHelper.GetBMFont("fonts/effra72ui"));

		if (twoStar) {
			// Stays fully transparent until SecondStar, fades in during it, then stays opaque.
			// Rows for stars that were not earned are not drawn at all.
			color = Color.White * 0f;

			if (animState == AnimState.SecondStar)
				color = Color.Black * progressTimer.GetClampPercent();
			else if (animState > AnimState.SecondStar)
				color = Color.Black;

			batch.DrawWrappedString(game.GetGameModel<GameModelUI>().HiddenWord.ToUpperString(), new Rectangle(150, 482, 400, 44), FontMode.Center,
			VerticalAlign.Center, color, true,
																			  AssetHelper.GetBMFont("fonts/effra72ui"));
		}

		if (threeStar) {
			color = Color.Black * 0f;

			if (animState == AnimState.ThirdStar)
				color = Color.Black * progressTimer.GetClampPercent();
			else if (animState > AnimState.ThirdStar)
				color = Color.Black;
			batch.DrawWrappedString(game.GetResourceString("GameOver/YourTime") + " " + game.GetGameModel<GameModelUI>().Time.ToTimeFormatForGame(), new Rectangle(150, 590, 400, 44), FontMode.Center,
			VerticalAlign.Center, color, true,
																							  AssetHelper.GetBMFont("fonts/effra72ui"));
		}

		firstStar.Draw(batch);
		secondStar.Draw(batch);
		thirdStar.Draw(batch);

		// advanceLetter is set on every show, so this null check only matters if Draw runs before
		// the dialog has ever been shown.
		if (advanceLetter != null)
			advanceLetter.Draw(batch);

		DrawProgressBar();

		DrawAllButtons();

		// Tooltip text takes its alpha from the tooltip sprite's opacity, which starts at 0 and is
		// tweened up by SetNextState, so text and sprite fade together.
		if (AppSettingsManager.AppSettings.IsFirstGameOverRun == true) {


			firstToolTip.Draw(batch);
			secondToolTip.Draw(batch);

			batch.DrawWrappedString(game.GetResourceString("GameOver/EarnStars"), new Rectangle(200, 259, 700, 72), FontMode.Center,
			VerticalAlign.Center, Color.White * firstToolTip.Opacity, false, AssetHelper.GetBMFont("fonts/effra72white"));

			batch.DrawWrappedString(game.GetResourceString("GameOver/EarnLevel"), new Rectangle(220, 625, 650, 72), FontMode.Center,
			VerticalAlign.Center, Color.White * secondToolTip.Opacity, false, AssetHelper.GetBMFont("fonts/effra72white"));
		}

		// The "watch advert" caption is centred horizontally on the ad button and placed starting
		// at the button's centre height.
		if (GetButtonState(AD_BUTTON) == GameButtonState.ClickableNormal) {
			var center = mainDraw.Buttons[AD_BUTTON].Center;
			batch.DrawWrappedString(game.GetResourceString("GameOverDialog/WatchAdvert"), new Rectangle((int)(center.X - 170), (int)(center.Y), 340, 46), FontMode.Center,
			VerticalAlign.Center, Color.Black, false, AssetHelper.GetBMFont("fonts/effra72"));
		}

	}

	/// <summary>
	/// Fills the bar in proportion to currentEma / toLevelScore, clamped to the texture width.
	/// Example: a 900-pixel bar at 0.4 draws a 360-pixel source strip, and the circle sits at x =
	/// 387. The circle is then kept between 60 and 900 so it stays on the dialog.
	/// </summary>
	private void DrawProgressBar() {
		if (LevelManager.CanUpdateLevel(toAllLevelScore)) {
			Texture2D bar = AssetHelper.GetTexture("gameover/progressbar");


			batch.Draw(AssetHelper.GetTexture("gameover/progressbaroverlay"), new Vector2(27, 700), null, Color.White);
			batch.Draw(bar, new Vector2(27, 700),
					   new Rectangle(0, 0, (int)MathHelper.Clamp(bar.Bounds.Width * (currentEma / toLevelScore), 0, bar.Bounds.Width), bar.Bounds.Height),
					   Color.White);

			Vector2 circlePos = new Vector2(27 + MathHelper.Clamp(bar.Bounds.Width * (currentEma / toLevelScore), 0, bar.Bounds.Width), 716);
			circlePos.X = MathHelper.Clamp(circlePos.X, 60, 900);

			progressCircle.Position = circlePos;

			// The letter is recomputed from fromLevelScore every frame, so it follows the level
			// change made by CheckLevelAdvance.
			char currentLetter = (char)('z' - LevelManager.GetLevelFromScore(fromLevelScore));

			string asset = "alphabet/" + currentLetter;

			progressLetter.Name = asset;

			progressLetter.Position = circlePos + new Vector2(0f, 5f);

			progressCircle.Draw(batch);
			progressLetter.Draw(batch);

			// The percentage is based on the eased value, so it counts up smoothly and is shown
			// with one decimal place.
			float percent = currentEma / toLevelScore * 100f;

			batch.DrawWrappedString("" + string.Format("{0:F1}", percent) + "%", new Rectangle((int)circlePos.X - 40, (int)(circlePos.Y + 20f + 40f * progressCircle.Scale.X), 100, 40), FontMode.Center,
			VerticalAlign.Center, Color.Black, false, AssetHelper.GetBMFont("fonts/effra72ui"));
		}
		else {
			batch.DrawWrappedString(game.GetResourceString("GameOver/GotAllLetter"), new Rectangle(280, 700, 400, 60), FontMode.Center,
			VerticalAlign.Center, Color.Black, true,
																							  AssetHelper.GetBMFont("fonts/effra72ui"));
		}
	}

	/// <summary>
	/// Picks the next animation state and starts the tweens that belong to it. Each reveal branch
	/// resets progressTimer, so every star is shown for one full timer period.
	/// </summary>
	private void SetNextState() {
		switch (animState) {
		case AnimState.FirstStar:
			progressTimer.Reset();
			animState = AnimState.SecondStar;
			// If the second star was not earned, the third star starts growing here, but the state
			// still passes through SecondStar before ThirdStar.
			if (twoStar) {
				Tweener.Scale(secondStar, Vector2.One, 1f);
			}
			else if (threeStar) {
				Tweener.Scale(thirdStar, Vector2.One, 1f);
			}
			else {
				if (LevelManager.CanUpdateLevel(toAllLevelScore)) {
					progressTimer.Reset();
					animState = AnimState.FirstStarFall;
					StarFallStar(firstStar);

					if (AppSettingsManager.AppSettings.IsFirstGameOverRun) {
						Tweener.Alpha(firstToolTip, 1f, 1f);
					}
				}
				else {
					animState = AnimState.EndAnimation;
				}
			}
			break;

		case AnimState.SecondStar:
			progressTimer.Reset();
			animState = AnimState.ThirdStar;
			if (threeStar) {
				// Only the ad-granted second star skips this growth, because the earned third star
				// is already visible. The state then jumps directly to SecondStarFall so that only
				// the bonus star flies.
				if (!adStarModeTwo || adStarModeThree) {
					Tweener.Scale(thirdStar, Vector2.One, 1f);

					if (AppSettingsManager.AppSettings.IsFirstGameOverRun) {
						Tweener.Alpha(firstToolTip, 1f, 1f);
					}
				}
				else {
					if (!adStarModeThree) {
						if (LevelManager.CanUpdateLevel(toAllLevelScore)) {
							animState = AnimState.SecondStarFall;
							StarFallStar(secondStar);
						}
					}
				}
			}
			else {
				if (AppSettingsManager.AppSettings.IsFirstGameOverRun) {
					Tweener.Alpha(firstToolTip, 1f, 1f);
				}
			}

			break;

		case AnimState.ThirdStar:
			// In ad modes only the ad-granted stars fly, since the earned ones already fell. A
			// single third star falls alone, while two bonus stars fall second then third.
			if (adStarModeThree && !adStarModeTwo) {
				if (LevelManager.CanUpdateLevel(toAllLevelScore)) {
					progressTimer.Reset();
					animState = AnimState.ThirdStarFall;

					StarFallStar(thirdStar);
				}
			}
			else if (adStarModeThree && adStarModeTwo) {
				if (LevelManager.CanUpdateLevel(toAllLevelScore)) {
					progressTimer.Reset();
					animState = AnimState.SecondStarFall;
					StarFallStar(secondStar);
				}
			}
			else {
				if (LevelManager.CanUpdateLevel(toAllLevelScore)) {
					progressTimer.Reset();
					animState = AnimState.FirstStarFall;
					StarFallStar(firstStar);
				}
				else {
					animState = AnimState.EndAnimation;
				}
			}
			break;

		case AnimState.FirstStarFall:
			animState = AnimState.SecondStarFall;

			// With no second star, the third star is sent instead, and the recursive call handles
			// the SecondStarFall step within the same call.
			if (twoStar) {
				StarFallStar(secondStar);
			}
			else {
				StarFallStar(thirdStar);
				SetNextState();
			}
			break;

		case AnimState.SecondStarFall:
			animState = AnimState.ThirdStarFall;

			// The third star falls here only if it was not already covered by the ad-mode-two
			// path, or when both bonus stars are falling.
			if (threeStar && !adStarModeTwo) {
				StarFallStar(thirdStar);
			}
			else if (adStarModeThree && adStarModeTwo) {
				StarFallStar(thirdStar);
			}
			else {
				SetNextState();
			}
			break;

		case AnimState.ThirdStarFall:
			// Once all falls are done, LevelProgress lets the easing block in Update fill the bar,
			// and the level tooltip fades in on the first run.
			animState = AnimState.LevelProgress;

			if (AppSettingsManager.AppSettings.IsFirstGameOverRun) {
				Tweener.Alpha(secondToolTip, 1f, 1f);
			}
			break;

		case AnimState.LevelProgress:
			animState = AnimState.EndAnimation;
			break;
		}
	}

	/// <summary>
	/// Flies a star to the bar's current fill point, spinning it twice on the way, then shrinks it
	/// to nothing after the flight. The target uses the same formula as the progress circle but
	/// without the 60 to 900 clamp.
	/// </summary>
	private void StarFallStar(SpriteNode star) {

		Texture2D bar = AssetHelper.GetTexture("gameover/progressbar");

		Vector2 circlePos = new Vector2(27 + MathHelper.Clamp(bar.Bounds.Width * (currentEma / toLevelScore), 0, bar.Bounds.Width), 716);
		Tweener.Move(star, circlePos, 1f);
		Tweener.Rotate(star, 720, 1f);

		Tweener.Scale(star, Vector2.Zero, 1f).SetDelay(1f);

		// After the same delay, the circle and letter pulse up and back twice to mark the star's
		// arrival.
		Tweener.Scale(progressLetter, new Vector2(0.55f), 0.25f).SetDelay(1f).SetLoopPingPong().LoopCount = 2;
		Tweener.Scale(progressCircle, new Vector2(0.7f), 0.25f).SetDelay(1f).SetLoopPingPong().LoopCount = 2;
	}


	/// <summary>
	/// Recomputes the level boundaries with this game's stars included and sets the bar target to
	/// the remainder inside the new level. Example: 8 saved stars plus 3, with a new level starting
	/// at 10, gives currentLevelScore = 1, which currentEma eases up to from 0.
	/// </summary>
	public void CheckLevelAdvance() {
		fromLevelScore = LevelManager.GetCurrentLevelDownScore(AppSettingsManager.AppSettings.ColectedStars + scoreToAdd);
		toLevelScore = LevelManager.GetScoreForNextLevel(AppSettingsManager.AppSettings.ColectedStars + scoreToAdd) - fromLevelScore;
		toAllLevelScore = LevelManager.GetScoreForNextLevel(AppSettingsManager.AppSettings.ColectedStars + scoreToAdd);

		ushort i = (ushort)((ushort)'z' - LevelManager.GetLevelFromScore(fromLevelScore));


		// If yet another level is possible, the new letter fades and grows in. Otherwise the
		// animation ends immediately.
		if (LevelManager.CanUpdateLevel(toAllLevelScore)) {
			string asset = "alphabet/" + ((char)i);

			advanceLetter = new SpriteNode(asset) { Position = new Vector2(740, 495), Opacity = 0, Scale = Vector2.Zero };

			Tweener.Alpha(advanceLetter, 1f, 1f);
			Tweener.Scale(advanceLetter, new Vector2(1.5f), 1f);
		}
		else {
			animState = AnimState.EndAnimation;
		}

		currentLevelScore = 0;
		currentEma = 0;

		currentLevelScore = AppSettingsManager.AppSettings.ColectedStars + scoreToAdd - fromLevelScore;
	}

	/// <summary>
	/// Grants whichever stars are missing and replays the matching part of the reveal. Setting
	/// animState and then calling SetNextState starts the sequence as if the previous star had just
	/// finished. Because oneStar is always true, the last branch covers the case where neither of
	/// the other stars was earned, and when all three were earned no branch runs.
	/// </summary>
	public void ContinueStarAnimationAfterAd() {
		scoreToAdd = 3;

		if (oneStar && threeStar) {
			twoStar = true;
			secondStar = new SpriteNode("gameover/star");
			secondStar.Position = secondStarPos;
			secondStar.Scale = Vector2.Zero;
			// Each granted star moves the bar target up by one, while scoreToAdd is set to the
			// full 3 above.
			currentLevelScore++;
			animState = AnimState.FirstStar;
			adStarModeTwo = true;


			SetNextState();
		}
		else if (oneStar && twoStar) {
			threeStar = true;
			thirdStar = new SpriteNode("gameover/star");
			thirdStar.Position = thirdStarPos;
			thirdStar.Scale = Vector2.Zero;
			currentLevelScore++;
			adStarModeThree = true;

			animState = AnimState.SecondStar;

			SetNextState();
		}
		else if (oneStar) {
			currentLevelScore += 2;
			twoStar = true;
			threeStar = true;
			adStarModeTwo = true;
			adStarModeThree = true;
			animState = AnimState.FirstStar;

			// The fresh nodes start at zero scale, so the scale tweens started by SetNextState
			// grow them into view.
			secondStar = new SpriteNode("gameover/star");
			secondStar.Position = secondStarPos;

			thirdStar = new SpriteNode("gameover/star");
			thirdStar.Position = thirdStarPos;

			secondStar.Scale = thirdStar.Scale = Vector2.Zero;

			SetNextState();
		}

		mainDraw.Buttons[NEW_GAME_BUTTON].Scale = 0.85f;
		mainDraw.Buttons[NEW_GAME_BUTTON].Center = new Vector2(480, 865);
		canShowAdButton = false;
		// Marks the bonus as used so that reaching EndAnimation again does not restart it.
		playedBonusStarAnimation = true;
	}
}
}
