/*
 * Keeps a list of callback buttons and, on each update, turns the mouse position, touches and the
 * arrow, Tab, Space and Enter keys into hover, hold and click calls on them. It then draws the
 * buttons with their highlight state. Registration order matters throughout: it sets each button's
 * keyboard index, decides which of two overlapping buttons gets the hover or a new touch, and is
 * the order Tab walks. A touch claims a button on Pressed and is tracked by touch ID on Moved. On
 * Released it clicks the button if the finger is still over it and has travelled little enough.
 * Drawing reads the flags set here.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;

namespace Draronor
{
    public class CallbackButtonManager
    {
        /// <summary>
        /// Position in _buttons of the keyboard-focused button, or INVALID_KEYBOARD_INDEX until a
        /// navigation key has been pressed.
        /// </summary>
        private int _curKeyboardButton = GameButtonWithCallback.INVALID_KEYBOARD_INDEX;
        private List<GameButtonWithCallback> _buttons = new List<GameButtonWithCallback>();

        /// <summary>
        /// Adding or removing reassigns every KeyboardOrderIndex to its list position;
        /// _curKeyboardButton is left as it is, so after a removal it refers to whichever button
        /// now sits at that position.
        /// </summary>
        public void RegisterButton(GameButtonWithCallback button)
        {
            _buttons.Add(button);
            RecomputeKeyboardButtonIndexes();
        }

        public void UnregisterButton(GameButtonWithCallback button)
        {
            _buttons.Remove(button);
            RecomputeKeyboardButtonIndexes();
        }

        /// <summary>
        /// Touches and hover are processed before keyboard selection, and keyboard navigation is
        /// skipped entirely when areKeyboardButtonsEnabled is false.
        /// </summary>
        public void Update(JalviNo game, bool areKeyboardButtonsEnabled, TouchCollection touches,
                           JalviNoComponent activeChild, Vector2 gameMouseVec)
        {
            this.UpdateButtonTouches(game, touches, activeChild, gameMouseVec);
            if (areKeyboardButtonsEnabled)
            {
                this.UpdateKeyboardButtonSelection(game);
            }
        }

        public void DrawSpecifiedButtons(JalviNo game, DraronorSpriteBatch batch, Vector2 mouseVec, JalviNoComponent activeChild,
                                         params GameButtonWithCallback[] buttons)
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                this.DrawButton(buttons[i], game, batch, mouseVec, activeChild);
            }
        }

        /// <summary>
        /// Draw all the buttons with groupID registered in the ButtonManager.
        /// GroupID is to determine what group of button it belongs to,
        /// in some cases, we want to draw the game component's buttons differently from all the GC buttons
        /// </summary>
        public void DrawButtonsWithGroupID(JalviNo game, DraronorSpriteBatch batch, Vector2 mouseVec, JalviNoComponent activeChild, int groupId)
        {
            for (int i = 0; i < this._buttons.Count; i++)
            {
                if (this._buttons[i].GroupID == groupId)
                {
                    this.DrawButton(_buttons[i], game, batch, mouseVec, activeChild);
                }
            }
        }

        /// <summary>
        /// Draws all the buttonss registered in the ButtonManager.
        /// </summary>
        public void DrawAllButtons(JalviNo game, DraronorSpriteBatch batch, Vector2 mouseVec, JalviNoComponent activeChild)
        {
            for (int i = 0; i < this._buttons.Count; i++)
            {
                this.DrawButton(_buttons[i], game, batch, mouseVec, activeChild);
            }
        }

        private void DrawButton(GameButtonWithCallback button, JalviNo game, DraronorSpriteBatch batch, Vector2 mouseVec, JalviNoComponent activeChild)
        {
            // Neither invisible state is ever drawn. The first flag is true when the button is
            // touch-selected, in a Highlighted state, or has keyboard focus. The second flag is
            // true for the Normal and Highlighted states and false for both Grey states. Hover is
            // only passed through while no child component is active.
            if(button.State != GameButtonState.NonClickableInvisible && button.State != GameButtonState.ClickableInvisible)
                game.Util.DrawButton(batch, button, button.IsSelected || button.State == GameButtonState.ClickableHighlighted ||
                                               button.State == GameButtonState.NonClickableHighlighted ||
                                               (button.KeyboardOrderIndex != GameButtonWithCallback.INVALID_KEYBOARD_INDEX && _curKeyboardButton == button.KeyboardOrderIndex),
                                               button.State == GameButtonState.ClickableNormal || button.State == GameButtonState.ClickableHighlighted ||
                                               button.State == GameButtonState.NonClickableNormal ||
                                               button.State == GameButtonState.NonClickableHighlighted, Color.White, button.IsMouseHovering && activeChild == null);
        }

        private void UpdateKeyboardButtonSelection(JalviNo game)
        {
            int count = this._buttons.Count;

            // Focus starts on the first press of any listed key, and that press only places focus;
            // Space or Enter here never clicks.
            if (this._curKeyboardButton == GameButtonWithCallback.INVALID_KEYBOARD_INDEX)
            {
                // No selected button, wait for ANY key to be pressed,
                // and use it to start the selection.
                if (game.IsKeyPressed(Keys.Left) ||
                    game.IsKeyPressed(Keys.Right) ||
                    game.IsKeyPressed(Keys.Up) ||
                    game.IsKeyPressed(Keys.Down) ||
                    game.IsKeyPressed(Keys.Space) ||
                    game.IsKeyPressed(Keys.Enter) ||
                    game.IsKeyPressed(Keys.Tab))
                {
                    // Find the first button that should accept keyboard input (not grey button)
                    for (int i = 0; i < count; i++)
                    {
                        this._curKeyboardButton = i;

                        GameButtonWithCallback button = this._buttons[this._curKeyboardButton];
                        GameButtonState state = button.State;
                        // Because && binds tighter than ||, a button qualifies if it is
                        // ClickableNormal and keyboard-selectable, or if it is ClickableGrey or
                        // ClickableHighlighted whatever CanKeyboardSelectThisButton says. If
                        // nothing qualifies, the index is left on the last button, and with no
                        // buttons it stays invalid.
                        if (button.CanKeyboardSelectThisButton && (state == GameButtonState.ClickableNormal) ||
                            ((state == GameButtonState.ClickableGrey) || (state == GameButtonState.ClickableHighlighted)))
                        {
                            break;
                        }
                    }
                }
            }
            else
            {
                // LEFT or UP or SHIFT + TAB
                if (game.IsKeyPressed(Keys.Left) ||
                    game.IsKeyPressed(Keys.Up) ||
                    game.IsKeyPressed(Keys.Tab) && (game.IsKeyDown(Keys.LeftShift) || game.IsKeyDown(Keys.RightShift)))
                {
                    // Shift+Tab is tested here first, so the plain Tab check below only sees Tab
                    // without Shift. The loop steps at most count times, so if no button
                    // qualifies, focus comes back to where it started.
                    for (int i = 0; i < count; i++)
                    {
                        // Adding count before subtracting keeps the value non-negative so the
                        // modulo wraps: with 4 buttons, index 0 moves to (0 + 4 - 1) % 4 = 3.
                        _curKeyboardButton = (_curKeyboardButton + count - 1) % count;

                        GameButtonState state = _buttons[this._curKeyboardButton].State;
                        if (this._buttons[this._curKeyboardButton].CanKeyboardSelectThisButton &&
                            (state == GameButtonState.ClickableNormal) ||
                            ((state == GameButtonState.ClickableGrey) || (state == GameButtonState.ClickableHighlighted)))
                        {
                            break;
                        }
                    }
                }
                else if (game.IsKeyPressed(Keys.Right) || game.IsKeyPressed(Keys.Down) || game.IsKeyPressed(Keys.Tab))
                {
                    for (int i = 0; i < count; i++)
                    {
                        // Wraps forward: with 4 buttons, index 3 moves to (3 + 1) % 4 = 0.
                        this._curKeyboardButton = (this._curKeyboardButton + 1) % count;

                        GameButtonWithCallback button = this._buttons[this._curKeyboardButton];
                        GameButtonState state = button.State;
                        if (button.CanKeyboardSelectThisButton && (state == GameButtonState.ClickableNormal) ||
                            (state == GameButtonState.ClickableGrey) || (state == GameButtonState.ClickableHighlighted))
                        {
                            break;
                        }
                    }
                }
                else if(game.IsKeyPressed(Keys.Space) || game.IsKeyPressed(Keys.Enter))
                {
                    // Space or Enter clicks the focused button directly, without the sound the
                    // touch path plays and without checking its state.
                    if (this._curKeyboardButton < count)
                        this._buttons[this._curKeyboardButton].OnClick();
                }
            }
        }

        private void UpdateButtonTouches(JalviNo game, TouchCollection touches, JalviNoComponent activeChild, Vector2 mouseVec)
        {
            // Only the first registered button under the mouse counts as hovered, and all others
            // have IsMouseHovering cleared; OnHover fires on every update while the mouse stays
            // over that button.
            bool onlyOneMouseHover = false;

            for (int i = 0; i < _buttons.Count; i++)
            {
                GameButtonWithCallback button = this._buttons[i];
                bool isMouseHovering = false;

                if (button.Contains(mouseVec) && onlyOneMouseHover == false)
                {
                    onlyOneMouseHover = true;
                    isMouseHovering = true;
                }

                button.IsMouseHovering = isMouseHovering;
                if (isMouseHovering)
                {
                    button.OnHover();
                }
            }

            // Touches are handled only while no child component is active; otherwise, or when
            // there are no touches, the else branch below clears every button's selection and
            // touch ID.
            if (touches.Count > 0 && activeChild == null)
            {
                // Limits clicks to one per update, even when several touches are released in the
                // same frame.
                bool anyButtonPressed = false;

                // Handle the touches.
                for (int i = 0; i < touches.Count; i++)
                {
                    TouchLocation touch = touches[i];

                    if (touch.State == TouchLocationState.Pressed)
                    {
                        // Buttons are scanned in registration order, and the scan stops at the
                        // first one that contains the touch, even if that button is not clickable;
                        // the moved distance is reset on every button visited up to that point.
                        for (int bi = 0; bi < _buttons.Count; bi++)
                        {
                            var button = _buttons[bi];

                            // begining, no amount allowed
                            button.AmountPixelsSquaredDistanceTouchMovedWhileHoldingButton = 0;


                            if (button.Contains(touch.Position))
                            {
                                GameButtonState state = button.State;
                                // Only the clickable states, including the invisible one, take
                                // ownership of the touch; non-clickable buttons still block
                                // buttons registered after them.
                                if (
                                    (state == GameButtonState.ClickableNormal) ||
                                    (state == GameButtonState.ClickableGrey) ||
                                    (state == GameButtonState.ClickableHighlighted) ||
                                    (state == GameButtonState.ClickableInvisible)) // make an invisble button for utility purposes
                                {
                                    button.IsSelected = true;
                                    button.TouchID = touch.Id;
                                }

                                break;
                            }
                        }
                    }
                    else if (touch.State == TouchLocationState.Moved)
                    {
                        for (int bi = 0; bi < _buttons.Count; bi++)
                        {
                            var button = _buttons[bi];

                            //Calculate the amount the touch moved if there is another touch of this ID in the previous locations collection.
                            TouchLocation prevTouch;
                            // The squared step is added to each button visited until the owner of
                            // this touch is found, the owner included.
                            if (touch.TryGetPreviousLocation(out prevTouch))
                            {
                                button.AmountPixelsSquaredDistanceTouchMovedWhileHoldingButton += (prevTouch.Position - touch.Position).LengthSquared();
                            }

                            if (button.TouchID == touch.Id)
                            {
                                // Sliding off the button clears IsSelected but keeps TouchID, so
                                // sliding back on selects it again; OnHold fires on every Moved
                                // update while the finger stays over the button.
                                button.IsSelected = button.Contains(touch.Position);

                                if (!button.IsSelected)
                                    break;

                                button.OnHold();

                                break;
                            }
                        }
                    }
                    else if (touch.State == TouchLocationState.Released)
                    {
                        for (int bi = 0; bi < _buttons.Count; bi++)
                        {
                            var button = _buttons[bi];

                            if (button.TouchID == touch.Id)
                            {
                                GameButtonState state = button.State;

                                if (button.IsSelected)
                                {
                                    if ((state == GameButtonState.ClickableNormal) ||
                                        (state == GameButtonState.ClickableGrey) ||
                                        (state == GameButtonState.ClickableHighlighted) ||
                                        (state == GameButtonState.ClickableInvisible))
                                    {
                                        // Make sure touch didn't move from from the place it was pressed
                                        bool allowClick = button.AmountPixelsSquaredDistanceTouchMovedWhileHoldingButton <=
                                            button.AllowClickIfTouchMovedLessThanThisAmountOfPixels * button.AllowClickIfTouchMovedLessThanThisAmountOfPixels;
                                        // Example: a threshold of 5 allows a total of 25, so two
                                        // steps of 3 pixels adding 9 + 9 = 18 still click, while
                                        // one step of 6 adds 36 and is rejected. The sound plays
                                        // before OnClick runs.
                                        if ((allowClick && anyButtonPressed != true))
                                        {
                                            if (button.Sound != null)
                                            {
                                                game.SoundsEngine.PlaySoundEffect(button.Sound);
                                            }
                                            button.OnClick();
                                            anyButtonPressed = true;
                                        }
                                    }
                                }

                                // Ownership is released for every matching Released touch, whether
                                // or not a click happened.
                                button.IsSelected = false;
                                button.TouchID = GameButtonWithCallback.INVALID_TOUCH_ID;

                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // No touches, reset.
                for (int i = 0; i < _buttons.Count; i++)
                {
                    GameButtonWithCallback button = this._buttons[i];
                    button.IsSelected = false;
                    button.TouchID = GameButtonWithCallback.INVALID_TOUCH_ID;
                }
            }
        }

        /// <summary>
        /// After this runs, KeyboardOrderIndex always equals the list position, which is what
        /// DrawButton compares with _curKeyboardButton.
        /// </summary>
        private void RecomputeKeyboardButtonIndexes()
        {
            for (int i = 0; i < this._buttons.Count; i++)
            {
                this._buttons[i].KeyboardOrderIndex = i;
            }
        }
    }
}
