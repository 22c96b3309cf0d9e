/*
 * Shows a dialog that pages through cross-promotion images, with a portrait and a landscape layout
 * picked from the current draw mode. Opening the dialog resets setup and waits two Update frames.
 * Setup then asks DalmelorPromoLib for the ready promos and decodes each image into a UIPromo,
 * placed in a horizontal slot and linked into a ring. A CurrentPromoTracker holds the selected
 * index and an animated x-position. Arrow buttons, flicks and keyboard arrows step that tracker,
 * and Draw offsets each image by the tracker position minus the image's slot. A tap on the
 * background, away from the buttons, opens the current promo, and the nested GridButtonWidget is a
 * small glowing button inside another component that opens the dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Draronor;
using System.Linq;
using Dalmelor;

namespace DalmelorUIHelpers
{
    public class AdCrossPromoDialogBase : JalviNoComponent
    {
        /// <summary>
        /// Flick is OR'd into the enabled gestures whenever the dialog turns visible, and again in
        /// any Update that finds it cleared; without it the swipe navigation would read no gesture
        /// samples.
        /// </summary>
        private const GestureType REQUIRED_GESTURES = GestureType.Flick;

        /// <summary>
        /// Both draw modes are static, so every instance shares them, including the arrow Scale
        /// values changed while drawing; half of each base size is the background centre, e.g.
        /// (525, 450) for landscape.
        /// </summary>
        public static DrawMode DrawModePortrait = new DrawMode(600, 1030);
        public static DrawMode DrawModeLandscape = new DrawMode(1050, 900);

        //Indices shared by the 2 draw modes!
        private int CLOSE_BUTTON = 0;
        /// <summary>
        /// The three indices follow the order of the arrays passed to InitializeDrawMode in
        /// Initialize; ButtonSelected compares against them and the draw code indexes
        /// DrawMode.Buttons with them, so all three places must keep the same order.
        /// </summary>
        private readonly int LEFT_ARROW_BUTTON = 1;
        private readonly int RIGHT_ARROW_BUTTON = 2;

        private GameButton _landscapeButtonArrowLeft;
        private GameButton _landscapeButtonArrowRight;
        private GameButton _landscapeButtonClose;
        private GameButton _portraitButtonArrowLeft;
        private GameButton _portraitButtonArrowRight;
        private GameButton _portraitButtonClose;
        /// <summary>
        /// Arrow scales as given at construction; DrawNoValidPromos hides the arrows by setting
        /// their scale to 0, and DrawPromoAtXOffset puts these saved values back.
        /// </summary>
        private float _buttonLandscapeArrowLeftScale, 
            _buttonLandscapeArrowRightScale,
            _buttonPortraitArrowLeftScale, 
            _buttonPortraitArrowRightScale;

        /// <summary>
        /// Edge-trigger flags for the arrow keys, so a held key moves only one promo; they start
        /// false, so a key already held when the dialog opens must be released before it counts.
        /// </summary>
        private bool _wasKeyboardLeftArrowReleased = false;
        private bool _wasKeyboardRightArrowReleased = false;


        private string _dialogBackgroundTextureLandscape;
        private string _dialogBackgroundTexturePortrait;
        public enum ImageMode { Portrait = 0, Landscape = 1 }
        /// <summary>
        /// Chosen only in UpdateVariablesBasedOnCurrentDisplayMode from the active DrawMode;
        /// subclasses read it to know which layout is in use.
        /// </summary>
        protected ImageMode _imageMode { get; private set; } = ImageMode.Landscape;
        protected string _dialogBackgroundTextureCurrent { get; private set; }

        private float _crossPromoImageLandscapeWidthInPixels;
        private float _crossPromoImagePortraitWidthInPixels;
        protected float _crossPromoImageWidthInPixels { get; private set; }
        private Vector2 _crossPromoImageOffsetFromBackgroundTextureLandscape;
        private Vector2 _crossPromoImageOffsetFromBackgroundTexturePortrait;
        /// <summary>
        /// This and the other "Current" members mirror one side of a landscape/portrait pair and
        /// are switched together whenever the mode is recomputed.
        /// </summary>
        protected Vector2 _crossPromoImageOffsetFromBackgroundTextureCurrent { get; private set; }
        /// <summary>
        /// Centre of the background texture in draw-mode coordinates, reset to half the base size
        /// on every Update; promo images, buttons and the click area are all placed relative to it.
        /// </summary>
        protected Vector2 _dialogBackgroundTexturePosition { get; private set; } = new Vector2(0, 0);
        private float _dialogBackgroundTextureScale = 1.0f;
        private string _buttonTexture;
        private string _buttonFont;
        /// <summary>
        /// Passed to ShrinkRectangleForText for every text rectangle: 0.8 turns a 100x50 button
        /// into an 80x40 text box centred in it.
        /// </summary>
        private float _buttonOnAdFontRectSizeMultiplicationFactor = 1.0f;
        /// <summary>
        /// DrawPromoAtXOffset moves the text up by the text box height times this value, less 5
        /// pixels.
        /// </summary>
        private float _textYPositionOffsetMultiplier;

        private string _textLoading = "";
        private Color _textLoadingColor;
        private int _textLoadingYOffsetInPixels;
        
        private Vector2 _buttonNoPromoLoadedSizeInPixelsLandscape;
        private Vector2 _buttonNoPromoLoadedSizeInPixelsPortrait;
        private float _buttonNoPromoLoadedYOffsetInPixelsLandscape;
        private float _buttonNoPromoLoadedYOffsetInPixelsPortrait;
        private float _buttonNoPromoLoadedYOffsetInPixels;

        private string _textNoPromoLoaded = "";
        private Color _textColorNoPromoLoaded;
        private Color _noPromoLoadedButtonColor;
        private int _textNoPromoYOffsetInPixels;

        /// <summary>
        /// Carousel cards in order; card i starts at slot x = -i * image width, and the dialog owns
        /// their textures, disposing them when SetupUI rebuilds the list.
        /// </summary>
        private List<UIPromo> _activeLoadedPromos = new List<UIPromo>();
        private bool _enableKeyboardArrowScrollingBetweenPromos = true;
        /// <summary>
        /// Update frames since the last flick; a background tap only counts once this exceeds 3, so
        /// a release that ends a swipe is not taken as a click on the promo.
        /// </summary>
        int _numFramesFromLastGesture;

        /// <summary>
        /// Replaced by a fresh tracker whenever the list is rebuilt or the image width changes,
        /// since its slot positions are in units of that width.
        /// </summary>
        private CurrentPromoTracker _currentPromoTracker;
        /// <summary>
        /// Update frames left before Setup runs; ShowDialog sets it to 2.
        /// </summary>
        int _numFramesToWaitUntilTextureCreationWhenShowingDialog = 0;
        /// <summary>
        /// False from ShowDialog until Setup runs; while false, Draw only shows the loading text.
        /// </summary>
        private bool _wasSetup;
        /// <summary>
        /// Promo to select first; may be null, in which case Setup asks the library for its top
        /// promo.
        /// </summary>
        private PromoResult _nullableTopPromo;
        /// <summary>
        /// Set to 3 by OnResize and counted down in RecreateUIIfNeededBecauseOfDrawModeChange,
        /// where it settles at -1.
        /// </summary>
        int _resizeFrameCountdown = 0;

        /// <summary>
        /// Snapshot for callers outside the dialog: with no promos both fields are 0, otherwise
        /// numItems is the card count.
        /// </summary>
        public struct SelectionState
        {
            public int currentSelectedIndex;
            public int numItems;
        }

        /// <summary>
        /// Only stores settings; the tracker starts with the landscape width because the mode
        /// starts as Landscape, and the final call switches to the real draw mode, replacing the
        /// tracker if the portrait width differs by more than a pixel.
        /// </summary>
        public AdCrossPromoDialogBase(JalviNo game,
            GameButton landscapeArrowLeftButton,
            GameButton landscapeArrowRightButton,
            GameButton landscapeCloseButton,
            GameButton portraitArrowLeftButton,
            GameButton portraitArrowRightButton,
            GameButton portraitCloseButton,
            Vector2 crossPromoImageOffsetLandscape,
            Vector2 crossPromoImageOffsetPortrait,
            float crossPromoImageLandscapeWidthInPixels,
            float crossPromoImagePortraitWidthInPixels,
            string dialogBackgroundTextureLandscape,
            string dialogBackgroundTexturePortrait,
            float dialogBackgroundTextureScale,
            string buttonOnAdTexture,
            string buttonOnAdFont,
            float buttonOnAdFontRectSizeMultiplicationFactor,
            float adButtonTextYPositionYOffsetMultiplier,
            bool enableKeyboardArrowScrollingBetweenPromos,
            Vector2 buttonNoPromoLoadedSizeInPixelsLandscape,
            float buttonNoPromoLoadedYOffsetInPixelsLandscape,
            Vector2 buttonNoPromoLoadedSizeInPixelsPortrait,
            float buttonNoPromoLoadedYOffsetInPixelsPortrait,
            string textNoPromoLoaded,
            Color textNoPromoLoadedColor,
            int textNoPromoYOffsetInPixels,
            Color noPromoLoadedButtonColor,
            string textLoading,
            Color textLoadingColor,
            int textLoadingYOffsetInPixels)
            : base(game)
        {
            _currentPromoTracker = new CurrentPromoTracker(crossPromoImageLandscapeWidthInPixels);

            _landscapeButtonClose = landscapeCloseButton;
            _landscapeButtonArrowLeft = landscapeArrowLeftButton;
            _landscapeButtonArrowRight = landscapeArrowRightButton;

            _portraitButtonClose = portraitCloseButton;
            _portraitButtonArrowLeft = portraitArrowLeftButton;
            _portraitButtonArrowRight = portraitArrowRightButton;

            _buttonTexture = buttonOnAdTexture;
            _buttonFont = buttonOnAdFont;
            _textYPositionOffsetMultiplier = adButtonTextYPositionYOffsetMultiplier;
            this._buttonOnAdFontRectSizeMultiplicationFactor = 
                buttonOnAdFontRectSizeMultiplicationFactor;
            _dialogBackgroundTextureLandscape = dialogBackgroundTextureLandscape;
            _dialogBackgroundTexturePortrait = dialogBackgroundTexturePortrait;
            _dialogBackgroundTextureCurrent = dialogBackgroundTextureLandscape;
            _dialogBackgroundTextureScale = dialogBackgroundTextureScale;
            _crossPromoImageOffsetFromBackgroundTextureLandscape = crossPromoImageOffsetLandscape;
            _crossPromoImageOffsetFromBackgroundTexturePortrait = crossPromoImageOffsetPortrait;
            _crossPromoImageOffsetFromBackgroundTextureCurrent = _crossPromoImageOffsetFromBackgroundTextureLandscape;
            _crossPromoImageLandscapeWidthInPixels = crossPromoImageLandscapeWidthInPixels;
            _crossPromoImagePortraitWidthInPixels = crossPromoImagePortraitWidthInPixels;
            _crossPromoImageWidthInPixels = _crossPromoImageLandscapeWidthInPixels;
            _enableKeyboardArrowScrollingBetweenPromos = enableKeyboardArrowScrollingBetweenPromos;
            // The arrow buttons are read here, so they must be non-null and already carry their
            // final scale when passed in.
            _buttonLandscapeArrowLeftScale = _landscapeButtonArrowLeft.Scale;
            _buttonLandscapeArrowRightScale = _landscapeButtonArrowRight.Scale;
            _buttonPortraitArrowLeftScale = _portraitButtonArrowLeft.Scale;
            _buttonPortraitArrowRightScale = _portraitButtonArrowRight.Scale;

            _buttonNoPromoLoadedSizeInPixelsLandscape = buttonNoPromoLoadedSizeInPixelsLandscape;
            _buttonNoPromoLoadedYOffsetInPixelsLandscape = buttonNoPromoLoadedYOffsetInPixelsLandscape;
            _buttonNoPromoLoadedSizeInPixelsPortrait = buttonNoPromoLoadedSizeInPixelsPortrait;
            _buttonNoPromoLoadedYOffsetInPixelsPortrait = buttonNoPromoLoadedYOffsetInPixelsPortrait;

            _textNoPromoLoaded = textNoPromoLoaded;
            _textColorNoPromoLoaded = textNoPromoLoadedColor;
            _noPromoLoadedButtonColor = noPromoLoadedButtonColor;
            _textNoPromoYOffsetInPixels = textNoPromoYOffsetInPixels;

            _textLoading = textLoading;
            _textLoadingColor = textLoadingColor;
            _textLoadingYOffsetInPixels = textLoadingYOffsetInPixels;

            keyboardButtonsEnabled = true;

            UpdateVariablesBasedOnCurrentDisplayMode();
        }

        #region IGameComponent
        /// <summary>
        /// Sealed so the order holds for subclasses: base setup, then the InitializePromo hook,
        /// then the mode refresh, then asset and button registration.
        /// </summary>
        public sealed override void Initialize()
        {
            base.Initialize();

            InitializePromo();

            UpdateVariablesBasedOnCurrentDisplayMode();

            // The button texture is drawn both under the on-ad label and for the no-promo button,
            // so it is added to this component's demanded assets.
            demandAssets.Add(_buttonTexture);

            //maybe not needed, but just to make sure..
            InitializeDrawMode(DrawModeLandscape, new GameButton[] { _landscapeButtonClose, _landscapeButtonArrowLeft, _landscapeButtonArrowRight });
            // The arrays follow the CLOSE, LEFT, RIGHT index order that ButtonSelected and the
            // draw code depend on.
            InitializeDrawMode(DrawModePortrait, new GameButton[] { _portraitButtonClose, _portraitButtonArrowLeft, _portraitButtonArrowRight });
        }

        /// <summary>
        /// Delegates to the tracker with the current list, so the result reflects the cards built
        /// by the last successful setup.
        /// </summary>
        public SelectionState GetSelectionState()
        {
            return _currentPromoTracker.GetSelectionState(_activeLoadedPromos);
        }
        #endregion

        //Overrides for cross promo dialogs coming from promo id distributor version
        public virtual void InitializePromo()
        {

        }
        /// <summary>
        /// Hook called by Draw before the content; areAdImagesShown is false while loading and when
        /// no card was built.
        /// </summary>
        public virtual void PreDrawPromo(bool areAdImagesShown, GameTime gameTime)
        {

        }
        /// <summary>
        /// Hook called by Draw after the content, before the buttons are drawn on top.
        /// </summary>
        public virtual void PostDrawPromo(bool areAdImagesShown, GameTime gameTime)
        {

        }
        /// <summary>
        /// Hook called at the end of every Update, after input, animation and the click check.
        /// </summary>
        public virtual void UpdatePromo(GameTime gameTime)
        {

        }
        /// <summary>
        /// Hook forwarded from the sealed OnVisibleChanged after the base handler has run.
        /// </summary>
        public virtual void OnPromoVisibleChanged(object sender, EventArgs args)
        {

        }

        #region privates
        /// <summary>
        /// Close pops the dialog out and returns; the left arrow steps back (next = false) and the
        /// right arrow steps forward, both through the tracker, which ignores the step while an
        /// animation is still far from its target.
        /// </summary>
        public override void ButtonSelected(int button)
        {
            if (button == CLOSE_BUTTON)
            {
                ChildPopOut();
                return;
            }
            else if (button == LEFT_ARROW_BUTTON)
            {
                goToNextPromoAndCycleIfNeeded(false);
            }
            else if (button == RIGHT_ARROW_BUTTON)
            {
                goToNextPromoAndCycleIfNeeded(true);
            }
        }

        /// <summary>
        /// Sealed so the flick setup always runs; it is applied only when the dialog becomes
        /// visible, not when it hides.
        /// </summary>
        protected sealed override void OnVisibleChanged(object sender, EventArgs args)
        {
            base.OnVisibleChanged(sender, args);

            OnPromoVisibleChanged(sender, args);

            //Make sure it can receive flick gestures
            if (Visible)
            {
                TouchPanel.EnableMouseGestures = true;
                TouchPanel.EnabledGestures |= REQUIRED_GESTURES;
            }
        }

        /// <summary>
        /// The back button acts exactly like the close button.
        /// </summary>
        internal override void OnBackButton()
        {
            ButtonSelected(CLOSE_BUTTON);
        }

        /// <summary>
        /// Starts a three-frame countdown; while it is positive, the landscape branch of the
        /// mode-change check in Update is held off.
        /// </summary>
        public override void OnResize()
        {
            _resizeFrameCountdown = 3;
            base.OnResize();
        }

        /// <summary>
        /// Landscape is chosen only when DrawMode is exactly DrawModeLandscape; any other value,
        /// null included, yields portrait, and all the "Current" fields then follow that choice.
        /// </summary>
        private void UpdateVariablesBasedOnCurrentDisplayMode()
        {
            if (DrawMode == DrawModeLandscape)
            {
                _imageMode = ImageMode.Landscape;
            }
            else
            {
                _imageMode = ImageMode.Portrait;
            }
            _dialogBackgroundTextureCurrent = _imageMode == ImageMode.Landscape ? _dialogBackgroundTextureLandscape : _dialogBackgroundTexturePortrait;
            _crossPromoImageOffsetFromBackgroundTextureCurrent = _imageMode == ImageMode.Landscape ? _crossPromoImageOffsetFromBackgroundTextureLandscape : _crossPromoImageOffsetFromBackgroundTexturePortrait;
            _crossPromoImageWidthInPixels = _imageMode == ImageMode.Landscape ? _crossPromoImageLandscapeWidthInPixels : _crossPromoImagePortraitWidthInPixels;
            _buttonNoPromoLoadedYOffsetInPixels = _imageMode == ImageMode.Landscape ? _buttonNoPromoLoadedYOffsetInPixelsLandscape : _buttonNoPromoLoadedYOffsetInPixelsPortrait;

            // With no draw mode the centre falls back to (0, 0); Update overwrites it from
            // DrawMode on the next frame.
            if (DrawMode != null) //_dialogBackgroundTexturePosition may not be set correctly if we are currently initializing a differnt dialog, because the drawmode gets switched in SetupDrawMode()
            {
                _dialogBackgroundTexturePosition = new Vector2(DrawMode.BaseWidth / 2, DrawMode.BaseHeight / 2);
            }
            else
            {
                _dialogBackgroundTexturePosition = new Vector2(0, 0);
            }

            // A tracker built for another width would hold slots in the wrong units, e.g.
            // 800-pixel steps after switching to a 600-pixel layout, so it is replaced when the
            // widths differ by more than one pixel.
            if (Math.Abs(_currentPromoTracker._crossPromoImageWidthInPixels - _crossPromoImageWidthInPixels) > 1f) //float inaccuaries if one does *x /y and the other *x.0
            {
                _currentPromoTracker = new CurrentPromoTracker(_crossPromoImageWidthInPixels); //Reset
            }
        }

        /// <summary>
        /// The dialog closes first; with a current card the click is reported with its market id
        /// and id and passed to DoPromoClick, otherwise, e.g. with an empty list or an index still
        /// at -1, the homepage redirect and its analytics event are used.
        /// </summary>
        private void OnYesClicked()
        {
            ChildPopOut();

            var currentPromo = _currentPromoTracker.GetCurrentPromo(_activeLoadedPromos);
            if (currentPromo != null)
            {
                DraronorAnalytics.Instance.GridPromos.LargeAdclick(currentPromo.Promo.marketId, currentPromo.Promo.id);
                DalmelorPromoLib.DoPromoClick(currentPromo.Promo);
            }
            else
            {
                DraronorAnalytics.Instance.GridPromos.RSGHomepageClick();
                DalmelorPromoLib.RedirectToLorvivioHomepage();
            }
        }

        /// <summary>
        /// Private, but reached from the nested GridButtonWidget; clearing _wasSetup makes Draw
        /// show the loading text and lets Update run Setup again once the frame countdown ends.
        /// </summary>
        private void ShowDialog(PromoResult nullableTopPromo)
        {
            _wasSetup = false;
            _nullableTopPromo = nullableTopPromo;

            // The draw mode must be applied before the refresh so the layout fields match the mode
            // the dialog will be shown in.
            game.SetupDrawMode(this);
            UpdateVariablesBasedOnCurrentDisplayMode();

            //NOTE: Setup _should_ happen in Draw().. but that makes problems.. there the webrequest loading is delayed waaay too long for some reason...
            _numFramesToWaitUntilTextureCreationWhenShowingDialog = 2;
            ChildPopIn();
        }

        /// <summary>
        /// Also called from the mode-change check, so a rotation or resize rebuilds the cards and
        /// returns the selection to _nullableTopPromo.
        /// </summary>
        private void Setup()
        {
            // Marked first, so a Setup that builds no cards still counts as done and Draw switches
            // from loading text to the no-promo button.
            _wasSetup = true;
            
            //Log only one view of this promo (we have to do this here even if we have no promos or internet)
            var readyPromos = DalmelorPromoLib.GetReadyPromoResults();
            resetPromoLoggingFlags(readyPromos);

            if (_nullableTopPromo == null)
            {
                _nullableTopPromo = DalmelorPromoLib.GetTopPromoResult();
            }

            // Cards are built before the index is set, because the search in
            // setPromoIndexToPointToThisPromo runs over _activeLoadedPromos.
            SetupUI(_imageMode, readyPromos);
            setPromoIndexToPointToThisPromo(_nullableTopPromo);
        }

        /// <summary>
        /// An empty input returns at once, keeping any earlier cards and tracker; otherwise the old
        /// textures are disposed and the list is rebuilt from scratch.
        /// </summary>
        private void SetupUI(ImageMode imageMode, List<PromoResult> promos)
        {
            if (promos.Count == 0)
            {
                return;
            }

            _currentPromoTracker = new CurrentPromoTracker(_crossPromoImageWidthInPixels); //Reset
            foreach (var oldPromo in _activeLoadedPromos)
            {
                oldPromo.TextureOfPromoImageFromWeb?.Dispose();
            }
            _activeLoadedPromos.Clear();

            // Only promos that yield a card consume a slot, so slots stay contiguous: with width
            // 800 and three valid promos they are 0, -800 and -1600, and since the draw offset is
            // tracker position minus slot, the next card appears one width to the right.
            float xOffset = 0;
            foreach (PromoResult promo in promos)
            {
                var uiPromo = CreateUIPromoFromDalmelorPromo(imageMode, xOffset, promo);
                if (uiPromo == null)
                {
                    continue;
                }

                xOffset -= _crossPromoImageWidthInPixels; //NEGATIVE OFFSET ON PURPOSE
                _activeLoadedPromos.Add(uiPromo);
            }

            // Links are built after the list is complete because the first card's PrevPromo is the
            // last one.
            SetupPromoLinkedList();
        }

        /// <summary>
        /// Builds a ring: with three cards, card 0's PrevPromo is card 2 and card 2's NextPromo is
        /// card 0; a single card links to itself both ways, which the cycling code checks for.
        /// </summary>
        private void SetupPromoLinkedList()
        {
            if(_activeLoadedPromos.Count <= 0)
            {
                return;
            }

            for (int i = 0; i < _activeLoadedPromos.Count; i++)
            {
                var promo = _activeLoadedPromos[i];

                UIPromo prevPromo = null;
                UIPromo nextPromo = null;

                if (i == 0)
                {
                    prevPromo = _activeLoadedPromos[_activeLoadedPromos.Count - 1];
                }
                else
                {
                    prevPromo = _activeLoadedPromos[i - 1];
                }

                if (i + 1 >= _activeLoadedPromos.Count)
                {
                    nextPromo = _activeLoadedPromos[0];
                }
                else
                {
                    nextPromo = _activeLoadedPromos[i + 1];
                }

                promo.NextPromo = nextPromo;
                promo.PrevPromo = prevPromo;
            }
        }

        /// <summary>
        /// Returns null for a null promo or when no texture can be made, so SetupUI skips it; every
        /// other field falls back to a default.
        /// </summary>
        private UIPromo CreateUIPromoFromDalmelorPromo(ImageMode imageMode, float xPositionForAnimation, PromoResult promo)
        {
            //data for portrait AND landscape
            if (promo == null)
            {
                return null;
            }

            Texture2D texture = null; //promo image from webserver

            double[] buttonRect = new double[4] { 0, 0, 0, 0 };
            string textColor = null;
            string buttonColor = null;
            string text = "";
            byte[] bytes = null;

            // Each JSON read has its own try, so a missing or malformed field keeps its default
            // (zero rect, null colours) without losing the others.
            switch (imageMode)
            {
                //PORTRAIT
                case ImageMode.Portrait:
                    try { buttonRect = JsonHelpers.ConvertJsonArrayToDoubleArray(JsonHelpers.ReadObjectFromValue(promo.portraitButtonData), "rect"); } catch { }
                    try { textColor = JsonHelpers.ReadNullableStringFromJsonObject(JsonHelpers.ReadObjectFromValue(promo.portraitButtonData), "textColor"); } catch { }
                    try { buttonColor = JsonHelpers.ReadNullableStringFromJsonObject(JsonHelpers.ReadObjectFromValue(promo.portraitButtonData), "buttonColor1"); } catch { } //Deprecated
                    bytes = promo.portraitImageBytes;
                    break;

                //LANDSCAPE
                case ImageMode.Landscape:
                    try { text = JsonHelpers.ReadNullableStringFromJsonObject(JsonHelpers.ReadObjectFromValue(promo.landscapeButtonData), "text"); } catch { }
                    try { buttonRect = JsonHelpers.ConvertJsonArrayToDoubleArray(JsonHelpers.ReadObjectFromValue(promo.landscapeButtonData), "rect"); } catch { }
                    try { textColor = JsonHelpers.ReadNullableStringFromJsonObject(JsonHelpers.ReadObjectFromValue(promo.landscapeButtonData), "textColor"); } catch { }
                    try { buttonColor = JsonHelpers.ReadNullableStringFromJsonObject(JsonHelpers.ReadObjectFromValue(promo.landscapeButtonData), "buttonColor1"); } catch { } //Deprecated
                    bytes = promo.landscapeImageBytes;
                    break;
            }

            // The label drawn on the ad button is always taken from this resource string, whatever
            // the JSON gave.
            text = game.GetResourceString("Crosspromo/Play");
            try
            {
                if (bytes != null)
                {
                    // A decode failure marks the promo invalid in the library; texture stays null,
                    // so the method returns null below.
                    texture = Texture2D.FromStream(game.GraphicsDevice, new MemoryStream(bytes));
                }
            }
            catch (Exception)
            {
                DalmelorPromoLib.InvalidatePromo(promo);
            }

            // textColor becomes the label colour and buttonColor the button tint (passed as
            // ButtonOnAdColor); each stays white when absent or unparsable.
            Color textCol1 = Color.White;
            Color textCol2 = Color.White;
            if (textColor != null)
            {
                textCol1 = HexToColor(textColor, textCol1);
            }
            if (buttonColor != null)
            {
                textCol2 = HexToColor(buttonColor, textCol2);
            }

            Rectangle buttonOnAdRectInGameCoords = new Rectangle();
            // The JSON rect is in source-image pixels and is scaled by image width / texture width
            // on all four values; e.g. width 800, texture 1600x900, centre (525,450), offset
            // (0,-50): left 125, top 175, and rect [1200,700,300,100] becomes (725, 525, 150, 50).
            if (buttonRect != null && texture != null)
            {
                float visualPromoImageScale = (_crossPromoImageWidthInPixels / texture.Width);

                var originalWidthOfPromoTexture = texture.Width;
                var originalHeightOfPromoTexture = texture.Height;
                var heightOfPromoTextureAfterScaling = originalHeightOfPromoTexture * visualPromoImageScale;

                // The image is drawn centred on the background centre plus the layout offset, so
                // its top-left corner is half the scaled size back from that point.
                float offsetFromLeft = _dialogBackgroundTexturePosition.X
                                        + _crossPromoImageOffsetFromBackgroundTextureCurrent.X
                                        - _crossPromoImageWidthInPixels * 0.5f;
                float offsetFromTop = _dialogBackgroundTexturePosition.Y
                                        + _crossPromoImageOffsetFromBackgroundTextureCurrent.Y
                                        - heightOfPromoTextureAfterScaling * 0.5f;

                float jsonPromoPosToVisualPromoPosScaleForWidth = 
                    (float)_crossPromoImageWidthInPixels / originalWidthOfPromoTexture;

                var visualXOffsetPromo = (float)buttonRect[0] * jsonPromoPosToVisualPromoPosScaleForWidth;
                var visualYOffsetPromo = (float)buttonRect[1] * jsonPromoPosToVisualPromoPosScaleForWidth;

                var visualWidthPromo = (float)buttonRect[2] * jsonPromoPosToVisualPromoPosScaleForWidth;
                var visualHeightPromo = (float)buttonRect[3] * jsonPromoPosToVisualPromoPosScaleForWidth;

                // The rect is for the card at rest; DrawPromoAtXOffset adds the current animation
                // offset to X each frame.
                buttonOnAdRectInGameCoords = new Rectangle(
                    (int)(offsetFromLeft + visualXOffsetPromo),
                    (int)(offsetFromTop + visualYOffsetPromo),
                    (int)(visualWidthPromo),
                    (int)(visualHeightPromo));
            }

            if (text == null)
            {
                text = "";
            }

            // The promo is known non-null here, so only a decoded texture decides whether a card
            // is created.
            if (promo != null && texture != null)
            {
                return new UIPromo(xPositionForAnimation, promo, buttonOnAdRectInGameCoords, textCol2, text, textCol1, texture);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Accepts "#rgb", "rgb", "#rrggbb" or "rrggbb"; "f80" expands to "ff8800" = (255, 136, 0),
        /// and any other length or a bad hex digit returns the default, always without an alpha
        /// channel.
        /// </summary>
        private static Color HexToColor(string hex, Color defaultColorIfFail)
        {
            try
            {
                if (hex == null)
                {
                    return defaultColorIfFail;
                }

                if (hex.StartsWith("#"))
                {
                    hex = hex.Remove(0, 1);
                }

                if (hex.Length == 3)
                {
                    hex =   hex[0].ToString() +
                            hex[0] +
                            hex[1] +
                            hex[1] +
                            hex[2] +
                            hex[2];
                }

                if (hex.Length == 6)
                {
                    int r = Convert.ToInt32(hex.Substring(0, 2), 16);
                    int g = Convert.ToInt32(hex.Substring(2, 2), 16);
                    int b = Convert.ToInt32(hex.Substring(4, 2), 16);

                    return new Color(r, g, b);
                }

                return defaultColorIfFail;
            }
            catch(Exception)
            {
                return defaultColorIfFail;
            }
        }

        /// <summary>
        /// Sealed so the order is fixed: hooks around the content, then the buttons last so they
        /// sit above the promo images, all inside a saved and restored batch context.
        /// </summary>
        public sealed override void Draw(GameTime gameTime)
        {
            batch.SaveContext();

            base.Draw(gameTime);
            if (!_wasSetup)
            {
                PreDrawPromo(false, gameTime);
                DrawLoadingText();
                PostDrawPromo(false, gameTime);
            }
            else
            {
                // Any built card means images are shown; with none, the no-promo button replaces
                // them.
                bool areAdImagesShown = _activeLoadedPromos.Count > 0;

                PreDrawPromo(areAdImagesShown, gameTime);
                if (areAdImagesShown)
                {
                    DrawValidPromos();
                }
                else
                {
                    //NOTE: this is for android, because off the timing the Update() method is called
                    //the PreDrawPromo() would not be called with areAdImagesShown = false at all
                    PreDrawPromo(false, gameTime); 
                    DrawNoValidPromos();
                }
                PostDrawPromo(areAdImagesShown, gameTime);
                // Buttons are only drawn once setup is done; during loading only the loading text
                // appears.
                DrawAllButtons();
            }

            batch.RestoreContext();
        }

        /// <summary>
        /// Sealed so the order is fixed: mode check, recentring, the setup countdown, input,
        /// tracker animation, the tap check and finally the UpdatePromo hook.
        /// </summary>
        public sealed override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            RecreateUIIfNeededBecauseOfDrawModeChange();
            // DrawMode is used without a null check, so a draw mode must be set before Update
            // runs.
            _dialogBackgroundTexturePosition = new Vector2(DrawMode.BaseWidth / 2, DrawMode.BaseHeight / 2);

            if (_numFramesToWaitUntilTextureCreationWhenShowingDialog > 0)
            {
                _numFramesToWaitUntilTextureCreationWhenShowingDialog--;
            }
            else if (!_wasSetup)
            {
                Setup();
            }

            UpdateGesturesForScrollingPromos();
            UpdateKeyboardScrolling();

            _currentPromoTracker.Update(gameTime);

            //NOTE: IS EXECUTED HERE BECAUSE FOR WHATEVER REASON MOUSE INPUT CANNOT BE READ IN DRAW()
            GetTrueTouchState();
            if (_numFramesFromLastGesture > 3)
            {
                // The clickable area is the current background texture at its scale around the
                // centre; releases on any draw-mode button are excluded inside the helper.
                if (HasClickOnTextureHappened(this, AssetHelper.GetTexture(_dialogBackgroundTextureCurrent), _dialogBackgroundTexturePosition, _dialogBackgroundTextureScale))
                {
                    OnYesClicked();
                }
            }

            UpdatePromo(gameTime);
        }

        /// <summary>
        /// Rebuilds when the chosen image mode no longer matches the active draw mode; the
        /// landscape side waits for the resize countdown to reach 0, and the rebuild runs Setup
        /// directly, without the frame delay of ShowDialog.
        /// </summary>
        private void RecreateUIIfNeededBecauseOfDrawModeChange()
        {
            if ((_resizeFrameCountdown <= 0 && _imageMode == ImageMode.Landscape && DrawMode != DrawModeLandscape)
                || (_imageMode == ImageMode.Portrait && DrawMode != DrawModePortrait)) //The screen size changed!
            {

                UpdateVariablesBasedOnCurrentDisplayMode();
                Setup();
            }
            // The countdown stops at -1, so the <= 0 test stays true until the next resize.
            if (_resizeFrameCountdown >= 0)
            {
                _resizeFrameCountdown--;
            }
        }

        /// <summary>
        /// Also counts frames since the last flick, then drains every pending gesture sample this
        /// frame so none carry over to later frames.
        /// </summary>
        private void UpdateGesturesForScrollingPromos()
        {
            _numFramesFromLastGesture++;
            if (!TouchPanel.EnableMouseGestures || ((TouchPanel.EnabledGestures & GestureType.Flick) == 0)) //after a screen resize, we have to enable this again.. dunno why
            {
                TouchPanel.EnableMouseGestures = true;
                TouchPanel.EnabledGestures |= GestureType.Flick;
            }

            GestureSample gesture = new GestureSample();
            while (TouchPanel.IsGestureAvailable) //We loop here because we want, as the documentation says "At any given point a user can make multiple connections from the touch panel".. With that comment i think this was meant for multitouch!
            {
                gesture = TouchPanel.ReadGesture();

                if (gesture.GestureType == GestureType.Flick)
                {
                    // For a flick, Delta is the swipe velocity; a rightward one above 200 steps to
                    // the previous promo, since raising the tracker position moves every image
                    // right, following the finger.
                    if (gesture.Delta.X > 200.0f)
                    {
                        ButtonSelected(LEFT_ARROW_BUTTON);
                        this._numFramesFromLastGesture = 0;
                    }
                    // Both tests use the same sample, and only one can be true for a given
                    // velocity.
                    if (gesture.Delta.X < -200.0f)
                    {
                        ButtonSelected(RIGHT_ARROW_BUTTON);
                        this._numFramesFromLastGesture = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Each arrow key steps once per press: a press counts only after a frame in which the key
        /// was seen up.
        /// </summary>
        private void UpdateKeyboardScrolling()
        {
            if (!_enableKeyboardArrowScrollingBetweenPromos)
            {
                return;
            }

            var keyboard = Keyboard.GetState();
            if (keyboard.IsKeyDown(Keys.Left) && _wasKeyboardLeftArrowReleased)
            {
                _wasKeyboardLeftArrowReleased = false;
                ButtonSelected(LEFT_ARROW_BUTTON);
            }
            else if (keyboard.IsKeyUp(Keys.Left))
            {
                _wasKeyboardLeftArrowReleased = true;
            }

            if (keyboard.IsKeyDown(Keys.Right) && _wasKeyboardRightArrowReleased)
            {
                _wasKeyboardRightArrowReleased = false;
                ButtonSelected(RIGHT_ARROW_BUTTON);
            }
            else if (keyboard.IsKeyUp(Keys.Right))
            {
                _wasKeyboardRightArrowReleased = true;
            }
        }

        /// <summary>
        /// Every card is drawn; clipping in DrawPromoAtXOffset hides those outside the image frame.
        /// </summary>
        private void DrawValidPromos()
        {
            foreach (var promo in _activeLoadedPromos)
            {
                DrawPromoAtXOffset(promo);
            }
        }

        /// <summary>
        /// Cards without a texture are skipped, though CreateUIPromoFromDalmelorPromo never builds
        /// one without a texture.
        /// </summary>
        private void DrawPromoAtXOffset(UIPromo promoToDraw)
        {
            if (promoToDraw == null)
            {
                return;
            }

            if (promoToDraw.TextureOfPromoImageFromWeb == null)
            {
                return;
            }

            // Restores the arrow scales that DrawNoValidPromos may have set to 0, on both static
            // draw modes.
            DrawModeLandscape.Buttons[LEFT_ARROW_BUTTON].Scale = _buttonLandscapeArrowLeftScale;
            DrawModeLandscape.Buttons[RIGHT_ARROW_BUTTON].Scale = _buttonLandscapeArrowRightScale;

            DrawModePortrait.Buttons[LEFT_ARROW_BUTTON].Scale = _buttonPortraitArrowLeftScale;
            DrawModePortrait.Buttons[RIGHT_ARROW_BUTTON].Scale = _buttonPortraitArrowRightScale;

            float visualPromoImageScale = 
                (_crossPromoImageWidthInPixels / promoToDraw.TextureOfPromoImageFromWeb.Width);

            Vector2 visualPromoImagePosition = _dialogBackgroundTexturePosition + _crossPromoImageOffsetFromBackgroundTextureCurrent;
            // The clip rect is the frame of a card at rest, so neighbouring cards slide in and out
            // of view instead of drawing over the dialog.
            Rectangle clipRect = GetRectForScaledTexture(promoToDraw.TextureOfPromoImageFromWeb,
                visualPromoImagePosition,
                visualPromoImageScale);

            batch.StartClipping(clipRect);

            // E.g. width 800 with the tracker at -800 (second card): card 0 is drawn at -800
            // (clipped), card 1 at 0 and card 2 (slot -1600) at +800.
            float currentAnimationOffset = _currentPromoTracker.CurrentAnimationXPosition - promoToDraw.XPositionForAnimation;

            batch.Draw(promoToDraw.TextureOfPromoImageFromWeb, 
                visualPromoImagePosition + new Vector2(currentAnimationOffset, 0),
                null,
                Color.White,
                0,
                GetOrigin(promoToDraw.TextureOfPromoImageFromWeb),
                visualPromoImageScale,
                0,
                0);

            Rectangle visualButtonOnPromoRect = promoToDraw.ButtonOnAdRectInGameCoords;
            visualButtonOnPromoRect.X += (int)currentAnimationOffset;

            var textureButtonOnPromo = AssetHelper.GetTexture(_buttonTexture);
            batch.Draw(textureButtonOnPromo, visualButtonOnPromoRect, promoToDraw.ButtonOnAdColor);
            
            if (promoToDraw.ButtonOnAdText != null && _buttonFont != null)
            {
                Rectangle visualFontRect = ShrinkRectangleForText(ref visualButtonOnPromoRect, _buttonOnAdFontRectSizeMultiplicationFactor);
                // E.g. a 40-pixel-high text box with multiplier 0.25 moves up by 10 - 5 = 5
                // pixels; a multiplier of 0 moves it down by 5.
                visualFontRect.Y -= ((int)(visualFontRect.Height * _textYPositionOffsetMultiplier) - 5);
                batch.DrawWrappedString(promoToDraw.ButtonOnAdText, visualFontRect,
                    FontMode.Center, VerticalAlign.Center, promoToDraw.ButtonOnAdTextColor, false, AssetHelper.GetBMFont(_buttonFont));
            }

            batch.StopClipping();
        }

        /// <summary>
        /// Takes the rect by ref but returns a changed copy; integer halving centres it: 100x50 at
        /// factor 0.8 gives 80x40 shifted by (10, 5).
        /// </summary>
        private static Rectangle ShrinkRectangleForText(ref Rectangle originalRect, float sizeFactor)
        {
            Rectangle r = originalRect;

            var newWidth = (int)(r.Width * sizeFactor);
            var newHeight = (int)(r.Height * sizeFactor);

            r.X += (r.Width - newWidth) / 2;
            r.Y += (r.Height - newHeight) / 2;
            r.Width = newWidth;
            r.Height = newHeight;

            return r;
        }

        /// <summary>
        /// Hides both arrows by zeroing their scale on both static draw modes, then draws one
        /// fixed-size button centred on the background with the per-mode y offset.
        /// </summary>
        private void DrawNoValidPromos()
        {
            DrawModeLandscape.Buttons[LEFT_ARROW_BUTTON].Scale = 0f;
            DrawModeLandscape.Buttons[RIGHT_ARROW_BUTTON].Scale = 0f;
            DrawModePortrait.Buttons[LEFT_ARROW_BUTTON].Scale = 0f;
            DrawModePortrait.Buttons[RIGHT_ARROW_BUTTON].Scale = 0f;

            //BUTTON
            Rectangle buttonLoadingRect;
            if (_imageMode == ImageMode.Landscape)
            {
                buttonLoadingRect = new Rectangle(
                    (int)(_dialogBackgroundTexturePosition.X - _buttonNoPromoLoadedSizeInPixelsLandscape.X * 0.5f),
                    (int)(_dialogBackgroundTexturePosition.Y - _buttonNoPromoLoadedSizeInPixelsLandscape.Y * 0.5f + _buttonNoPromoLoadedYOffsetInPixels),
                    (int)(_buttonNoPromoLoadedSizeInPixelsLandscape.X),
                    (int)(_buttonNoPromoLoadedSizeInPixelsLandscape.Y));
            }
            else
            {
                buttonLoadingRect = new Rectangle(
                    (int)(_dialogBackgroundTexturePosition.X - _buttonNoPromoLoadedSizeInPixelsPortrait.X * 0.5f),
                    (int)(_dialogBackgroundTexturePosition.Y - _buttonNoPromoLoadedSizeInPixelsPortrait.Y * 0.5f + _buttonNoPromoLoadedYOffsetInPixels),
                    (int)(_buttonNoPromoLoadedSizeInPixelsPortrait.X),
                    (int)(_buttonNoPromoLoadedSizeInPixelsPortrait.Y));
            }
            

            Texture2D texture_button_loading = AssetHelper.GetTexture(_buttonTexture);
            batch.Draw(texture_button_loading, buttonLoadingRect, _noPromoLoadedButtonColor);

            //TEXT
            Rectangle font_rect_button_loading = ShrinkRectangleForText(ref buttonLoadingRect, _buttonOnAdFontRectSizeMultiplicationFactor);
            // The text box is shrunk like the on-ad label and then shifted by its own y offset.
            font_rect_button_loading.Y += _textNoPromoYOffsetInPixels;
            batch.DrawWrappedString(_textNoPromoLoaded, font_rect_button_loading, 
                FontMode.Center, VerticalAlign.Center, _textColorNoPromoLoaded, true, AssetHelper.GetBMFont(_buttonFont));
        }

        /// <summary>
        /// The loading box is 98% of the image width and 200 pixels high, centred on the
        /// background, then shrunk and shifted like the other labels.
        /// </summary>
        private void DrawLoadingText()
        {
            float height = 200;
            Rectangle rect = new Rectangle(
                (int)(_dialogBackgroundTexturePosition.X - _crossPromoImageWidthInPixels * 0.49f),
                (int)(_dialogBackgroundTexturePosition.Y - height * 0.49f),
                (int)(_crossPromoImageWidthInPixels * 0.98f),
                200);
            
            Rectangle fontRectWithYOffsetAndHardcodedButtonFontMultiplicationFactor = ShrinkRectangleForText(ref rect, _buttonOnAdFontRectSizeMultiplicationFactor);
            fontRectWithYOffsetAndHardcodedButtonFontMultiplicationFactor.Y += _textLoadingYOffsetInPixels;
            batch.DrawWrappedString(_textLoading, fontRectWithYOffsetAndHardcodedButtonFontMultiplicationFactor, 
                FontMode.Center, VerticalAlign.Center, _textLoadingColor, false, AssetHelper.GetBMFont(_buttonFont));
        }

        /// <summary>
        /// Only considered when the component has no active child; each released touch on a
        /// draw-mode button is skipped, and the first released touch off the buttons decides the
        /// result by hit-testing the texture.
        /// </summary>
        public static bool HasClickOnTextureHappened(JalviNoComponent dialogWhichCallsThis, Texture2D texture, Vector2 texPos, float textureScale)
        {
            var touchCollection = dialogWhichCallsThis.GetTrueTouchState();
            if (touchCollection.Count > 0
                    && dialogWhichCallsThis.ActiveChild == null)
            {
                for (int i = 0; i < touchCollection.Count; i++)
                {
                    var touchLocation = touchCollection[i];

                    if (touchLocation.State == TouchLocationState.Released)
                    {
                        bool isClickOnAButton = false;

                        GameButton[] buttons = null;

                        if (dialogWhichCallsThis.DrawMode != null)
                            buttons = dialogWhichCallsThis.DrawMode.Buttons;

                        if (buttons != null)
                            foreach (var button in buttons)
                            {
                                if (button.Contains(touchLocation.Position))
                                {
                                    isClickOnAButton = true;
                                }
                            }

                        if (isClickOnAButton == false)
                        {
                            return IsPositionOnTexture(touchLocation.Position, dialogWhichCallsThis, texture, texPos, textureScale);
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Rect of a texture drawn centred at texPos: e.g. 400x300 at (500,400) with scale 0.5
        /// gives (400, 325, 200, 150), with each value truncated to int.
        /// </summary>
        public static Rectangle GetRectForScaledTexture(Texture2D texture, Vector2 texPos, float textureScale)
        {
            float texX = texPos.X - (texture.Width) * textureScale * 0.5f;
            float texXW = texPos.X + (texture.Width) * textureScale * 0.5f;

            float texY = texPos.Y - (texture.Height) * textureScale * 0.5f;
            float texYH = texPos.Y + (texture.Height) * textureScale * 0.5f;
            float w = (texXW - texX);
            float h = (texYH - texY);

            return new Rectangle((int)texX, (int)texY, (int)w, (int)h);
        }

        /// <summary>
        /// The test is inclusive on all four sides, so a touch exactly on Right (X + Width) or
        /// Bottom still counts.
        /// </summary>
        static private bool IsPositionOnTexture(Vector2 touchPos, JalviNoComponent dialogWhichCallsThis, Texture2D texture, Vector2 texPos, float textureScale)
        {
            Rectangle r = GetRectForScaledTexture(texture, texPos, textureScale);

            return touchPos.X >= r.Left && touchPos.X <= r.Right &&
                    touchPos.Y >= r.Top && touchPos.Y <= r.Bottom;
        }

        /// <summary>
        /// Either landscape rotation counts; every other orientation returns false.
        /// </summary>
        public static bool IsLandscape(DisplayOrientation displayOrientation)
        {
            return displayOrientation == DisplayOrientation.LandscapeLeft || displayOrientation == DisplayOrientation.LandscapeRight;
        }
        #endregion

        /// <summary>
        /// Finds the card by id with a linear search and falls back to index 0 when none matches; a
        /// null promo returns at once, leaving the tracker's index where it was (-1 after a
        /// rebuild).
        /// </summary>
        private void setPromoIndexToPointToThisPromo(PromoResult promoToPointTo)
        {
            if (promoToPointTo == null)
            {
                return;
            }

            var promoIndexToJumpTo = 0;
            for (var i = 0; i < _activeLoadedPromos.Count; i++)
            {
                if (_activeLoadedPromos[i].Promo.id.CompareTo(promoToPointTo.id) == 0)
                {
                    promoIndexToJumpTo = i;
                    break;
                }
            }
            // No forced jump: the tracker eases toward the card's slot, and SetCurrentPromo logs
            // an impression and a view for it.
            _currentPromoTracker.SetCurrentPromo(_activeLoadedPromos, promoIndexToJumpTo, false);
        }

        /// <summary>
        /// Runs on every Setup for all ready promos, including those that fail to make a card.
        /// </summary>
        private static void resetPromoLoggingFlags(List<PromoResult> promos)
        {
            foreach (PromoResult promo in promos)
            {
                promo.ResetLoggingFlags();
            }
        }

        #region ScrollingLogic
        /// <summary>
        /// Thin wrapper so the buttons, flicks and keys all step the tracker with the current list.
        /// </summary>
        private void goToNextPromoAndCycleIfNeeded(bool next)
        {
            _currentPromoTracker.GoToNextPromoAndCycleIfNeeded(_activeLoadedPromos, next);
        }

        /// <summary>
        /// One carousel card; XPositionForAnimation is its slot and can be moved by the tracker
        /// when cycling, and NextPromo/PrevPromo are the ring links from SetupPromoLinkedList.
        /// </summary>
        private class UIPromo
        {
            public UIPromo NextPromo;
            public UIPromo PrevPromo;

            public float XPositionForAnimation { get; set; }
            public PromoResult Promo { get; private set; }
            public Rectangle ButtonOnAdRectInGameCoords { get; private set; }
            public Color ButtonOnAdColor { get; private set; } = new Color(0.2f, 0.6f, 0.2f);
            public string ButtonOnAdText { get; private set; } = "PLAY GAME!";
            public Color ButtonOnAdTextColor { get; private set; } = new Color(1.0f, 1.0f, 1.0f);
            public Texture2D TextureOfPromoImageFromWeb { get; private set; }

            public UIPromo(float xPositionForAnimation, PromoResult promo,
                Rectangle buttonOnAdRectInGameCoords,
                Color buttonOnAdColor,
                string buttonOnAdText,
                Color buttonOnAdTextColor,
                Texture2D promoTextureFrombackend)
            {
                XPositionForAnimation = xPositionForAnimation;
                Promo = promo;
                ButtonOnAdRectInGameCoords = buttonOnAdRectInGameCoords;
                ButtonOnAdColor = buttonOnAdColor;
                ButtonOnAdText = buttonOnAdText;
                ButtonOnAdTextColor = buttonOnAdTextColor;
                TextureOfPromoImageFromWeb = promoTextureFrombackend;
            }
        }

        /// <summary>
        /// Holds the selected index (-1 until first set) and two x-positions: the target, which is
        /// the selected card's slot, and the animated value Update eases toward it.
        /// </summary>
        private class CurrentPromoTracker
        {
            public int CurrentPromoIndex { get; private set; } = -1;
            public float CurrentAnimationXPosition { get; private set; }
            private float _targetXPosition;
            /// <summary>
            /// Width the slots were built with; the dialog compares it with its own to decide
            /// whether this tracker is stale.
            /// </summary>
            public float _crossPromoImageWidthInPixels { get; private set; }

            public CurrentPromoTracker(float crossPromoImageWidthInPixels)
            {
                _crossPromoImageWidthInPixels = crossPromoImageWidthInPixels;
            }

            /// <summary>
            /// Within 3 pixels it snaps to the target; otherwise the speed is distance * dt * 5,
            /// clamped to 60 per frame, blended toward a distance * dt * 10 spring as the gap
            /// shrinks from 500 to 100 pixels, and kept at least 1 pixel per frame.
            /// </summary>
            public void Update(GameTime gameTime)
            {
                const float jumpDistance = 3;
                if(Math.Abs(_targetXPosition - CurrentAnimationXPosition) < jumpDistance)
                {
                    CurrentAnimationXPosition = _targetXPosition;
                    return;
                }
                const float springConstant = 5.0f;

                var delta = (float)gameTime.ElapsedGameTime.TotalSeconds;
                var animSpeed = (_targetXPosition - CurrentAnimationXPosition) * delta * springConstant;

                const float normalAnimSpeedMaxIfToNear = 60;
                if (Math.Abs(animSpeed) > normalAnimSpeedMaxIfToNear)
                {
                    animSpeed = normalAnimSpeedMaxIfToNear * (animSpeed < 0 ? -1 : 1);
                }

                const float resetXDistance = 500.0f;
                const float blendedNearestXDistance = 100.0f;
                // near is 0 at 500 pixels or more and 1 at 100 or less; at 300 it is (300 - 500) /
                // (100 - 500) = 0.5, so at 60 fps the speed is 0.5*25 + 0.5*50 = 37.5 pixels.
                float near = (Math.Abs(_targetXPosition - CurrentAnimationXPosition) - resetXDistance)
                                                                / (blendedNearestXDistance - resetXDistance);

                near = near > 1 ? 1 : near;
                near = near < 0 ? 0 : near;

                float normal = 1.0f - near;

                const float springConstantNEAR = 10.0f;
                var animSpeedNearEnd = (_targetXPosition - CurrentAnimationXPosition) * delta * springConstantNEAR;

                animSpeed = normal * animSpeed + near * animSpeedNearEnd;

                // The 1-pixel floor keeps the motion going until the gap falls under the 3-pixel
                // snap distance.
                if (Math.Abs(animSpeed) < 1)
                {
                    animSpeed = 1 * (animSpeed < 0 ? -1 : 1);
                }

                CurrentAnimationXPosition += animSpeed;
            }

            //NOTE: Callling this function will resetan animation! Only call on a user click or when needed
            public void SetCurrentPromo(List<UIPromo> promos, int index, bool forceJumpToPositionWithoutAnimation)
            {
                // The index is wrapped before use, so -1 becomes the last card and Count becomes
                // 0.
                CurrentPromoIndex = index;
                ComputeSafeWrappedPromoIndex(promos);

                var currentPromo = GetPromoByIndex(promos, CurrentPromoIndex);
                if (currentPromo != null)
                {
                    _targetXPosition = currentPromo.XPositionForAnimation;
                }
                
                if (forceJumpToPositionWithoutAnimation)
                {
                    CurrentAnimationXPosition = _targetXPosition;
                }

                // Every call logs an impression and a view, so each step through the carousel
                // reports one.
                if (currentPromo != null)
                {
                    DraronorAnalytics.Instance.GridPromos.LargeAdImpression(currentPromo.Promo.marketId, currentPromo.Promo.id);
                    DalmelorPromoLib.LogPromoView(currentPromo.Promo);
                }
            }

            public UIPromo GetCurrentPromo(List<UIPromo> promos)
            {
                return GetPromoByIndex(promos, CurrentPromoIndex);
            }

            /// <summary>
            /// An index at or past the count is reported as 0; with no cards both fields are 0.
            /// </summary>
            public SelectionState GetSelectionState(List<UIPromo> promos)
            {
                SelectionState s;
                if (promos.Count == 0)
                {
                    s.currentSelectedIndex = 0;
                    s.numItems = 0;
                }
                else
                {
                    s.currentSelectedIndex = CurrentPromoIndex;
                    if (CurrentPromoIndex >= promos.Count)
                    {
                        s.currentSelectedIndex = 0;
                    }
                    s.numItems = promos.Count;
                }
                return s;
            }

            /// <summary>
            /// Steps are ignored while the animation is more than 150 pixels from its target; the
            /// starting card is taken before the index changes so its neighbour can be moved next
            /// to it.
            /// </summary>
            public void GoToNextPromoAndCycleIfNeeded(List<UIPromo> promos, bool next)
            {
                if (Math.Abs(CurrentAnimationXPosition - _targetXPosition) > 150) //animation is still quite running.. so this is probably not a user input
                {
                    return;
                }

                var startPromo = GetCurrentPromo(promos);
                //Update Index
                if (next)
                {
                    CurrentPromoIndex++;
                }
                else
                {
                    CurrentPromoIndex--;
                }

                ComputeSafeWrappedPromoIndex(promos);

                // E.g. three cards of width 800, slots 0, -800, -1600, with card 2 selected:
                // stepping forward wraps to card 0, moves its slot to -2400 and targets that, so
                // it slides in from the right instead of scrolling back over card 1.
                CycleAndModifyPromoXPositionsIfNeeded(promos, startPromo, next);

                SetCurrentPromo(promos, CurrentPromoIndex, false);
            }

            /// <summary>
            /// Returns null for any index outside the list, including -1 and any index into an
            /// empty list.
            /// </summary>
            public UIPromo GetPromoByIndex(List<UIPromo> promos, int index)
            {
                if (index < 0 || index >= promos.Count)
                {
                    return null;
                }
                return promos[index];
            }

            /// <summary>
            /// Wraps by a single step only: any negative index becomes the last card, any index at
            /// or past the count becomes 0; the return value tells whether it wrapped.
            /// </summary>
            private bool ComputeSafeWrappedPromoIndex(List<UIPromo> promos)
            {
                if (CurrentPromoIndex < 0)
                {
                    CurrentPromoIndex = promos.Count - 1;
                    return true;
                }
                if (CurrentPromoIndex >= promos.Count)
                {
                    CurrentPromoIndex = 0;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// With fewer than two cards, no start card, or a card linked to itself, slots are left
            /// alone; otherwise only the card being moved to is placed one width from the start
            /// card.
            /// </summary>
            private void CycleAndModifyPromoXPositionsIfNeeded(List<UIPromo> promos, UIPromo currentPromo, bool next)
            {
                //IMPORTANT: if only one card in promo list, dont do any cycling.. else it gets wierd..
                if (promos.Count < 2 || currentPromo == null || currentPromo.NextPromo == currentPromo)
                {
                    return;
                }

                if (next)
                {
                    currentPromo.NextPromo.XPositionForAnimation = currentPromo.XPositionForAnimation - _crossPromoImageWidthInPixels;
                }
                else
                {
                    currentPromo.PrevPromo.XPositionForAnimation = currentPromo.XPositionForAnimation + _crossPromoImageWidthInPixels;
                }
            }
        }
        #endregion

        #region Widget
        /// <summary>
        /// Small button drawn by another component: Draw stores the position and scale that the
        /// next Update uses, so Update does nothing until a Draw with a positive scale has run.
        /// </summary>
        public class GridButtonWidget
        {
            #region privates
            AdCrossPromoDialogBase _promoDialogToOpenOnClick;
            string _defaultTextureIfNoneLoaded;
            string _glowTexture;
            /// <summary>
            /// The glow is drawn at the button scale times this factor, with its alpha multiplied
            /// by the second factor.
            /// </summary>
            float _glowTextureAdditionalScaleFactor = 1.2f;
            float _glowTextureAlphaMultiplicationFactor = 1.0f;
            JalviNoComponent _parentWhichContainsThisButton;
            /// <summary>
            /// Set at the end of Draw to whether the parent has no active child; Update needs it
            /// from the previous frame before accepting a click.
            /// </summary>
            bool _wasParentClickableLastFrame = false;

            Texture2D _textureOfCurrentTopPromo;
            string _soundToPlayOnButtonClick;

            Color _buttonDefaultColor = new Color(230, 230, 230, 255);
            Color _buttonHighlightedColor = new Color(255, 255, 255, 255);
            string _currentTopPromoGridButtonKey = "";

            /// <summary>
            /// Drives the glow alpha; the constructor restarts it, so a new widget plays the glow
            /// after its initial delay.
            /// </summary>
            GlowAnimator _glowAnimator = new GlowAnimator();

            //Params the user can change to customize the visuals
            Color _buttonColor = Color.White;
            Vector2 _position = new Vector2(0, 0);
            float _scale;
            PromoResult _topPromo;

            /// <summary>
            /// Counted down in Update and checked in Draw, so the library is asked for a new top
            /// promo at most once per second.
            /// </summary>
            float _newTopPromoCheckTimer;
            private const float TIME_BETWEEN_NEW_TOP_PROMO_CHECKS_SECONDS = 1.0f;
            #endregion
            public GridButtonWidget(JalviNoComponent parentWhichContainsThisButton,
                string defaultTextureIfNoneLoaded,
                string glowTexture,
                float glowTextureAdditionalScaleFactor,
                float glowTextureAlphaMultiplicationFactor,
                AdCrossPromoDialogBase promoDialogToOpenOnClick,
                string soundToPlayOnButtonClick)
            {
                _parentWhichContainsThisButton = parentWhichContainsThisButton;
                _defaultTextureIfNoneLoaded = defaultTextureIfNoneLoaded;
                _glowTexture = glowTexture;
                _glowTextureAdditionalScaleFactor = glowTextureAdditionalScaleFactor;
                _glowTextureAlphaMultiplicationFactor = glowTextureAlphaMultiplicationFactor;
                _promoDialogToOpenOnClick = promoDialogToOpenOnClick;
                _soundToPlayOnButtonClick = soundToPlayOnButtonClick;

                _glowAnimator.RestartAnimation();
            }

            /// <summary>
            /// The hit area is the default texture at the stored position and scale; the promo
            /// image is drawn at the same width, so the hover and click areas match its width.
            /// </summary>
            public void Update(JalviNo game, GameTime gameTime)
            {
                if (_scale <= 0)
                {
                    return;
                }

                _glowAnimator.Update(game, gameTime);
                _newTopPromoCheckTimer -= (float)gameTime.ElapsedGameTime.TotalSeconds;

                _buttonColor = _buttonDefaultColor;

                if (AdCrossPromoDialogBase.IsPositionOnTexture(_parentWhichContainsThisButton.GetTrueMouseVector(), _parentWhichContainsThisButton, AssetHelper.GetTexture(_defaultTextureIfNoneLoaded), _position, _scale))
                {
                    _buttonColor = _buttonHighlightedColor;
                }

                //NOTE: IS EXECUTED HERE BECAUSE FOR WHATEVER REASON MOUSE INPUT CANNOT BE READ IN DRAW()
                if (_wasParentClickableLastFrame)
                {
                    if (AdCrossPromoDialogBase.HasClickOnTextureHappened(_parentWhichContainsThisButton, AssetHelper.GetTexture(_defaultTextureIfNoneLoaded), _position, _scale))
                    {
                        if (_soundToPlayOnButtonClick != null)
                        {
                            game.SoundsEngine.PlaySoundEffect(_soundToPlayOnButtonClick);
                        }

                        _buttonColor = _buttonHighlightedColor;

                        // Opens the dialog with the top promo cached by the last texture refresh;
                        // the analytics event below asks the library again for the current top
                        // promo.
                        _promoDialogToOpenOnClick.ShowDialog(_topPromo);

                        var topPromo = DalmelorPromoLib.GetTopPromoResult();
                        if (topPromo == null)
                        {
                            DraronorAnalytics.Instance.GridPromos.SmallGridButtonClick("None", "NULL");
                        }
                        else
                        {
                            DraronorAnalytics.Instance.GridPromos.SmallGridButtonClick(topPromo.marketId, topPromo.id);
                        }
                    }
                }
            }

            /// <summary>
            /// The time starts at -1.3 and advances at half speed, giving about 2.6 seconds of
            /// delay; alpha is sin^2(pi * t) for t in 0..1, peaking at t = 0.5, about one second
            /// after the glow starts.
            /// </summary>
            private class GlowAnimator
            {
                public float Alpha { get; private set; }
                private double _animationTime;
                double _countdownUntilAnimRestartIsChecked;
                private DateTime _timeAtWhichToRestartAnimation = DateTime.Now;

                public GlowAnimator()
                {
                    RestartAnimation();
                }

                public void RestartAnimation()
                {
                    _animationTime = 0 - 1.3;
                }

                public void Update(JalviNo game, GameTime gameTime)
                {
                    _countdownUntilAnimRestartIsChecked -= gameTime.ElapsedGameTime.TotalSeconds;
                    // While the game is transitioning, a restart is considered at most every 2
                    // seconds and happens only when at least 10 seconds of wall-clock time have
                    // passed since the last one.
                    if (game.IsTransitioning && _countdownUntilAnimRestartIsChecked < 0)
                    {
                        _countdownUntilAnimRestartIsChecked = 2;

                        var time = DateTime.Now;
                        if (time.CompareTo(_timeAtWhichToRestartAnimation) > 0)
                        {
                            RestartAnimation();
                            _timeAtWhichToRestartAnimation = time.AddSeconds(10.0f);
                        }
                    }

                    // After the cycle ends Update returns, leaving Alpha at its last computed
                    // value until a restart.
                    if (_animationTime > 1)
                    {
                        return;
                    }

                    _animationTime += gameTime.ElapsedGameTime.TotalSeconds * 0.5; //REDUCE GLOW ANIMATION SPEED
                    if (_animationTime >= 0 && _animationTime <= 1)
                    {
                        var _sinAnim = (float)Math.Sin(_animationTime * Math.PI);
                        this.Alpha = _sinAnim * _sinAnim;
                    }
                }
            }

            /// <summary>
            /// Stores position and scale for the next Update, refreshes the promo texture if
            /// allowed, then draws the glow behind the button and the button on top.
            /// </summary>
            public void Draw(JalviNo game, DraronorSpriteBatch batch, GameTime gameTime, Vector2 position, float scale)
            {
                _position = position;
                _scale = scale;

                recreatePromoGridTextureIfNeeded();
                if (_glowAnimator.Alpha > 0)
                {
                    var tex = AssetHelper.GetTexture(_glowTexture);
                    var alphaInAdditiveBlendMode = _glowAnimator.Alpha * _glowTextureAlphaMultiplicationFactor;
                    batch.Draw(tex,
                        _position,
                        null,
                        new Color(alphaInAdditiveBlendMode, alphaInAdditiveBlendMode, alphaInAdditiveBlendMode, 0), //IMPORTANT: With additive blending we have to use black
                        0, AdCrossPromoDialogBase.GetOrigin(tex), _scale * _glowTextureAdditionalScaleFactor, 0, 0);
                }

                var backendTexture = AssetHelper.GetTexture(_defaultTextureIfNoneLoaded);
                if (_textureOfCurrentTopPromo != null)
                {
                    // Scales the promo image to the default texture's width: a 200-wide default
                    // and a 400-wide promo image give 0.5 * scale.
                    float scaleFactor = (float)backendTexture.Width / (float)_textureOfCurrentTopPromo.Width;
                    batch.Draw(_textureOfCurrentTopPromo,
                        _position,
                        null,
                        _buttonColor,
                        0, AdCrossPromoDialogBase.GetOrigin(_textureOfCurrentTopPromo), scaleFactor * _scale, 0, 0);
                }
                else
                {
                    batch.Draw(backendTexture,
                        _position,
                        null,
                        _buttonColor,
                        0, AdCrossPromoDialogBase.GetOrigin(backendTexture), _scale, 0, 0);
                }

                // The parent is known non-null inside this block, so the flag reduces to whether
                // the parent has no active child.
                if (_parentWhichContainsThisButton != null)
                {
                    _wasParentClickableLastFrame = _parentWhichContainsThisButton != null && _parentWhichContainsThisButton.ActiveChild == null;
                }
            }

            /// <summary>
            /// Returns while the throttle timer runs or once a promo texture exists, so after the
            /// first successful decode the grid image and _topPromo stay as they were.
            /// </summary>
            private void recreatePromoGridTextureIfNeeded()
            {
                //throttle how often we check for a new preload state
                if ((_newTopPromoCheckTimer > 0) || _textureOfCurrentTopPromo != null)
                {
                    return;
                }
                // The timer is restarted before the library call, so a null result is retried one
                // second later.
                _newTopPromoCheckTimer = TIME_BETWEEN_NEW_TOP_PROMO_CHECKS_SECONDS;
                var newTopPromo = DalmelorPromoLib.GetTopPromoResult();
                if (newTopPromo == null)
                {
                    return;
                }
                _topPromo = newTopPromo;

                if (newTopPromo != null)
                {
                    var isTexNull = _textureOfCurrentTopPromo == null;
                    var isNewPromo = newTopPromo.gridButton != null && _currentTopPromoGridButtonKey.CompareTo(newTopPromo.gridButton) != 0;
                    if (newTopPromo.gridImageBytes != null && (isTexNull || isNewPromo))
                    {
                        if (_textureOfCurrentTopPromo != null)
                        {
                            _textureOfCurrentTopPromo.Dispose();
                        }

                        try
                        {
                            // A decode failure marks the promo invalid and leaves the texture
                            // null, so the default texture keeps being drawn and a later check can
                            // try again.
                            _textureOfCurrentTopPromo = Texture2D.FromStream(_parentWhichContainsThisButton.Game.GraphicsDevice, new MemoryStream(newTopPromo.gridImageBytes));
                        }
                        catch (Exception)
                        {
                            DalmelorPromoLib.InvalidatePromo(newTopPromo);
                        }
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Used as the draw origin so textures are positioned by their centre: a 200x100 texture
        /// gives (100, 50).
        /// </summary>
        public static Vector2 GetOrigin(Texture2D tex)
        {
            return new Vector2(tex.Width, tex.Height) * 0.5f; //return drawing coordinates from the object center, not the top left corner
        }

    }
}
