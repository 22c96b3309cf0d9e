/*
 * Defines an on-screen button that carries its own touch, hover and keyboard-selection state, and
 * forwards clicks, holds and hovers to optional delegates held in a nested Callbacks object.
 * CallbackButtonManager writes TouchID, IsSelected, IsMouseHovering, KeyboardOrderIndex and the
 * accumulated move distance on every update. It also calls OnClick, OnHold and OnHover when
 * touches, the mouse or keys call for them.
 */
using Microsoft.Xna.Framework;

namespace Draronor
{
    /// <summary>
    /// With callback.
    /// </summary>
    public class GameButtonWithCallback : GameButton
    {
        /// <summary>
        /// Sentinel meaning no keyboard position is assigned; the manager replaces it with the
        /// button's list position on registration.
        /// </summary>
        public const int INVALID_KEYBOARD_INDEX = -1;
        /// <summary>
        /// Sentinel meaning no touch currently owns the button; it is set again on release, or when
        /// no touches are present.
        /// </summary>
        public const int INVALID_TOUCH_ID = -1;

        private Callbacks CallbackDesc;

        public GameButtonState State = GameButtonState.ClickableNormal;
        
        /// <summary>
        /// This is additional variable. User can store anything useful for him here.
        /// </summary>
        public object UserData;

        public int TouchID { get; internal set; }  = INVALID_TOUCH_ID;
        public bool IsSelected { get; internal set; }
        public bool IsMouseHovering { get; internal set; }

        public int KeyboardOrderIndex = INVALID_KEYBOARD_INDEX;
        public bool CanKeyboardSelectThisButton = true;

        /// <summary>
        /// Allow click the we're clicking the button,
        /// and touch moved from place where it was pressed less than AllowClickIfTouchMovedLessThanThisAmountOfPixels.
        /// </summary>
        public float AllowClickIfTouchMovedLessThanThisAmountOfPixels { get; set; }
        /// <summary>
        /// Sum of the squared per-frame touch steps since the press, not the squared straight-line
        /// distance; on release it is compared with the threshold squared.
        /// </summary>
        internal float AmountPixelsSquaredDistanceTouchMovedWhileHoldingButton { get; set; }

        /// <summary>
        /// The base always receives INVALID_KEYBOARD_INDEX; a real order index is only assigned
        /// once the button is registered with a CallbackButtonManager.
        /// </summary>
        public GameButtonWithCallback(float allowClickIfTouchMovedLessThanThisAmountOfPixels, Callbacks callbacks,
                                      GameButtonState initialState, Vector2 position, string buttonTex, string caption = null, string font = null, Color? captionColor = null,
                                      bool captionMultiline = false, string sound = "sounds/button", float scale = 1, Rectangle? textRectangle = null, bool CanKeyboardSelectThisButton = true)
            : base(position, buttonTex, caption, font, captionColor,  captionMultiline, sound, scale, INVALID_KEYBOARD_INDEX, textRectangle)
        {
            this.CanKeyboardSelectThisButton = CanKeyboardSelectThisButton;
            this.CallbackDesc    = callbacks;
            this.State           = initialState;
            AllowClickIfTouchMovedLessThanThisAmountOfPixels = allowClickIfTouchMovedLessThanThisAmountOfPixels;
        }

        /// <summary>
        /// Each of these three methods does nothing when its delegate is null, so Callbacks may
        /// leave hold and hover unset.
        /// </summary>
        public void OnClick()
        {
            if (CallbackDesc.OnClickCallback != null)
            {
                CallbackDesc.OnClickCallback(this);
            }
        }

        public void OnHold()
        {
            if (CallbackDesc.OnHoldCallback != null)
            {
                CallbackDesc.OnHoldCallback(this);
            }
        }

        public void OnHover()
        {
            if (CallbackDesc.OnHoverCallback != null)
            {
                CallbackDesc.OnHoverCallback(this);
            }
        }

        public class Callbacks
        {
            public delegate void OnButtonClicked(GameButtonWithCallback button);
            public delegate void OnButtonHolding(GameButtonWithCallback button);
            public delegate void OnButtonHover(GameButtonWithCallback button);

            internal OnButtonClicked OnClickCallback;
            internal OnButtonHolding OnHoldCallback;
            internal OnButtonHover OnHoverCallback;

            /// <summary>
            /// Only the click callback is required; the third argument becomes the hover callback.
            /// </summary>
            public Callbacks(OnButtonClicked onClickCallback, OnButtonHolding onButtonHoldingCallback = null, OnButtonHover holdingCallback = null)
            {
                this.OnClickCallback = onClickCallback;
                this.OnHoldCallback = onButtonHoldingCallback;
                this.OnHoverCallback = holdingCallback;
            }
        }
    }
}
