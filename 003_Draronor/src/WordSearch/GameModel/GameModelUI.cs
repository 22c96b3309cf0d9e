/*
 * Runs the word-search play screen: it finishes board generation, maps touches to grid cells,
 * turns drags into found words, and draws the grid, found-word lines, word list, timer, buttons
 * and ad widgets in a landscape or a portrait layout. Update completes a generated board, then
 * rescales, recolours and clears old lines, and only once generation is idle does it run input,
 * ads, the game-over flow and tweens; Draw either renders the play screen or a loading overlay.
 * Portrait is a transposed layout: board X and Y are swapped whenever a cell goes to or from the
 * screen, so every conversion must apply the swap the same way. startVector and currentShift from
 * RefreshScale anchor all cell and screen maths, while CalculateColumnRectangle fills the column
 * fields that DrawPortraiteUI reads. Word colours live in WordsColors at the same index as
 * Board.FilledWords and are saved as packed values with LineHeight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using GameCore;
using GameCore.Helpers;
using GameCore.BoardGenerators;
using Draronor;
using Draronor.Advertising;

using Microsoft.Xna.Framework.Content;

using MonoStrap.UI;
using MonoStrap.UI.View;

using WordSearch.Screens;
using WordSearch.Helpers;
using MonoStrap.MonoStrap.Extension;
using WordSearch.Helpers.MonoStrap.Extension;

using DalmelorUIHelpers;

using SimpleWordSearch;

namespace WordSearch.GameModel
{
	/// <summary>
	/// Members used here but declared nowhere in this class, such as Board, OrderedWord,
	/// NonSelectedOrderedWord, HiddenWord, DrawMode, batch and boardGenerationState, come from the
	/// GameModel base chain; this class adds layout, drawing, touch handling and the ad flow on top
	/// of them.
	/// </summary>
	public class GameModelUI : GameModel
	{
		/// <summary>
		/// Indices into each DrawMode's Buttons list; they follow the order in which Initialize
		/// passes the back, letters and hint GameButtons to InitializeDrawMode, so reordering those
		/// arguments changes what each index refers to.
		/// </summary>
		public readonly int NEW_GAME_BUTTON = 0;
		public readonly int LETTERS_BUTTON = 1;
		public readonly int HINT_WORD_BUTTON = 2;

		public readonly int DEBUG_NEXT_PUZZLE = 3;

		/// <summary>
		/// Board areas in layout units for the two orientations; the portrait rectangle is the
		/// landscape one with width and height swapped. RefreshScale centres the grid on whichever
		/// one GetBestFitRectangle returns.
		/// </summary>
		public static Rectangle LANDSCAPE_RECT = new Rectangle(465, 25, 1100, 910);
		public static Rectangle PORTRAIT_RECT = new Rectangle(145, 50, 910, 1100);
		/// <summary>
		/// Rectangle chosen by the last RefreshScale; its centre is also where found-word and
		/// game-won labels start in landscape.
		/// </summary>
		Rectangle currentBoardRect;



		/// <summary>
		/// Thickness of every highlight line, in the same units as the cell positions.
		/// </summary>
		public readonly int LINE_WIDTH = 26;
		/// <summary>
		/// Distance GetLinePositions adds beyond each end cell centre, so a found-word line
		/// overhangs its first and last letters by 12 units.
		/// </summary>
		public readonly int LINE_OFFSET = 12;
		/// <summary>
		/// Multiplier applied to a word colour when its line is created, so lines are partly
		/// transparent over the letters.
		/// </summary>
		public readonly float LINE_OPACITY = 0.65f;

		/// <summary>
		/// Vertical step per remaining word in the landscape list before LineHeight and the layout
		/// scale shrink it.
		/// </summary>
		public readonly int BASE_WORD_LIST_LINE_SPACE = 30;

		/// <summary>
		/// Height budget for the landscape list; Update divides it by the list height to get
		/// LineHeight. For example 30 remaining words need 900 units, giving 750 / 900 ≈ 0.83,
		/// while 10 words need 300 units and the ratio 2.5 is clamped to 1.
		/// </summary>
		public readonly int WORD_LIST_MAX_HEIGHT = 750;

		public DrawMode previousDrawMode = null;

		private float PlayerScoreEma = 0;
		private float OpponentScoreEma = 0;

		/// <summary>
		/// Time elapsed since ShowGameWonAnimation reset it; Update waits for more than two seconds
		/// of it before opening a game-over dialog.
		/// </summary>
		private TimeSpan gameOverAnimTime;

		/// <summary>
		/// Minimum spacing between game-over interstitials; TryShowingInterstitialAdOnGameOver
		/// compares it with the time since the last show.
		/// </summary>
		private static TimeSpan TimeBetweenGameOverInterstitialAds = TimeSpan.FromSeconds( 300.0 );
		private const int NumMinutesBetweenGameOverInterstitials = 5;
		/// <summary>
		/// Starts exactly one interval in the past, so the strictly-greater check passes as soon as
		/// any time has elapsed and the first game over may already show an interstitial.
		/// </summary>
		private DateTime TimeOfLastGameOverInterstitialAdShow = DateTime.Now.Subtract( TimeBetweenGameOverInterstitialAds );

		//properties that are important to calculate where to draw stuff
		private Vector2 scaleFactor = Vector2.One;
		/// <summary>
		/// Step between neighbouring cell centres; RefreshScale sets it to BIG_CELL_SIZE, so it is
		/// 76 by 76 units.
		/// </summary>
		private Vector2 currentShift;
		/// <summary>
		/// Screen position of the centre of grid cell (0, 0); every cell-to-screen and
		/// screen-to-cell conversion is relative to it, so RefreshScale must recompute it whenever
		/// the board or orientation changes.
		/// </summary>
		private Vector2 startVector;

		//Lines stuff
		Rectangle boundBlocksRect = new Rectangle();
		/// <summary>
		/// Highlight lines handed to lineManager each frame, positioned in screen-oriented grid
		/// space; found-word lines and the pulsing hint line share this list and are told apart by
		/// bIsHintLine.
		/// </summary>
		List<Line> lines = new List<Line>();
		/// <summary>
		/// One colour per entry of Board.FilledWords, at the same index; rebuilt whenever a board
		/// is generated, recoloured or loaded.
		/// </summary>
		private Color[] WordsColors;
		/// <summary>
		/// Colour the next found word will receive; it also tints the drag preview line.
		/// </summary>
		private Color nextLineColor;

		//Input Ugly Garbage
		private GridPoint? startPressCell;
		/// <summary>
		/// Press cells are kept in screen-oriented grid coordinates, not transposed for portrait.
		/// startPressCell is set on a press inside the board, endPressCell once the drag spans a
		/// selectable string, and the preview line is drawn only while both are set.
		/// </summary>
		private GridPoint? endPressCell;
		/// <summary>
		/// Per-column x offsets and widths for the portrait word list, rebuilt by
		/// CalculateColumnRectangle and read by DrawPortraiteUI; they are only valid for the
		/// current columnsCount.
		/// </summary>
		List<float> columnOffsets = new List<float>();
		List<float> columnsWidth = new List<float>();

		//UI
		public Vector2 LANDSCAPE_NEW_GAME_POS = new Vector2( 60, 65 );
		public Vector2 LANDSCAPE_SETTINGS_POS = new Vector2( 390, 65 );
		/// <summary>
		/// Button centres in layout units; RefreshButton snaps them to the top-left corner of the
		/// current draw mode so they stay in that corner when the padding changes.
		/// </summary>
		public Vector2 LANDSCAPE_LETTERS_BUTTON = new Vector2( 380, 65 );
		public Vector2 LANDSCAPE_HINT_BUTTON = new Vector2( 230, 65 );

		public Vector2 PORTRAIT_NEW_GAME_POS = new Vector2( 60, 65 );
		public Vector2 PORTRAIT_LETTERS_BUTTON = new Vector2( 200, 65 );
		public Vector2 PORTRAIT_SETTINGS_POS = new Vector2( 480, 65 );
		public Vector2 PORTRAIT_HINT_BUTTON = new Vector2( 330, 65 );

		/// <summary>
		/// Only the Y value is used, as the top row of the portrait word list before it is snapped
		/// to the bottom edge.
		/// </summary>
		public Vector2 PORTRAIT_WORD_LIST_POS = new Vector2( 60, 1300 );

		/// <summary>
		/// Where a found hidden word is written; the star icon is drawn 30 units to its left, and
		/// the portrait position is snapped to the bottom-right corner rather than the bottom-left.
		/// </summary>
		public Vector2 LANDSCAPE_HIDDEN_WORD_POS = new Vector2( 190, 875 );
		public Vector2 PORTRAIT_HIDDEN_WORD_POS = new Vector2( 710, 1550 );

		/// <summary>
		/// Landscape status rectangles, snapped to the bottom-left corner; the paused message, word
		/// count and timer share the bottom strip.
		/// </summary>
		public Rectangle LANDSCAPE_GAME_PAUSED = new Rectangle( 15, 900, 400, 40 );
		public Rectangle LANDSCAPE_WORDS_TO_FOUND = new Rectangle( 70, 900, 200, 40 );
		public Rectangle LANDSCAPE_TIME = new Rectangle( 15, 900, 200, 40 );

		/// <summary>
		/// Portrait status rectangles, snapped to the top edge beside the buttons.
		/// </summary>
		public Rectangle PORTRAIT_WORDS_TO_FOUND = new Rectangle( 600, 25, 220, 85 );
		public Rectangle PORTRAIT_PAUSED = new Rectangle( 560, 25, 250, 85 );
		public Rectangle PORTRAIT_TIME = new Rectangle( 420, 25, 140, 85 );

		/// <summary>
		/// Base area of the portrait word list; CalculateColumnRectangle widens it by the
		/// horizontal padding on both sides before fitting columns into it.
		/// </summary>
		private Rectangle BASE_PORTRAIT_RECT = new Rectangle( 0, 1285, 960, 420 );
		/// <summary>
		/// Base area of the landscape word list; its 750-unit height matches WORD_LIST_MAX_HEIGHT
		/// and the divisor DrawLandscapeUI uses to derive its scale.
		/// </summary>
		private Rectangle BASE_LANDSCAPE_RECT = new Rectangle( 20, 150, 320, 750 );

		//Effects
		List<SceneLabel> LabelsAnimations;

		//Screens
		GameOverDialog gameOverDialog;
		DailyGameOverDialog dailyGameOverDialog;
		SettingsDialog settingsDialog;
		LetterCollectionDialog letterCollectionDialog;
		public DailyWatchAdForNewDailyDialog dialogWatchAdForAnotherDailyPuzzle;
		public DialogWatchVideoForHint dialogWatchAdHint;

		//Line Drawing
		Texture2D pixel;
		/// <summary>
		/// Draws the highlight lines; OnResize hands it the current draw transform so the lines
		/// stay aligned with the letters.
		/// </summary>
		internal LineBatch lineManager;
		/// <summary>
		/// Drag preview line; it starts fully transparent and becomes visible once SetNextLineColor
		/// gives it a colour.
		/// </summary>
		Line touchLine;

		//board things
		bool saveScreenShot;
		/// <summary>
		/// Set when a new board finishes generating, so the next idle Update lays out the portrait
		/// word columns once.
		/// </summary>
		bool canRefreshBoard;
		/// <summary>
		/// Landscape word-list compression factor between 0 and 1, computed once per new board and
		/// saved with the game, so the spacing stays fixed while words are found.
		/// </summary>
		float LineHeight;
		/// <summary>
		/// Seconds since the screen became visible; Draw uses it to fade line colours in over the
		/// first second.
		/// </summary>
		float fadeInLineColorsTimer = 0;

		public GameModelUI( JalviNo game ) : base( game )
		{
		}

		/// <summary>
		/// Resets the game flags before generation starts; Update completes the board later, once
		/// boardGenerationState reaches WaitingToFinish.
		/// </summary>
		public void NewGame( BoardGenerator boardGenerator )
		{
			GameInProgress = true;
			GameWon = false;
			GamePaused = false;

			StartGeneratingNewGame( boardGenerator );
		}

		/// <summary>
		/// Palette that RandomNicePastelColor mixes with a random colour, keeping line colours
		/// light.
		/// </summary>
		public Color[] BASE_COLORS =
		{
			new Color(247, 178, 70),
			new Color(247, 229, 147),
			new Color(200, 246, 148),
			new Color(126, 246, 204),
			new Color(100, 206, 247),
			new Color(149, 166, 244),
		};

		/// <summary>
		/// Builds one colour per board word from the current grayscale setting. The stored colours
		/// carry no opacity; LINE_OPACITY is applied when a line is created from them.
		/// </summary>
		private void InitLinesColors()
		{
			WordsColors = new Color[ Board.FilledWords.Count ];

			for (int i = 0; i < WordsColors.Length; i++) {
				if (AppSettingsManager.AppSettings.IsGrayscaleColors) {
					WordsColors[i] = RandomGrayScaleColor();
				}
				else {
					WordsColors[i] = RandomNicePastelColor();
				}
			}

			// Needs WordsColors filled first; right after generation no word is selected, so this
			// picks the first colour.
			SetNextLineColor();
		}

		/// <summary>
		/// Virtual resolutions for the two layouts. Code picks a layout by comparing DrawMode with
		/// landscapeDraw by reference, so these must be the same instances registered in
		/// Initialize.
		/// </summary>
		public DrawMode landscapeDraw = new DrawMode( 1600, 960 );
		DrawMode portraitDraw = new DrawMode( 960, 1600 );

		///////
		// GameModel methods

		internal override void OnBackButton()
		{
			// Leaving the screen: normal games may show a game-over interstitial first and go to
			// the main menu in its callback, while daily puzzles go straight there.
			RemoveAdvertising();

			if( !DailyPuzzle ) {
				TryShowingInterstitialAdOnGameOver( () =>
				{
					game.StartTransition( "mainMenu" );
				} );
			}
			else {
				game.StartTransition( "mainMenu" );
			}
		}

		bool needToResetCrossPromo = false;
		/// <summary>
		/// Orientation or size changed: the grid origin, every found-word line and the portrait
		/// columns depend on the layout, so they are rebuilt here, and in-flight labels are dropped
		/// because their positions belong to the old layout.
		/// </summary>
		public override void OnResize()
		{
			base.OnResize();

			needToResetCrossPromo = true;

			RefreshScale();

			if (DrawMode == landscapeDraw) {
				// RefillLines clears the list, so a visible hint line disappears until the next
				// UpdateHintLine adds it again.
				RefillLines();
				lineManager.OnResize( DrawMode.Transform, Matrix.Identity );
			}
			else {
				RefillLines();
				lineManager.OnResize( DrawMode.Transform, Matrix.Identity );

				// The column layout divides by word counts, so it is only recomputed while
				// unselected words remain.
				if( NonSelectedOrderedWord != null && NonSelectedOrderedWord.Count > 0 ) {
					CalculateColumnRectangle( BASE_PORTRAIT_RECT );
				}
			}

			LabelsAnimations.Clear();

			RefreshButton();
		}

		public override void Initialize()
		{
			base.Initialize();

			// Both layouts receive the buttons in the same order, which is what NEW_GAME_BUTTON,
			// LETTERS_BUTTON and HINT_WORD_BUTTON index.
			InitializeDrawMode(
				landscapeDraw,
				new GameButton( LANDSCAPE_NEW_GAME_POS, "backbutton",		hoverOffset: 0.75f, sound: "sounds/button" ),
				new GameButton( LANDSCAPE_LETTERS_BUTTON, "mainmenu/lettercircle",		hoverOffset: 0.51f, sound: "sounds/button" ),
				new GameButton( LANDSCAPE_HINT_BUTTON, "hint/icn-hint",		hoverOffset: 0.85f, sound: "sounds/button" )
				);

			InitializeDrawMode(
				portraitDraw,
				new GameButton( PORTRAIT_NEW_GAME_POS, "backbutton",		hoverOffset: 0.75f, sound: "sounds/button" ),
				new GameButton( PORTRAIT_LETTERS_BUTTON, "mainmenu/lettercircle",		hoverOffset: 0.51f, sound: "sounds/button" ),
				new GameButton( PORTRAIT_HINT_BUTTON, "hint/icn-hint",		hoverOffset: 0.85f, sound: "sounds/button" )
			);

			gameOverDialog = new GameOverDialog( game );
			RegisterChild( gameOverDialog );

			settingsDialog = new SettingsDialog( game );
			RegisterChild( settingsDialog );

			letterCollectionDialog = new LetterCollectionDialog( game );
			RegisterChild( letterCollectionDialog );

			RegisterChild( dailyGameOverDialog = new DailyGameOverDialog( game ) );
			RegisterChild( dialogWatchAdForAnotherDailyPuzzle = new DailyWatchAdForNewDailyDialog( game ) );
			RegisterChild( dialogWatchAdHint = new DialogWatchVideoForHint( this, game ) );

			// A 1×1 white texture that can be stretched and tinted into solid rectangles.
			pixel = new Texture2D( game.GraphicsDevice, 1, 1 );
			pixel.SetData( new[] { new Color( 255, 255, 255, 255 ) } );

			lineManager = new LineBatch( game );
			lineManager.Initialize();
			Tweener.Init();

			LabelsAnimations = new List<SceneLabel>();

			// Alpha zero keeps the preview invisible until a colour is assigned.
			touchLine = new Line( Vector2.Zero, Vector2.Zero, LINE_WIDTH, Color.White * 0 );

			// CROSS PROMO INIT
			// -----------------
			crossPromoAdDialog = new AdCrossPromoDialogUI( game );
			crossPromoGridButtonWidget = new DalmelorUIHelpers.AdCrossPromoDialogBase.GridButtonWidget( this, "ads_crosspromo/defaultgrid", "ads_crosspromo/gridglow", 1.4f, 1f, crossPromoAdDialog, "sounds/button" );
			RegisterChild( crossPromoAdDialog );
			RegisterChild( popupAdDialog = new AdPopupDialogUI( game ) );
		}

		/// <summary>
		/// Rerolls every word colour under the current grayscale setting, this time with
		/// LINE_OPACITY applied, recolours the existing lines in list order, and then picks the
		/// next colour again.
		/// </summary>
		public void RefreshColors()
		{
			// Before the first game there is no board and nothing to recolour.
			if( Board == null ) return;

			if (AppSettingsManager.AppSettings.IsGrayscaleColors) {
				WordsColors = new Color[ Board.FilledWords.Count ];

				for (int i = 0; i < WordsColors.Length; i++) {
					WordsColors[i] = RandomGrayScaleColor() * LINE_OPACITY;
				}
			}
			else {
				WordsColors = new Color[ Board.FilledWords.Count ];

				for (int i = 0; i < WordsColors.Length; i++) {
					WordsColors[i] = RandomNicePastelColor() * LINE_OPACITY;
				}
			}

			for (int i = 0; i < lines.Count; i++) {
				lines[i].SetColor( WordsColors[i] );
			}

			SetNextLineColor();
		}

		/// <summary>
		/// Rebuilds the found-word lines from the board. In portrait each selected word's start and
		/// end are swapped into screen orientation, and every line is added from end to start with
		/// its stored colour. Nothing happens until OrderedWord exists.
		/// </summary>
		private void RefillLines()
		{
			if( OrderedWord != null ) {
				lines.Clear();
				for( int i = 0; i < Board.FilledWords.Count; i++ ) {
					Word word = Board.FilledWords[i];

					if( word.IsSelected ) {
						GridPoint startPoint = word.StartPoint;
						GridPoint endPoint = word.EndPoint;

						if( !this.IsLandscapeMode( landscapeDraw ) ) {
							startPoint.X = word.StartPoint.Y;
							startPoint.Y = word.StartPoint.X;

							endPoint.X = word.EndPoint.Y;
							endPoint.Y = word.EndPoint.X;
						}

						AddLineToList( endPoint, startPoint, WordsColors[i] * LINE_OPACITY );
					}
				}
			}
		}

		/// <summary>
		/// Repositions only the active layout's buttons, because SnapToLeftTopDrawMode depends on
		/// that layout's current padding.
		/// </summary>
		private void RefreshButton()
		{
			if (this.IsLandscapeMode(landscapeDraw)) {
				landscapeDraw.Buttons[NEW_GAME_BUTTON].Center = LANDSCAPE_NEW_GAME_POS.SnapToLeftTopDrawMode(landscapeDraw);
				landscapeDraw.Buttons[LETTERS_BUTTON].Center = LANDSCAPE_LETTERS_BUTTON.SnapToLeftTopDrawMode(landscapeDraw);
				landscapeDraw.Buttons[HINT_WORD_BUTTON].Center = LANDSCAPE_HINT_BUTTON.SnapToLeftTopDrawMode(landscapeDraw);
			}
			else {
				portraitDraw.Buttons[NEW_GAME_BUTTON].Center = PORTRAIT_NEW_GAME_POS.SnapToLeftTopDrawMode(portraitDraw);
				portraitDraw.Buttons[LETTERS_BUTTON].Center = PORTRAIT_LETTERS_BUTTON.SnapToLeftTopDrawMode(portraitDraw);
				portraitDraw.Buttons[HINT_WORD_BUTTON].Center = PORTRAIT_HINT_BUTTON.SnapToLeftTopDrawMode(portraitDraw);
			}
		}

		/// <summary>
		/// Centres the grid in the chosen board rectangle. For a landscape board of 12 columns and
		/// 10 rows the rectangle centre is (1015, 480), so startVector = (1015 − 12·76/2, 480 −
		/// 10·76/2) + (38, 38) = (597, 138). Without a board only the rectangle and cell step are
		/// updated.
		/// </summary>
		private void RefreshScale()
		{
			currentBoardRect = GetBestFitRectangle();

			scaleFactor = Vector2.One;
			currentShift = BIG_CELL_SIZE * scaleFactor;

			if( Board != null ) {
				startVector = new Vector2(
					currentBoardRect.Center.X - ((Board.Cols * currentShift.X) / 2.0f),
					currentBoardRect.Center.Y - ((Board.Rows * currentShift.Y) / 2.0f) )
					+ (currentShift / 2.0f);
			}
		}

		/// <summary>
		/// Selects by reference equality of the active draw mode; anything other than landscapeDraw
		/// gets the portrait rectangle.
		/// </summary>
		private Rectangle GetBestFitRectangle()
		{
			if (DrawMode == landscapeDraw) {
				return LANDSCAPE_RECT;
			}

			return PORTRAIT_RECT;
		}

		/// <summary>
		/// Largest square cell that fits the rectangle: the smaller of width per column and height
		/// per row. For LANDSCAPE_RECT and a 12 × 10 board that is min(1100/12 ≈ 91.7, 910/10 = 91)
		/// = 91. Returns 0 when no board exists.
		/// </summary>
		public float GetBoardCellSize( Rectangle rect )
		{
			if( Board != null ) {
				float cellSize = rect.Width / (float) Board.Cols;

				if( rect.Height / (float) Board.Rows < cellSize ) {
					cellSize = rect.Height / (float) Board.Rows;
				}

				return cellSize;
			}

			return 0;
		}

		private Vector2 BIG_CELL_SIZE = new Vector2( 76, 76 );

		/// <summary>
		/// First scales the cell against the 76-unit reference, times the draw mode scale when one
		/// exists, only to decide hugeAssets. At 0.5 or above the result is recomputed without the
		/// draw mode scale and capped at 1: cellSize 91 gives 1.2, capped to 1. Below 0.5, as with
		/// cellSize 30 at about 0.39, hugeAssets is false and the scale is one.
		/// </summary>
		protected Vector2 CalculateScaleFactor( float cellSize, ref bool hugeAssets )
		{
			Vector2 scaleFactory = Vector2.One;

			if (DrawMode == null) {
				scaleFactory = new Vector2( cellSize / BIG_CELL_SIZE.X );
			}
			else {
				scaleFactory = new Vector2( cellSize / BIG_CELL_SIZE.X ) * DrawMode.Scale;
			}

			// hacky - only show hires assets if above some threshold

			if( scaleFactory.X >= 0.5f ) {
				hugeAssets = true;
				scaleFactory = new Vector2( cellSize / BIG_CELL_SIZE.X );
				scaleFactory = new Vector2( Math.Min( scaleFactory.X, 1.0f ), Math.Min( scaleFactory.Y, 1.0f ) );
			}
			else {
				hugeAssets = false;
				scaleFactory = Vector2.One;
			}

			return scaleFactory;
		}

		public void SetupAdvertising()
		{
			RemoveAdvertising();
		}

		public void RemoveAdvertising()
		{
		}

		/// <summary>
		/// Advertising is removed whenever the screen is disabled.
		/// </summary>
		protected override void OnEnabledChanged( object sender, EventArgs args )
		{
			base.OnEnabledChanged( sender, args );

			if (!Enabled) {
				RemoveAdvertising();
			}
		}

		/// <summary>
		/// On becoming visible, the background follows the chosen style index and the line fade-in
		/// restarts; visibility changes in either direction are reported to analytics.
		/// </summary>
		protected override void OnVisibleChanged( object sender, EventArgs args )
		{
			base.OnVisibleChanged( sender, args );

			if( Visible ) {
				game.SetBackgroundImage( "gamemodel/background" + AppSettingsManager.AppSettings.BackgroundStyleIndex );

				fadeInLineColorsTimer = 0;
			}

			DraronorAnalytics.Instance.Screen.OnScreenVisibilityChanged( this, GetType().Name );
		}

		/// <summary>
		/// The hint button is shown only while a rewarded video is available for placement 1; all
		/// other buttons stay clickable.
		/// </summary>
		protected override GameButtonState GetButtonState( int button )
		{
			if( button == HINT_WORD_BUTTON ) {
				if( AdManager.Instance.VideoAdController.IsVideoAvailable( 1 ) ) {
					return GameButtonState.ClickableNormal;
				}
				else {
					return GameButtonState.NonClickableInvisible;
				}
			}
			else {
				return GameButtonState.ClickableNormal;
			}
		}

		/// <summary>
		/// The hint path opens the watch-video dialog only when an unselected word exists and a
		/// video is available, so a tap does nothing otherwise.
		/// </summary>
		public override void ButtonSelected( int button )
		{
			if( button == NEW_GAME_BUTTON ) {
				OnBackButton();
			}
			else if( button == LETTERS_BUTTON ) {
				RemoveAdvertising();

				letterCollectionDialog.ChildFadeIn();
			}
			else if( button == HINT_WORD_BUTTON ) {

				if( GetHintWordIfPossible() != null ) {
					if( AdManager.Instance.VideoAdController.IsVideoAvailable( 1 ) ) {
						dialogWatchAdHint.ChildFadeIn();
					}
				}
			}
		}

		/// <summary>
		/// Returns a random unselected word, or null when none is left or the chosen word has no
		/// letters.
		/// </summary>
		private Word GetHintWordIfPossible()
		{
			Word wordToHint = Board.GetRandomNonSelectedWord();

			if( wordToHint != null && wordToHint.WordArray != null && wordToHint.WordArray.Length > 0 ) {
				return wordToHint;
			}
			else {
				return null;
			}
		}

		/// <summary>
		/// Replaces any previous hint with one on a random unselected word. Only the word text and
		/// its board-oriented start cell are stored; UpdateHintLine adds the visible marker on the
		/// next Update.
		/// </summary>
		public void AddHintWordMarker()
		{
			// show random unselected word
			Word wordToHint = GetHintWordIfPossible();

			if( wordToHint != null ) {
				RemoveAllHintLines();
				_hint = new Hint();
				_hint.Word = new string( wordToHint.WordArray );
				_hint.NonTransposedPoint = wordToHint.StartPoint;
				_hint.ResetOpacity();
			}
		}

		private void UpdateHintLine( GameTime gameTime )
		{
			// Runs every Update, even while a board is generating, but only when a hint with text
			// exists.
			if( _hint != null && _hint.Word != null && _hint.Word.Length > 0 ) {
				_hint.UpdateHintLine( this, gameTime );
			}
		}

		/// <summary>
		/// A pulsing marker on the first letter of one unselected word, rebuilt every frame from
		/// its own timer.
		/// </summary>
		private class Hint
		{

			public string Word = "";
			public GridPoint NonTransposedPoint;

			float LineOpacityTimer = 0.0f;
			
			public void ResetOpacity()
			{
				LineOpacityTimer = 0;
			}

			public void UpdateHintLine( GameModelUI UI, GameTime gameTime )
			{
				// The timer advances 3.5 radians per second, so one full white-orange pulse takes
				// 2π / 3.5 ≈ 1.8 seconds.
				LineOpacityTimer += (float) gameTime.ElapsedGameTime.TotalSeconds * 3.5f;

				// Dropping all hint lines before adding the new one keeps exactly one hint line in
				// the list, with this frame's colour.
				UI.RemoveAllHintLines();

				if( Word != null && Word.Length > 0 ) {
					GridPoint end = NonTransposedPoint;
					// The stored point is in board orientation, so in portrait it is swapped into
					// screen orientation like every other line.
					if( !UI.IsLandscapeMode( UI.landscapeDraw ) ) {
						int temp = end.X;
						end.X = end.Y;
						end.Y = temp;
					}
					// Maps the cosine into 0..1: at timer 0 it is 1 and the marker is fully
					// orange, at π it is 0 and the marker is white.
					float opacity = (float) Math.Cos( LineOpacityTimer ) * 0.5f + 0.5f;
					Color color = Color.Lerp( Color.White, Color.Orange, opacity );

					// Start and end are the same cell, so GetLinePositions adds no overhang; the
					// (1, 1) offset then pulls the ends apart into a short diagonal stub drawn at
					// full line width, which shows as a dot on the letter.
					UI.AddLineToList( end, end, color, true , new Vector2(1, 1) );
				}
			}
		}

		/// <summary>
		/// Null when no hint is active; cleared when the hinted word is found.
		/// </summary>
		Hint _hint;

		bool isAdShowing = false;

		public bool PlayAdOnStart = false;

		private const string RoundOverAdName = "RoundOver";
		private const string RoundStartAdName = "RoundStart";

		/// <summary>
		/// Calls the callback directly when the remove-ads product is purchased or the interval has
		/// not passed (the &amp;&amp; binds before the ||), directly when placement 0 has no
		/// interstitial, and otherwise from the ad's completion callback. The last-show time is
		/// taken when the ad starts, not when it ends.
		/// </summary>
		private void TryShowingInterstitialAdOnGameOver( Action OnFinishedOrNoInterstitial )
		{
			DateTime now = DateTime.Now;

			// never allow interstitial to the same user more frequently than the TTL.
			bool allowedToShow = ( now - TimeOfLastGameOverInterstitialAdShow ) > TimeBetweenGameOverInterstitialAds;

			if( RemoveAdsProduct.Current != null && RemoveAdsProduct.Current.Purchased || allowedToShow == false ) {
				OnFinishedOrNoInterstitial();
			}
			else {
				int placementId = 0;

				if( AdManager.Instance.InterstitialAdController.IsInterstitialAvailable( placementId )) {
					DraronorAnalytics.Instance.InterstitialAd.OnInterstitialEvent( RoundOverAdName, "AdStart" );
					AdManager.Instance.InterstitialAdController.ShowInterstitial( placementId, null, result => {
						DraronorAnalytics.Instance.InterstitialAd.OnInterstitialEvent( RoundOverAdName, result ? "AdEnd_Success" : "AdEnd_Failure" );

						OnFinishedOrNoInterstitial();
					} );

					TimeOfLastGameOverInterstitialAdShow = now;
				}
				else {
					DraronorAnalytics.Instance.InterstitialAd.OnInterstitialEvent( RoundOverAdName, "AdNotAvailable" );
					OnFinishedOrNoInterstitial();
				}
			}
		}

		DalmelorUIHelpers.AdCrossPromoDialogBase.GridButtonWidget crossPromoGridButtonWidget;
		AdCrossPromoDialogUI crossPromoAdDialog;
		AdPopupDialogUI popupAdDialog;

		/// <summary>
		/// Order matters when a generated board is waiting: it must be finished before RefreshScale
		/// and InitLinesColors read Board, and lines and labels from the previous board are
		/// discarded. While generation is still running, everything after that is skipped,
		/// including input, ads and tweens.
		/// </summary>
		public override void Update( GameTime gameTime )
		{
			UpdateHintLine( gameTime );

			if( boardGenerationState == AysncBoardGenerationState.WaitingToFinish ) {
				FinishGeneratingNewGame();
				RefreshScale();

				InitLinesColors();
				LabelsAnimations.Clear();

				lines.Clear();
				// When no words remain the height is 0, so 750 / 0 becomes positive infinity and
				// the clamp turns it into 1.
				LineHeight = MathHelper.Clamp( WORD_LIST_MAX_HEIGHT / CalcualteLandscapeWordListHeight(), 0, 1.0f );

				canRefreshBoard = true;

				boardGenerationState = AysncBoardGenerationState.Idle;
			}

			// while generating we arent doing nun
			if( boardGenerationState != AysncBoardGenerationState.Idle ) {
				return;
			}

			base.Update( gameTime );

			// Begin popup ads Update and Draw methods
			crossPromoGridButtonWidget.Update( game, gameTime );

			popupAdDialog.CheckIfPopupShouldBeShown( gameTime );

			// The portrait column layout needs the new board's word list, so it runs once on the
			// first idle frame after generation.
			if( canRefreshBoard ) {
				canRefreshBoard = false;

				if( !this.IsLandscapeMode( landscapeDraw ) ) {
					CalculateColumnRectangle( BASE_PORTRAIT_RECT );
				}
			}

			UpdateUserInput( gameTime );

			// After a win, waits until more than two seconds have passed since the game-won
			// animation and no dialog or ad is up. Daily puzzles then show their own dialog unless
			// another daily dialog is open; other games try an interstitial and open the game-over
			// dialog afterwards.
			if( GameWon ) {
				gameOverAnimTime += gameTime.ElapsedGameTime;

				if (gameOverAnimTime.TotalSeconds > 2.0f && !gameOverDialog.Visible && !AdManager.Instance.ShowingAnyAd ) {
					saveScreenShot = true;
					RemoveAdvertising();
							
					if( DailyPuzzle ) {
						if( !dailyGameOverDialog.Visible
							&& !dialogWatchAdForAnotherDailyPuzzle.Visible
							&& !dialogWatchAdHint.Visible ) {
							dailyGameOverDialog.ChildFadeIn();
						}
					}
					else {
						TryShowingInterstitialAdOnGameOver( () =>
						{
							gameOverDialog.ChildFadeIn();
						} );
					}

					// Finishing a daily puzzle marks today's puzzle as used up.
					if (AppSettingsManager.AppSettings.PlayingDailyPuzzle) {
						AppSettingsManager.AppSettings.DailyPuzzleAvailable = false;
						AppSettingsManager.AppSettings.PlayingDailyPuzzle = false;
					}
				}
			}

			// Advances the label moves; because it sits after the early return, tweens pause while
			// a board is generating.
			Tweener.Update( gameTime );
		}

		public void PreloadMSVideo()
		{
		}

		/// <summary>
		/// Draw order sets the layering: lines under the letters, then the drag preview, layout
		/// chrome, buttons, the letter badge and floating labels. While generating, only a dimmed
		/// screen with a spinner and a message is drawn.
		/// </summary>
		public override void Draw( GameTime gameTime )
		{
			base.Draw( gameTime );
			
			if( boardGenerationState == AysncBoardGenerationState.Idle ) {
				if( !IsTransitioning ) {
					// Fade-in scale is the cube of elapsed seconds, so 0.5 s gives 0.125: lines
					// stay faint, then brighten quickly. It keeps adjusting until the timer passes
					// one second, and lines are not drawn at all during transitions.
					if( fadeInLineColorsTimer <= 1.0f ) {
						fadeInLineColorsTimer += (float) gameTime.ElapsedGameTime.TotalSeconds;
						float colorScale = (float) Math.Pow( fadeInLineColorsTimer, 3.0 );
						colorScale = MathHelper.Clamp( colorScale, 0.0f, 1.0f );

						foreach( Line line in lines ) {
							line.SetColor( line.StartColor * colorScale );
						}
					}

					DrawLines();
				}

				DrawBoard();


				if (endPressCell.HasValue && startPressCell.HasValue) {
					lineManager.DrawSingleLine( touchLine );
				}

				if( this.IsLandscapeMode( landscapeDraw ) ) {
					DrawLandscapeUI();
				}
				else {
					DrawPortraiteUI();
				}

				DrawAllButtons();

				// Draw the letter button

				const int offsetNumber = 122;
				const int minNumber = 97; // Comparisons are made against ASCII values, a.k.a numbers
				// Badge letter from the level: 122 is 'z' and 97 is 'a' in ASCII, so level 0 shows
				// z, level 3 shows w (119), and level 25 or higher stays at a. The char picks the
				// matching alphabet texture.
				int nextLevelFound = MathHelper.Clamp( ( offsetNumber - LevelManager.GetLevelFromScore( AppSettingsManager.AppSettings.ColectedStars ) ), minNumber, offsetNumber );

				if( this.IsLandscapeMode( landscapeDraw ) ) {
					batch.DrawAssetCentered(
						AssetHelper.GetTexture( "alphabet/" + ( (char) (nextLevelFound) ).ToString() ),
						landscapeDraw.Buttons[LETTERS_BUTTON].Center + new Vector2( 0, 4 ), Color.White, 0.6f );
				}
				else {
					batch.DrawAssetCentered(
						AssetHelper.GetTexture( "alphabet/" + ( (char) (nextLevelFound) ).ToString() ),
						portraitDraw.Buttons[LETTERS_BUTTON].Center + new Vector2( 0, 4 ), Color.White, 0.6f );
				}

				for( int i = 0; i < LabelsAnimations.Count; i++ ) {
					LabelsAnimations[i].Draw( batch );
				}
			}
			else {
				// Loading overlay: the icon's rotation in radians equals total game seconds, so it
				// turns once about every 6.3 seconds.
				batch.DrawWholeGameScreenRectangle( game, DrawMode, Color.Black * 0.75f );

				batch.DrawAssetCentered(
					AssetHelper.GetTexture( "gamemodel/mainmenubutton" ),
					DrawModeExtensions.GetCenter( DrawMode ),
					Color.White,
					1,
					(float) gameTime.TotalGameTime.TotalSeconds
				);

				batch.DrawWrappedString(
					game.GetResourceString( "GameModel/GeneratinBoard" ),
					new Rectangle(
					(int) (DrawModeExtensions.GetCenter( DrawMode ).X - ( 400 )),
					(int) (DrawModeExtensions.GetCenter( DrawMode ).Y + ( 80 )),
					( 800 ),
					( 50 ) ), FontMode.Center, VerticalAlign.Center, Color.White, overrideFonts: AssetHelper.GetBMFont( "fonts/effra100title" )
				);
			}

		#region Cross Promo Drawing

			if( boardGenerationState == AysncBoardGenerationState.Idle ) {
				if( !IsTransitioning ) {
					// The cross-promo widget sits bottom-left in landscape and is hidden while
					// paused; in portrait it is placed 66 units in from the padded top-right
					// corner and drawn whether paused or not.
					if( DrawMode == landscapeDraw ) {

						// Make sure that when pausing, the cross promo widget stops drawing
						if( !!!GamePaused ) {
							crossPromoGridButtonWidget.Draw(
								game,
								batch,
								gameTime,
								new Vector2( 377, 900 ).SnapToLeftBottomDrawMode( landscapeDraw ),
								0.75f
							);
						}
					}
					else {
						crossPromoGridButtonWidget.Draw(
							game,
							batch,
							gameTime,
							new Vector2( DrawMode.BaseWidth + portraitDraw.PaddingWidth - 66f, -portraitDraw.PaddingHeight + 66f ),
							0.75f
						);
					}
				}
			}

		#endregion
		}

		//Bad garbage code. Dont look at it lmao
		//It will never be fixed tho :(
		private int columnsCount = 0;
		/// <summary>
		/// Portrait word-list layout produced by CalculateColumnRectangle: number of columns, words
		/// per column and the text scale used by DrawPortraiteUI.
		/// </summary>
		private int wordsInColumnCount = 0;
		private float scale;

		/// <summary>
		/// Letter drawing is wrapped in SaveContext and RestoreContext of the batch; with no board
		/// nothing is drawn between them.
		/// </summary>
		internal void DrawBoard()
		{
			batch.SaveContext();

			if( Board != null ) {
				DrawBoard( Board );
			}

			batch.RestoreContext();
		}

		/// <summary>
		/// One Begin/End pass draws all highlight lines.
		/// </summary>
		private void DrawLines()
		{
			lineManager.Begin();
			lineManager.Draw( lines );
			lineManager.End();
		}

		/// <summary>
		/// Draws a golden line over the hidden word using board coordinates transposed for
		/// portrait; the extended end points are scaled and then offset so callers can place the
		/// line in their own frame.
		/// </summary>
		public void DrawSecretWordLine( Vector2 offset, Vector2 scale )
		{
			var positions = GetLinePositions( HiddenWord.StartPoint, HiddenWord.EndPoint, LINE_OFFSET, !this.IsLandscapeMode( landscapeDraw ) );

			lineManager.DrawSingleLine(new Line( positions[0] * scale + offset, positions[1] * scale + offset, LINE_WIDTH, Color.Goldenrod * 0.75f));
		}

		/// <summary>
		/// Iterates board columns and rows; in portrait the true flag makes
		/// TranslateBoardCoordinatesToVector swap the axes, so board columns run down the screen.
		/// </summary>
		private void DrawBoard( Board board )
		{
			if( this.IsLandscapeMode( landscapeDraw ) ) {
				for( int x = 0; x < board.Cols; x++ ) {
					for( int y = 0; y < board.Rows; y++ ) {
						char c = board.GetCharAt( x, y );

						Vector2 vec = TranslateBoardCoordinatesToVector( x, y, false );

						DrawSpriteChar( c, vec, Color.Black );
					}
				}
			}
			else {
				for( int x = 0; x < board.Cols; x++ ) {
					for( int y = 0; y < board.Rows; y++ ) {
						char c = board.GetCharAt( x, y );

						Vector2 vec = TranslateBoardCoordinatesToVector( x, y, true );

						DrawSpriteChar( c, vec, Color.Black );
					}
				}
			}

		}

		/// <summary>
		/// Picks a glyph from a letter sheet of 13 cells per row, 80 units each: 'a' to 'm' are row
		/// 0 and 'n' to 'z' row 1. For 'q', index 16 becomes 3 on row 1, giving source rectangle
		/// (240, 80, 80, 80). Expects lowercase letters.
		/// </summary>
		public void DrawSpriteChar( char c, Vector2 pos, Color colorn )
		{
			int index = c - 'a';
			int row = 0;
			if( index > 12 ) {
				index -= 13;
				row = 1;
			}
			batch.DrawAssetCentered( AssetHelper.GetTexture( "fonts/letters" ), pos, new Rectangle( index * 80, row * 80, 80, 80 ), colorn, 0.75f );
		}

		private void DrawLandscapeUI()
		{
			//Where this number comes from: Scale the 750 and see how off word positions are as CalcualteLandscapeWordListHeight also scales the height
			//1600/960   = tex/scale
			// ---------------------
			//1600    960
			// ---- = ---  <- inverse it, get the 960 and multipley it by the division : = (960*1.6face)
			//960     1600

			Texture2D leftBarTexture = AssetHelper.GetTexture("gamemodel/leftbar");

			// Stretches the left bar vertically by the ratio of padded screen height to texture
			// height, so it covers the padding above and below.
			float stupidLeftBarNewScale = (Math.Abs(landscapeDraw.PaddingHeight * 2) + leftBarTexture.Height) / leftBarTexture.Height;
			batch.Draw(
				leftBarTexture,
				new Vector2(0, 0).SnapToLeftTopDrawMode(landscapeDraw),
				null,
				Color.White,
				0,
				Vector2.Zero,
				new Vector2(1, stupidLeftBarNewScale),
				SpriteEffects.None,
				0.0f
			);

			batch.Draw(
				AssetHelper.GetTexture("gamemodel/top"),
				new Vector2(0, 0).SnapToLeftTopDrawMode(landscapeDraw),
				null,
				Color.White,
				0,
				Vector2.Zero,
				new Vector2(1, 1),
				SpriteEffects.None,
				0.0f
			);

			// With the timer off, the word count always shows; with it on, the count shows while
			// playing and the paused message takes its place while paused.
			if (!AppSettingsManager.AppSettings.ShowTimer || !GamePaused) {
				string wordsToFind = string.Format( "{0}/{1}", WordFound, WordToFound ) + " " + game.GetResourceString( "GameModel/Words" );

				batch.DrawWrappedString(
					wordsToFind,
					LANDSCAPE_WORDS_TO_FOUND.SnapToLeftBottomDrawMode(landscapeDraw),
					FontMode.RightJustify,
					VerticalAlign.Center,
					Color.Black * 0.9f,
					overrideFonts: AssetHelper.GetBMFont( "fonts/effra72" )
				);
			}

			if( AppSettingsManager.AppSettings.ShowTimer ) {
				if( GamePaused ) {
					batch.DrawWrappedString(
						game.GetResourceString( "GamePausedMessage" ),
						LANDSCAPE_GAME_PAUSED.SnapToLeftBottomDrawMode(landscapeDraw),
						FontMode.Center,
						VerticalAlign.Center,
						Color.Black * 0.9f,
						overrideFonts: AssetHelper.GetBMFont( "fonts/effra72" )
					);
				}
				else {
					batch.DrawWrappedString(
						Time.ToTimeFormatForGame(),
						LANDSCAPE_TIME.SnapToLeftBottomDrawMode(landscapeDraw),
						FontMode.LeftJustify,
						VerticalAlign.Center,
						Color.Black * 0.9f,
						overrideFonts: AssetHelper.GetBMFont( "fonts/effra72" )
					);
				}
			}

			// The list area grows by the vertical padding, and scale is its height over the base
			// 750. Each remaining word is placed 30 × LineHeight × scale units below the previous
			// one; found words and the hidden word take no row, and a found hidden word is drawn
			// separately.
			var newRect = BASE_LANDSCAPE_RECT.SnapToTopDrawMode( landscapeDraw );
			newRect.Height += (int) DrawMode.PaddingHeight * 2;
			float scale = newRect.Height / 750.0f;

			int wordsDrawn = 0;
			for( int index = 0; index < OrderedWord.Count; index++ ) {
				Word word = OrderedWord[index];

				if( !word.IsSelected && word != HiddenWord ) {
					var newWord = new Vector2( BASE_LANDSCAPE_RECT.X, BASE_LANDSCAPE_RECT.Y + ( wordsDrawn * BASE_WORD_LIST_LINE_SPACE * LineHeight * scale ) ).SnapToLeftTopDrawMode( landscapeDraw );

					BMFont font = AssetHelper.GetBMFont( "fonts/effra48white" );
					int lineHeight = 42;
					int width = 320;
					batch.DrawWrappedString( word.ToUpperString(), new Rectangle( (int) newWord.X, (int) newWord.Y - 15, width, (int) ( lineHeight * LineHeight * scale ) ), FontMode.LeftJustify, VerticalAlign.Center, Color.Black, overrideFonts: font );
					wordsDrawn++;
				}

				if( HiddenWordFound && word == HiddenWord ) {
					DrawHiddenWord();
				}
			}
		}

		/// <summary>
		/// Height the remaining list would need at full spacing: 30 units per word that is neither
		/// selected nor the hidden word.
		/// </summary>
		private float CalcualteLandscapeWordListHeight()
		{
			int count = 0;
			for( int index = 0; index < OrderedWord.Count; index++ ) {
				Word word = OrderedWord[index];

				if( !word.IsSelected && word != HiddenWord ) {
					count++;
				}
			}

			return count * BASE_WORD_LIST_LINE_SPACE;
		}

		/// <summary>
		/// Portrait chrome: both bars are stretched horizontally to the padded screen width, and
		/// the count, paused message and timer follow the same rules as in landscape.
		/// </summary>
		private void DrawPortraiteUI()
		{
			//Top bar
			Texture2D topBarTexture = AssetHelper.GetTexture("gamemodel/topbar");
			float topBarScale = (DrawMode.BaseWidth + DrawMode.PaddingWidth * 2.0f) / topBarTexture.Width;
			batch.Draw(
				topBarTexture,
				new Vector2(0, 0).SnapToLeftTopDrawMode(portraitDraw),
				null,
				Color.White,
				0,
				Vector2.Zero,
				new Vector2(topBarScale, 1),
				SpriteEffects.None,
				0.0f
			);

			//Bot bar
			Texture2D botBarTexture = AssetHelper.GetTexture("gamemodel/bottombar");
			float botBarScale = (DrawMode.BaseWidth + DrawMode.PaddingWidth * 2.0f) / botBarTexture.Width;
			batch.Draw(
				botBarTexture,
				new Vector2(0, 1280).SnapToLeftBottomDrawMode(portraitDraw),
				null,
				Color.White,
				0,
				Vector2.Zero,
				new Vector2(botBarScale, 1),
				SpriteEffects.None,
				0.0f
			);

			//Top text
			string wordsToFind = string.Format( "{0}/{1}", WordFound, WordToFound ) + " " + game.GetResourceString( "GameModel/Words" );

			if( !AppSettingsManager.AppSettings.ShowTimer || !GamePaused ) {
				batch.DrawWrappedString(
					wordsToFind,
					PORTRAIT_WORDS_TO_FOUND.SnapToTopDrawMode(portraitDraw),
					FontMode.RightJustify,
					VerticalAlign.Center,
					Color.Black * 0.9f,
					GamePaused && AppSettingsManager.AppSettings.ShowTimer ,
					overrideFonts: AssetHelper.GetBMFont( "fonts/effra72" )
				);
			}

			if( AppSettingsManager.AppSettings.ShowTimer ) {
				if( GamePaused ) {
					batch.DrawWrappedString(
						game.GetResourceString( "GamePausedMessage" ),
						PORTRAIT_PAUSED.SnapToTopDrawMode(portraitDraw),
						FontMode.LeftJustify,
						VerticalAlign.Center,
						Color.Black * 0.9f,
						true,
						overrideFonts: AssetHelper.GetBMFont( "fonts/effra72" )
					);
				}
				else {
					batch.DrawWrappedString(
						Time.ToTimeFormatForGame(),
						PORTRAIT_TIME.SnapToTopDrawMode(portraitDraw),
						FontMode.LeftJustify,
						VerticalAlign.Center,
						Color.Black * 0.9f,
						true,
						overrideFonts: AssetHelper.GetBMFont( "fonts/effra72" )
					);
				}
			}

			//Words
			int wordCount = NonSelectedOrderedWord.Count;
			// Uses the layout from the last CalculateColumnRectangle; until one has run,
			// columnsCount is 0 and no words are drawn. Inside this method the local lines hides
			// the field of the same name.
			int columns = columnsCount;
			int lines = wordsInColumnCount;
			int width = GetColumnWidth( columnsCount - 1, wordsInColumnCount );

			for( int j = 0; j < columns; j++ ) {
				for( int i = 0; i < lines; i++ ) {
					// Words fill columns top to bottom: with 3 words per column, row 0 of column 1
					// is word 3, and indices past the list leave the last column short.
					int offset = (j * lines + i);
					if( offset < NonSelectedOrderedWord.Count) {
						Word word = NonSelectedOrderedWord[ offset ];
						float w = columnOffsets[j];
						int localWidth = (int) columnsWidth[j];

						BMFont font = AssetHelper.GetBMFont("fonts/effra30white");
						int lineHeight = 38;
						int newLine = 20;
						var newPos = PORTRAIT_WORD_LIST_POS.Y;
						// Centres the block: the last column's offset plus its width is the block
						// width, and half of what remains of the padded width is added before the
						// column's own offset. Rows step 20 × scale units down from Y 1300 before
						// snapping to the bottom edge.
						Vector2 wordPos = new Vector2( (DrawMode.BaseWidth + DrawMode.PaddingWidth - ((int) Math.Ceiling( (double) columnOffsets[columnOffsets.Count - 1] ) + width)) / 2f + w - DrawMode.PaddingWidth / 2f
							, newPos + (i * newLine * scale) ).SnapBottomDrawMode( portraitDraw );
						batch.DrawWrappedString(
							word.ToUpperString(),
							new Rectangle( (int) wordPos.X,
							(int) (wordPos.Y - 15),
							localWidth,
							(int) (lineHeight * scale) ), FontMode.LeftJustify, VerticalAlign.Center, Color.Black, false, overrideFonts: font );
					}
				}
			}

			if( HiddenWordFound ) {
				DrawHiddenWord();
			}
		}

		/// <summary>
		/// Star icon and word text for the found hidden word, at the fixed spot of each layout.
		/// </summary>
		private void DrawHiddenWord()
		{
			if( this.IsLandscapeMode( landscapeDraw ) ) {
				batch.DrawAssetCentered(
						AssetHelper.GetTexture( "gamemodel/hidenstar" ),
						LANDSCAPE_HIDDEN_WORD_POS.AddX(-30).SnapToLeftBottomDrawMode(landscapeDraw),
						Color.White,
						0.45f
					);

				string hiddenWord = HiddenWord.ToUpperString();
				batch.DrawWrappedString(
						hiddenWord,
						new Rectangle( (int) LANDSCAPE_HIDDEN_WORD_POS.X,
						(int) (LANDSCAPE_HIDDEN_WORD_POS.Y - 10),
						200,
						30 ).SnapToLeftBottomDrawMode(landscapeDraw),
						FontMode.LeftJustify,
						VerticalAlign.Center,
						Color.White,
					overrideFonts: AssetHelper.GetBMFont( "fonts/effra100title" )
					);
			}
			else {
				batch.DrawAssetCentered(
						AssetHelper.GetTexture( "gamemodel/hidenstar" ),
						PORTRAIT_HIDDEN_WORD_POS.AddXY(-30,20).SnapToRightBottomDrawMode(portraitDraw),
						Color.White,
						0.45f
					);

				string hiddenWord = HiddenWord.ToUpperString();
				batch.DrawWrappedString(
						hiddenWord,
						new Rectangle( (int) PORTRAIT_HIDDEN_WORD_POS.X,
						(int) (PORTRAIT_HIDDEN_WORD_POS.Y),
						250,
						45 ).SnapToRightBottomDrawMode(portraitDraw),
						FontMode.LeftJustify,
						VerticalAlign.Center,
						Color.White,
					overrideFonts: AssetHelper.GetBMFont( "fonts/effra100title" )
					);
			}
		}

		/// <summary>
		/// Only the first touch counts, and any touch unpauses. A press records its cell, a drag
		/// tests the segment from that cell to the current one, and a word is accepted during the
		/// drag itself, without waiting for release.
		/// </summary>
		private void UpdateUserInput( GameTime gameTime )
		{
			if( boardGenerationState != AysncBoardGenerationState.Idle ) {
				return;
			}

			TouchCollection t = GetTrueTouchState();

			if (t.Count > 0) {
				if( GamePaused ) {
					GamePaused = false;
				}

				TouchLocation touchLocation = t[0];
				Vector2 pos = t[0].Position;
				if (touchLocation.State == TouchLocationState.Pressed) {
					// Validity is checked in board orientation (swapped in portrait), but the
					// untransposed cell is what gets stored.
					GridPoint pressedInCell = TranslateVectorToBoardCoordinates( pos );

					if( !this.IsLandscapeMode( landscapeDraw ) ) {
						pressedInCell = new GridPoint( pressedInCell.Y, pressedInCell.X );
					}

					if( Board.IsValidPosition( pressedInCell ) ) {
						startPressCell = TranslateVectorToBoardCoordinates( pos );
						return;
					}
				}
				else if (touchLocation.State == TouchLocationState.Moved) {
					if (startPressCell != null) {
						// start and end stay in screen orientation for drawing; the transposed
						// pair is what the board understands.
						GridPoint cell = TranslateVectorToBoardCoordinates( pos );
						GridPoint start = startPressCell.Value;
						GridPoint end = cell;

						GridPoint trabsposeStart = startPressCell.Value;
						GridPoint transposeEnd = cell;

						if( !this.IsLandscapeMode( landscapeDraw ) ) {
							trabsposeStart = new GridPoint( trabsposeStart.Y, trabsposeStart.X );
							transposeEnd = new GridPoint( transposeEnd.Y, transposeEnd.X );
						}

						if( Board.IsValidPosition( trabsposeStart ) && Board.IsValidPosition( transposeEnd ) ) {
							string selectableWord = Board.GetSelectableWord( trabsposeStart, transposeEnd );

							if (!string.IsNullOrEmpty( selectableWord )) {
								// The preview shows for any selectable string, even one that
								// matches no word in either direction.
								endPressCell = new GridPoint(cell.X, cell.Y);

								var positions = GetLinePositions(start, end, LINE_OFFSET);
								touchLine.Resize( positions[0], positions[1] );

								//Its this way because when the line is going left to right it reads the word correct but when its going right to left it says it sopuld be written the other way ( right to left )
								bool isReversed = false;
								// Looks the string up forwards, then reversed. On a reversed match
								// the word's start and end are stored swapped, so the word records
								// its own reading direction in board coordinates.
								Word word = GetWord( selectableWord );
								if (word == null) {
									selectableWord = Board.GetSelectableWord( transposeEnd, trabsposeStart );
									word = GetWord( selectableWord );
									isReversed = true;
								}

								if (word != null) {
									if (isReversed) {
										word.SetStartPoint( transposeEnd );
										word.SetEndPoint( trabsposeStart );
									}
									else {
										word.SetStartPoint( trabsposeStart );
										word.SetEndPoint( transposeEnd );
									}

									// The word's board index selects its colour slot, which takes
									// the unfaded nextLineColor while the line itself gets
									// LINE_OPACITY.
									int index = Board.GetWordIndex( word );

									AddLineToList( start, end, nextLineColor * LINE_OPACITY );

									WordsColors[index] = nextLineColor;

									ShowFoundWordAnimation( word, nextLineColor );

									if (word != null && word.WordArray != null && _hint != null && _hint.Word != null && _hint.Word.CompareTo( new string(word.WordArray) ) == 0) { // (Hint word matches up with preexisiting word)
										//Remove the hint marker
										_hint = null;
										RemoveAllHintLines();
									}

									// Clearing both cells ends this gesture: further movement is
									// ignored until a new press.
									startPressCell = null;
									endPressCell = null;

									AppSettingsManager.AppSettings.WordsFound++;

									if(WordFound == Board.FilledWords.Count - 3 ) {
										PreloadMSVideo();
									}

									// Reference comparison; the hidden word sets HiddenWordFound
									// and plays its own sound without counting toward WordFound.
									if( (object) word == HiddenWord ) {
										HiddenWordFound = true;
										game.SoundsEngine.PlaySoundEffect( "sounds/secret" );
									}
									else {
										WordFound++;
										game.SoundsEngine.PlaySoundEffect( "sounds/wordfound" );
									}

									// On a win, settings are saved and no next colour is picked;
									// otherwise the next colour follows from the new selected
									// count.
									if( CheckGameWon() ) {
										ShowGameWonAnimation( game.GetResourceString( "GameModel/Congratulations" ), Color.White );
										game.SoundsEngine.PlaySoundEffect( "sounds/gameover" );
										GameServicesHelper.Instance.SaveSettings();
									}
									else {
										SetNextLineColor();
									}

									// Portrait columns shrink as words are found, so they are laid
									// out again after every find.
									if( !this.IsLandscapeMode( landscapeDraw ) && OrderedWord != null && OrderedWord.Count > 0 ) {
										CalculateColumnRectangle( BASE_PORTRAIT_RECT );
									}

									return;
								}
							}
						}
					}
				}
				else if (touchLocation.State == TouchLocationState.Released) {
					// Release cancels any unfinished drag.
					startPressCell = null;
					endPressCell = null;
				}
			}
		}

		private Word GetWord( string word )
		{
			return Board.GetWordFromString( word );
		}

		/// <summary>
		/// Takes cells in screen orientation, converts them to extended end points and appends the
		/// line. A hint line first removes every line marked as a hint; a hint offset is subtracted
		/// from the start and added to the end.
		/// </summary>
		private void AddLineToList( GridPoint start, GridPoint end, Color color, bool bIsHintLine = false, Vector2? HintLineOffset = null )
		{
			if( bIsHintLine ) {
				RemoveAllHintLines();
			}
			var vecs = GetLinePositions(start, end, LINE_OFFSET);

			if( HintLineOffset.HasValue && HintLineOffset.HasValue ) {
				vecs[ 0 ] -= HintLineOffset.Value;
				vecs[ 1 ] += HintLineOffset.Value;
			}

			Line tLine = new Line( vecs[ 0 ], vecs[ 1 ], LINE_WIDTH, color );

			tLine.bIsHintLine = bIsHintLine;

			lines.Add( tLine );
			SortLines();
		}

		private void RemoveAllHintLines()
		{
			// Walks backwards so RemoveAt does not shift items that have not been visited yet.
			for( int index = lines.Count -1; index >= 0; index-- ) {
				var line = lines[ index ];

				if( line != null && line.bIsHintLine ) {
					lines.RemoveAt( index );
				}
			}
		}

		private void SortLines()
		{
			lines.Sort( ( a, b ) => {
				if( a.bIsHintLine ) return 1;
				return 0;
			} );
		}

		/// <summary>
		/// A label with the word starts at the board centre in landscape or at (480, 800) in
		/// portrait. It rises to 100 units above the top padding over two seconds and removes
		/// itself from LabelsAnimations when the tween ends.
		/// </summary>
		private void ShowFoundWordAnimation( Word word, Color color )
		{
			SceneLabel label = new SceneLabel( word.ToString().ToUpper(), new Rectangle(0, 0, 600, 72), AssetHelper.GetBMFont( "fonts/effra72white" ) );

			if( this.IsLandscapeMode( landscapeDraw ) ) {
				label.Position = new Vector2( currentBoardRect.Center.X, currentBoardRect.Center.Y );
			}
			else {
				label.Position = new Vector2( 480, 800 );
			}

			label.Color = color;

			LabelsAnimations.Add(label);

			Tweener.Move( label, new Vector2( label.Position.X, DrawMode.PaddingHeight - 100 ), 2.0f ).OnComplete += () => {
				LabelsAnimations.Remove( label );
			};
		}

		/// <summary>
		/// Same rise as a found word, but after a one-second delay. Resetting gameOverAnimTime here
		/// starts the two-second wait in Update, so the dialog can appear while the label is still
		/// moving.
		/// </summary>
		private void ShowGameWonAnimation( String label, Color color )
		{
			SceneLabel node = new SceneLabel(label, new Rectangle(0, 0, 600, 100), AssetHelper.GetBMFont("fonts/effra100title"));
			node.Color = color;

			if( this.IsLandscapeMode( landscapeDraw ) ) {
				node.Position = new Vector2( currentBoardRect.Center.X, currentBoardRect.Center.Y );

				Tweener.Move( node, new Vector2( node.Position.X, DrawMode.PaddingHeight - 100 ), 2.0f ).SetDelay( 1.0f ).OnComplete += () => {
					LabelsAnimations.Remove( node );
				};
			}
			else {
				node.Position = new Vector2( 480, 800 );

				Tweener.Move( node, new Vector2( node.Position.X, DrawMode.PaddingHeight - 100 ), 2.0f ).SetDelay( 1.0f ).OnComplete += () =>
				{
					LabelsAnimations.Remove( node );
				};
			}

			LabelsAnimations.Add( node );

			gameOverAnimTime = TimeSpan.Zero;
		}

		private void DrawLine( Color color, GridPoint start, GridPoint end, int thickness )
		{
			Vector2 vectorStart = TranslateBoardCoordinatesToVector( start );
			Vector2 vectorEnd = TranslateBoardCoordinatesToVector( end );
			if( start.Y < end.Y && start.X == end.X ) {
				vectorStart.X = vectorStart.X + LINE_WIDTH / 2;
				vectorEnd.X = vectorEnd.X + LINE_WIDTH / 2;

				vectorStart.Y = vectorStart.Y - currentShift.Y / 2;
				vectorEnd.Y = vectorEnd.Y + currentShift.Y / 2;
			} else if( end.Y < start.Y && start.X == end.X ) {
				vectorStart.X = vectorStart.X - LINE_WIDTH / 2;
				vectorEnd.X = vectorEnd.X - LINE_WIDTH / 2;

				vectorStart.Y = vectorStart.Y + currentShift.Y / 2;
				vectorEnd.Y = vectorEnd.Y - currentShift.Y / 2;
			}

			if( start.X < end.X && start.Y == end.Y ) {
				vectorStart.Y = vectorStart.Y - LINE_WIDTH / 2;
				vectorEnd.Y = vectorEnd.Y - LINE_WIDTH / 2;

				vectorStart.X = vectorStart.X - currentShift.Y / 2;
				vectorEnd.X = vectorEnd.X + currentShift.Y / 2;
			} else if( end.X < start.X && start.Y == end.Y ) {
				vectorStart.Y = vectorStart.Y + LINE_WIDTH / 2;
				vectorEnd.Y = vectorEnd.Y + LINE_WIDTH / 2;

				vectorStart.X = vectorStart.X + currentShift.Y / 2;
				vectorEnd.X = vectorEnd.X - currentShift.Y / 2;
			}


			int length = ( int ) Vector2.Distance( vectorStart, vectorEnd );
			float rotation = GetRotation( vectorStart.X, vectorStart.Y, vectorEnd.X, vectorEnd.Y );

			Rectangle rect = new Rectangle( ( int ) vectorStart.X, ( int ) vectorStart.Y, length, thickness );

			batch.Draw(
				pixel,
				rect,
				null,
				color,
				rotation,
				Vector2.Zero,
				SpriteEffects.None,
				0.0f
			);
		}

		private float GetRotation( float x, float y, float x2, float y2 )
		{
			//the difference between the 2 positions
			float dx = ( x - x2 );

			//turn the positions into an angle then change it to degrees from radians
			float angle = MathHelper.ToDegrees( ( float ) Math.Atan2( ( y - y2 ), dx ) );

			angle = (angle - 180) % 360;

			if( angle < 0 )
				angle += 360;

			angle = MathHelper.ToRadians( angle );

			return angle;
		}
		
		/// <summary>
		/// Cell to screen: landscape maps board (x, y) to column x, row y, and portrait swaps them.
		/// With startVector (597, 138), landscape cell (2, 3) lands at (597 + 152, 138 + 228) =
		/// (749, 366).
		/// </summary>
		private Vector2 TranslateBoardCoordinatesToVector( GridPoint gridPoint, bool portrait = false )
		{
			return TranslateBoardCoordinatesToVector( gridPoint.X, gridPoint.Y, portrait );
		}

		private Vector2 TranslateBoardCoordinatesToVector( int x, int y, bool portrait = false )
		{
		
			if( portrait ) {
				return startVector + new Vector2( currentShift.X * y, currentShift.Y * x );
			}
			else {
				return startVector + new Vector2( currentShift.X * x, currentShift.Y * y );
			}
		}

		/// <summary>
		/// Screen to cell, with no portrait swap, rounding to the nearest centre by adding half a
		/// cell before dividing: (749, 366) gives (190/76, 266/76) = (2.5, 3.5), truncated to (2,
		/// 3). Truncation toward zero also maps points up to 1.5 cells before the first centre to
		/// cell 0.
		/// </summary>
		private GridPoint TranslateVectorToBoardCoordinates( Vector2 position )
		{
			int x = GetTranslateX( position.X ), y = GetTranslateY( position.Y );
			return new GridPoint( x, y );
		}

		/// <summary>
		/// Both end points are pushed outward along the line by offset. When the cells coincide,
		/// the direction would be a zero vector, so the extension is skipped.
		/// </summary>
		private Vector2[] GetLinePositions( GridPoint StartPoint, GridPoint EndPoint, float offset, bool portrait = false )
		{
			Vector2[] result = new Vector2[ 2 ];

			Vector2 point = TranslateBoardCoordinatesToVector( StartPoint, portrait );
			Vector2 point2 = TranslateBoardCoordinatesToVector( EndPoint, portrait );
			
			Vector2 delta = point - point2;

			if( delta.LengthSquared() > 0.01f ) {
				delta.Normalize();
				point += delta * offset;
				point2 -= delta * offset;
			}

			result[ 0 ] = point;
			result[ 1 ] = point2;

			return result;
		}

		/// <summary>
		/// Half a cell is added before the division, so the boundary falls midway between centres.
		/// </summary>
		private int GetTranslateX( float x )
		{
			return ( int ) ( ( x - startVector.X + ( currentShift.X / 2 ) ) / currentShift.X );
		}

		private int GetTranslateY( float y )
		{
			return ( int ) ( ( y - startVector.Y + ( currentShift.Y / 2 ) ) / currentShift.Y );
		}

		/// <summary>
		/// The next colour is the slot at the number of selected words, clamped to the last slot:
		/// with 8 words and 3 found it is WordsColors[3], and once all 8 are found it stays at
		/// WordsColors[7].
		/// </summary>
		private void SetNextLineColor()
		{
			nextLineColor = WordsColors[ MathHelper.Clamp( Board.FilledWords.Count( s => s.IsSelected == true ), 0, Board.FilledWords.Count - 1 ) ];

			touchLine.SetColor( nextLineColor * LINE_OPACITY );
		}

		/// <summary>
		/// Averages a palette colour with a random colour channel by channel; for palette (247,
		/// 178, 70) and random (100, 50, 200) the result is (173, 114, 135).
		/// </summary>
		public Color RandomNicePastelColor()
		{
			Color suggested = BASE_COLORS[RandomHelper.RandomIntNumber( 0, BASE_COLORS.Length )];

			int r = RandomHelper.RandomSeed.Next( 255 );
			int g = RandomHelper.RandomSeed.Next( 255 );
			int b = RandomHelper.RandomSeed.Next( 255 );

			r = ( r + suggested.R ) / 2;
			g = ( g + suggested.G ) / 2;
			b = ( b + suggested.B ) / 2;

			return new Color( r, g, b );
		}

		/// <summary>
		/// Equal channels give a neutral grey drawn from the 32 to 200 range.
		/// </summary>
		public Color RandomGrayScaleColor()
		{ 
			int power = RandomHelper.RandomIntNumber(32, 200);
			return new Color( power, power, power);
		}

		/// <summary>
		/// Portrait word-list layout. GetBestScales gives a scale for each possible
		/// words-per-column count, and the count with the largest scale wins, with a tie going to
		/// the later count. The column count is the rounded-up quotient: 7 words at 3 per column
		/// give 2 + 1 = 3 columns.
		/// </summary>
		public void CalculateColumnRectangle(Rectangle baseRect)
		{
			if( NonSelectedOrderedWord.Count == 0) {
				return;
			}


			// Widens the area by the horizontal padding on both sides and moves it up by the
			// vertical padding; the + 0.5 rounds before the int cast.
			baseRect = new Rectangle( (int) ( baseRect.X - DrawMode.PaddingWidth + 0.5f), (int) (baseRect.Y - DrawMode.PaddingHeight + .5f), (int) (baseRect.Width + 2 * DrawMode.PaddingWidth + .5f), baseRect.Height);

			Dictionary<int, float> availbleWordScales;
			GetBestScales(out availbleWordScales, baseRect);

			// GetBestScales always returns at least the one-word-per-column fallback, so
			// wordsInColumnCount is non-zero for the modulo below.
			if( availbleWordScales.Count > 0 ) {
				wordsInColumnCount = availbleWordScales.Aggregate( (l, r) => l.Value > r.Value ? l : r ).Key;
				scale = availbleWordScales.Aggregate( ( l, r ) => l.Value > r.Value ? l : r ).Value;

				columnsCount = NonSelectedOrderedWord.Count / wordsInColumnCount;
			}

			if( NonSelectedOrderedWord.Count % wordsInColumnCount > 0 ) {
				columnsCount++;
			}

			float width = 0;
			for( int i = 0; i < columnsCount; i++ ) {
				width += GetColumnWidth(i, wordsInColumnCount) * scale;
			}

			int x = baseRect.Left;
			int y = baseRect.Top;
			boundBlocksRect = new Rectangle( x, y, (int) (width), (int) ((wordsInColumnCount * 30) * scale) );

			x = (baseRect.Width - boundBlocksRect.Width) / 2 + baseRect.Left;
			y = (baseRect.Height - boundBlocksRect.Height) / 2 + baseRect.Top;

			boundBlocksRect = new Rectangle( x, y, (int) ( width ), (int) ( ( wordsInColumnCount * 30 ) * scale ) );

			// First pass: offsets from scaled widths, plus each column's natural width. These are
			// only used to find the widest and narrowest non-empty columns before both lists are
			// rebuilt.
			columnOffsets.Clear();
			columnsWidth.Clear();
			for ( int i = 0; i < columnsCount; i++) {
				float prevColums = 0;
				for( int j = 0; j < i; j++ ) {
					prevColums += GetColumnWidth( j, wordsInColumnCount ) * scale;
				}
				columnOffsets.Add( prevColums );
				columnsWidth.Add( GetColumnWidth( i, wordsInColumnCount ) );
			}

			var max = columnsWidth.Max( s => { return s; } );
			var min = columnsWidth.Where(s => { return s != 0; }).ToList().Min( s => { return s; } );

			List<float> sortedWidths = columnsWidth.OrderByDescending( s => { return s; } ).ToList();
			columnsWidth.Clear();
			columnOffsets.Clear();

			// Every column's text rectangle is then given the widest column's width.
			for (int i = 0; i < columnsCount; i++) {
				columnsWidth.Add( max );
			}

			// Gap between columns: the largest column width that still lets all columns plus one
			// gap each fit the padded screen width, falling back to the narrowest width when none
			// fits.
			float space = min;
			for( int i = 0; i < sortedWidths.Count; i++ ) {
				if( RankSpaceCompetition(sortedWidths[i]) == true) {
					space = sortedWidths[i];
					break;
				}
			}

			// Final offsets add each earlier column's natural width plus the gap, unscaled.
			for( int i = 0; i < columnsCount; i++ ) {
				float prevColums = 0;
				for( int j = 0; j < i; j++ ) {
					prevColums += GetColumnWidth( j, wordsInColumnCount ) + space;
				}
				columnOffsets.Add( prevColums );
			}
		}

		/// <summary>
		/// True when the sum of every column's width plus one gap per column is below BaseWidth +
		/// PaddingWidth. With widths 200, 180 and 150 and no padding, trying 200 gives 1130, 180
		/// gives 1070 and 150 gives 980, all over 960, so CalculateColumnRectangle falls back to
		/// 150.
		/// </summary>
		private bool RankSpaceCompetition(float space)
		{
			float totalWidth = 0;

			for( int i = 0; i < columnsCount; i++ ) {
				totalWidth += GetColumnWidth( i, wordsInColumnCount ) + space;
			}

			return totalWidth < DrawMode.BaseWidth + DrawMode.PaddingWidth;
		}

		/// <summary>
		/// A column's width is the widest measured word in its slice of NonSelectedOrderedWord,
		/// floored. Slots past the end of the list are ignored, so a column beyond the last word is
		/// 0 wide.
		/// </summary>
		public int GetColumnWidth(int columnIndex, int wordsInColumns)
		{
			int width = 0;

			int offsetInter = columnIndex * wordsInColumns;
			for( int i = offsetInter; i < offsetInter + wordsInColumns; i++ ) {
				if( i < NonSelectedOrderedWord.Count ) {
					int val = (int) Math.Floor( AssetHelper.GetBMFont( "fonts/effra30white" ).MeasureString( NonSelectedOrderedWord[i].ToUpperString() ).X );
					if( val > width ) {
						width = val;
					}
				}
			}
			return width;
		}

		/// <summary>
		/// Tries each words-per-column count from 1 to one less than the number of words. Height is
		/// 34 units per row, width is the sum of column widths (one column past the last is
		/// included and adds 0), and the scale is the smaller of the width and height ratios. With
		/// one word the loop does not run and only the fallback entry 1 is added.
		/// </summary>
		private void GetBestScales( out Dictionary<int, float> availbleWordScales, Rectangle baseRect )
		{
			float availHeight = 30;
			availbleWordScales = new Dictionary<int, float>();

			for( int wordsInColumns = 1; wordsInColumns < NonSelectedOrderedWord.Count; wordsInColumns++ ) {
				int currentColumns = NonSelectedOrderedWord.Count / wordsInColumns;
				if( NonSelectedOrderedWord.Count % wordsInColumns > 0 ) {
					currentColumns++;
				}

				float blockHeight = wordsInColumns * ( availHeight + 4);

				float blockWidth = 0;
				for( int i = 0; i <= currentColumns; i++ ) {
					blockWidth += GetColumnWidth( i, wordsInColumns );
				}

				// This temporary rectangle overwrites the field of the same name;
				// CalculateColumnRectangle assigns it again afterwards.
				boundBlocksRect = new Rectangle( baseRect.Left, baseRect.Top, (int) blockWidth,  (int) blockHeight );

				var dW = (float) baseRect.Width / boundBlocksRect.Width;
				var dH = (float) baseRect.Height / boundBlocksRect.Height;
				// For example, 6 words at 3 per column make 2 columns and 102 units of height. In
				// an area 420 high and 960 wide, with columns 400 wide in total, dW = 2.4 and dH ≈
				// 4.12, so 2.4 is recorded for 3.
				var sc = dW < dH ? dW : dH;

				if( boundBlocksRect.Height * sc <= baseRect.Height || boundBlocksRect.Width * sc <= baseRect.Width ) {
					if( boundBlocksRect.Height * sc > 0 && boundBlocksRect.Width * sc > 0 ) {
						availbleWordScales[ wordsInColumns ]  =  sc;
					}
				}
			}

			// Fallback when nothing qualified: one word per column, scaled to fit the first word
			// and one 30-unit row.
			if( availbleWordScales.Count == 0 ) {
				boundBlocksRect = new Rectangle(  baseRect.Left, baseRect.Top, GetColumnWidth( 0, 1 ), (int) availHeight );

				var dW = (float) baseRect.Width / boundBlocksRect.Width;
				var dH = (float) baseRect.Height / boundBlocksRect.Height;
				var sc = dW < dH ? dW : dH;

				availbleWordScales[ 1 ] = sc;
			}
		}

		/// <summary>
		/// Nothing is restored unless a game was saved in progress. base.LoadSettings runs first
		/// because the colour array is sized from the restored board.
		/// </summary>
		public override void LoadSettings( Dictionary<string, object> dict )
		{
			if( !dict.ContainsKey( "GameInProgress" ) ) return;

			base.LoadSettings( dict );

			LineHeight = Convert.ToSingle( dict[ "LineHeight" ] );

			// The saved text is packed colour values separated by ';' with a trailing separator.
			// The empty last piece is skipped, and slots without a value keep the array default.
			string[] split = dict["WordColors"].ToString().Split(';');

			WordsColors = new Color[Board.FilledWords.Count];

			for (int i = 0; i < split.Length;i ++) {
				string val = split[i];
				if( !string.IsNullOrEmpty(val) ) {
					WordsColors[ i ] = new Color() { PackedValue = Convert.ToUInt32( val ) };
				}
			}


			// Re-derives the next colour from the restored selection.
			SetNextLineColor();
		}

		/// <summary>
		/// Writes one packed value per word colour followed by ';', so two colours give "a;b;", and
		/// with no colours yet an empty string is stored. LineHeight is saved alongside, so the
		/// landscape list keeps its spacing after a reload.
		/// </summary>
		public override void SaveSettings( Dictionary<string, object> dict )
		{
			base.SaveSettings( dict );

			StringBuilder stringBuilder = new StringBuilder();

			if( WordsColors != null ) {
				for( int i = 0; i < WordsColors.Length; i++ ) {
					stringBuilder.Append( WordsColors[ i ].PackedValue );

					stringBuilder.Append( ";" );
				}
			}

			dict[ "WordColors" ] = stringBuilder.ToString();
			dict[ "LineHeight" ] = LineHeight;
		}
	}
}
