using System;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    /// <summary>
    /// Menu Control to capture input from player
    /// </summary>
    public class TextBoxControl : MenuControl
    {
        public enum TextInputMode
        {
            View,
            Edit
        }

        private const string DefaultText = "";
        private const int MaxCursorFlashTicks = 16;

        private readonly Colour _quadColour;
        private readonly Colour _charQuadColour;
        private readonly Colour _activeCharQuadColour;

        // Title to display
        public string Title = String.Empty;

        // Caption to display
        public string Caption = String.Empty;

        // Text to display
        protected string _text = DefaultText; // The text we are editing.

        // Max length for string
        protected int _maxLength = 12;

        // Font for Text
        protected BitmapFont _bitmapFont;

        // Font size
        protected Vector2 _fontSize;

        // Half of the font height
        protected float _halfFontHeight;

        // Text Alignment
        protected TextAlign _textAlign = TextAlign.Left;

        // Edit Mode
        protected TextInputMode _inputMode = TextInputMode.View;

        // Current char index when editing
        protected int _currentCharIndex = 0;

        private Quad _charQuad;
        private bool _drawQuad;
        private int _cursorFlashTicks;
        private bool _drawCursor = true;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="game"></param>
        public TextBoxControl(SumoGame game) : base(game)
        {
            _quadColour = new Colour(0.0f, 0.0f, 0.0f);
            _charQuadColour = Menu.FocusColour;
            _activeCharQuadColour = new Colour(0.4f, 0.4f, 0.4f);

            _charQuad = new Quad(_game, new Vector2(0.2f, 1), Vector3.Zero, Vector3.Backward, Vector3.Up);
        }

        /// <summary>
        /// Get Bounds for control
        /// </summary>
        public override Rect Bounds
        {
            get
            {
                float left = RelativePosition.X;
                // The box is always _maxLength cells wide, each one glyph plus 0.03125 of spacing.
                // For example, 12 cells at font width 0.5 give 12 * 0.53125 = 6.375. Top is the
                // centre line plus half the font height.
                float right = left + _maxLength * (_fontSize.X + 0.03125f);
                float top = RelativePosition.Y + _halfFontHeight;
                float bottom = top - _fontSize.Y;

                return new Rect(top, left, bottom, right);
            }
        }

        /// <summary>
        /// Font
        /// </summary>
        public BitmapFont Font
        {
            get { return _bitmapFont; }
            set { _bitmapFont = value; }
        }

        /// <summary>
        /// Font Size
        /// </summary>
        public Vector2 FontSize
        {
            get { return _fontSize; }
            set
            {
                _fontSize = value;
                // The half height is cached here, so the font size must be set through this
                // property. Writing _fontSize directly would leave Bounds and OnDraw using a stale
                // top edge.
                _halfFontHeight = value.Y / 2.0f;
            }
        }

        /// <summary>
        /// Text alignment
        /// </summary>
        public TextAlign TextAlign
        {
            get { return _textAlign; }
            set { _textAlign = value; }
        }

        /// <summary>
        /// Text
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        /// <summary>
        /// Input Mode Used to edit the text
        /// </summary>
        public TextInputMode InputMode
        {
            get { return _inputMode; }
            set
            {
                // Input capture follows the mode, so mode changes must go through this setter
                // rather than writing _inputMode.
                if (_inputMode == value)
                    return;

                _inputMode = value;

                if (_inputMode == TextInputMode.Edit)
                {
                    _capturesInput = true;
                }
                else
                {
                    _capturesInput = false;
                }
            }
        }

        public int MaxLength
        {
            get { return _maxLength; }
            set { _maxLength = value; }
        }

        /// <summary>
        /// Get the text used on the standard "A Button" hint
        /// </summary>
        public override string AButtonText
        {
            get { return (InputMode == TextInputMode.Edit ? "accept text" : "edit text"); }
        }

        /// <summary>
        /// Get the text used for the hint
        /// </summary>
        public override string LeftRightButtonText
        {
            // Null means no left/right hint is shown while viewing.
            get { return (InputMode == TextInputMode.Edit ? "move cursor" : null); }
        }

        /// <summary>
        /// Get the text used for the hint
        /// </summary>
        public override string UpDownButtonText
        {
            get { return (InputMode == TextInputMode.Edit ? "change letter" : base.UpDownButtonText); }
        }

        /// <summary>
        /// On Got Focus
        /// </summary>
        public override void OnGotFocus()
        {
            Tint = Menu.FocusColour;
            _drawQuad = true;
        }

        /// <summary>
        /// While input is captured, moving to the previous control cycles the current letter down
        /// instead.
        /// </summary>
        protected override bool OnCapturedPreviousControl()
        {
            CycleLetter(false);
            return true;
        }

        /// <summary>
        /// Likewise, moving to the next control cycles the letter up.
        /// </summary>
        protected override bool OnCapturedNextControl()
        {
            CycleLetter(true);
            return true;
        }

        protected override bool OnIncreaseValue()
        {
            // Can't change value in View mode
            if (InputMode == TextInputMode.View)
                return false;

            // The cursor may sit one past the last character, so a new letter can be appended
            // there, but never further.
            if (_currentCharIndex >= _text.Length)
                return false;

            ++_currentCharIndex;
            return true;
        }

        protected override bool OnDecreaseValue()
        {
            // Can't change value in View mode
            if (InputMode == TextInputMode.View)
                return false;

            if (_currentCharIndex <= 0)
                return false;

            --_currentCharIndex;
            return true;
        }

        /// <summary>
        /// On Lost Focus
        /// </summary>
        public override void OnLostFocus()
        {
            Tint = Menu.StandardColour;
            _drawQuad = false;
            // Losing focus always drops edit mode, which also releases input capture.
            InputMode = TextInputMode.View;
        }

        /// <summary>
        /// Update Control
        /// </summary>
        protected override void OnUpdate()
        {
            // Flash the edit cursor if in edit mode
            ++_cursorFlashTicks;
            // The counter runs from 1 to 17 before resetting, so cursor visibility flips every 17
            // updates. It also ticks in View mode.
            if (_cursorFlashTicks > MaxCursorFlashTicks)
            {
                _cursorFlashTicks = 0;
                _drawCursor = !_drawCursor;
            }

            if (InputMode == TextInputMode.Edit)
            {
                // Handle keyboard input
                InputHelper.HandleKeyboardInput(ref _text, ref _currentCharIndex, _maxLength);

                // Enter is checked after the keystroke is applied. It toggles back to View.
                if (InputHelper.KeyboardKeyJustPressed(Keys.Enter))
                {
                    ToggleInputMode();
                }
            }

            // When the textbox is in edit mode, disable global actions so the player cannot accidentally quit out.
            SumoGame.Instance.MenuManager.GlobalActionsEnabled = _inputMode == TextInputMode.View;
        }

        /// <summary>
        /// On mouse up
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(EventArgs e)
        {
            // Lose focus when the player mouses away
            if (!Bounds.Contains(_game.MenuManager.MousePosition))
            {
                // This only leaves edit mode. The focus highlight stays until OnLostFocus.
                InputMode = TextInputMode.View;
            }
        }

        /// <summary>
        /// On Mouse down
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(EventArgs e)
        {
            // Mouse pressed down on the textbox, set edit mode and move cursor to location.
            if (!Bounds.Contains(_game.MenuManager.MousePosition))
                return;

            InputMode = TextInputMode.Edit;

            // For example, at 6.375 wide with the mouse 3.2 in, the fraction is about 0.502, and
            // 0.502 * 12 gives index 6.
            float boxWidth = _maxLength*(_fontSize.X + 0.03125f);
            float mouseOffset = _game.MenuManager.MousePosition.X - Position.X;
            float boxFraction = MathHelper.Clamp(mouseOffset/boxWidth, 0, 1);

            // Isolate left hand cell
            if (boxFraction < 0.05f)
                boxFraction = 0f;

            // Increase or decrease the value, depending on new value vs old value
            var oldValue = _currentCharIndex;
            // Truncation picks the cell under the mouse. The clamp keeps the cursor no further
            // than the append position, so with 4 characters an index of 6 becomes 4.
            _currentCharIndex = (int)MathHelper.Clamp(boxFraction * MaxLength, 0, _text.Length);

            // Events are raised only when the index actually moves, so clicking the current cell
            // raises nothing.
            if (_currentCharIndex > oldValue)
                RaiseIncreasedValue(EventArgs.Empty);
            else if (_currentCharIndex < oldValue)
                RaiseDecreasedValue(EventArgs.Empty);
        }

        /// <summary>
        /// On Click
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e)
        {
            // Controlling through gamepad keyboard? We won't have a mouse click, so toggle here
            if (SumoGame.Instance.MenuManager.PrimaryNavigation == ControlType.GamePadKeyboard)
            {
                // With a mouse, OnMouseDown enters edit mode instead.
                ToggleInputMode();
            }

            base.OnClick(e);
        }

        /// <summary>
        /// Toggle the input mode (used by clicking on the mouse or hitting the A-Button)
        /// </summary>
        private void ToggleInputMode()
        {
            if (_inputMode == TextInputMode.View)
                InputMode = TextInputMode.Edit;
            else
                InputMode = TextInputMode.View;
        }

        /// <summary>
        /// Draw the control
        /// </summary>
        /// <param name="worldSpriteBatch"></param>
        /// <param name="percentDone"></param>
        protected override void OnDraw(WorldSpriteBatch worldSpriteBatch, float percentDone)
        {
            Colour quadColour;

            float left = RelativePosition.X;
            float right = left + _maxLength * (_fontSize.X + 0.03125f);
            float top = RelativePosition.Y + _halfFontHeight;
            float bottom = top - _fontSize.Y;

            _charQuad.ProjectionMatrix = _game.ProjectionMatrix;
            _charQuad.ViewMatrix = _game.ViewMatrix;

            // When focused and viewing, the box uses the focus colour scaled by _activeValue. When
            // editing, it uses the unscaled focus colour at 30% opacity. When unfocused, it is
            // black.
            if (_drawQuad)
            {
                quadColour = _charQuadColour;

                if ((_drawQuad) && (InputMode != TextInputMode.Edit))
                {
                    quadColour.R *= _activeValue;
                    quadColour.G *= _activeValue;
                    quadColour.B *= _activeValue;
                }
            }
            else
            {
                quadColour = _quadColour;
            }

            quadColour.A = _overlay.Opacity;

            if ((_drawQuad) && (InputMode == TextInputMode.Edit))
                quadColour.A *= 0.3f;

            _charQuad.Tint = quadColour;
            _charQuad.Rect = new Rect(top, left, bottom, right);
            _charQuad.Draw();

            // If we have focus, draw a line under the active cell
            if ((_drawQuad) && (_inputMode == TextInputMode.Edit) && (_drawCursor))
            {
                // The cursor sits at the start of its cell. For example, index 3 at font width 0.5
                // moves 3 * 0.53125 = 1.59375. At width 0.15 it is narrower than a cell.
                left += _currentCharIndex * (_fontSize.X + 0.03125f);
                quadColour = _activeCharQuadColour;
                quadColour.A = _overlay.Opacity;
                _charQuad.Tint = quadColour;
                _charQuad.Rect = new Rect(top, left, bottom, left + 0.15f);
                _charQuad.Draw();
            }

            // Draw the user entered text
            quadColour = Menu.StandardColour;
            quadColour.A = _overlay.Opacity;
            // Text is drawn from RelativePosition, so it lines up with the left edge of the box.
            worldSpriteBatch.DrawString(_bitmapFont, RelativePosition, _fontSize, _text, _textAlign, quadColour.ToColor(), RenderState);
        }

        // Reset the edit text
        public void ResetText()
        {
            // The cursor is zeroed with the text so it cannot point past the end of the empty
            // string.
            _currentCharIndex = 0;
            _text = DefaultText;
        }

        private void CycleLetter(bool cycleUp)
        {
            // At MaxLength there is no cell left to fill, so nothing changes.
            if (_currentCharIndex >= MaxLength)
                return;

            // At or past the append position spaces are added first so there is a character to
            // cycle. The first step up turns it into 'A'.
            while (_currentCharIndex > _text.Length - 1)
                _text += " ";

            char[] newChars = _text.ToCharArray();
            char letter = newChars[_currentCharIndex];

            // Going up, the cycle is A-Z, then a-z, then 0-9, then space, then back to A. Going
            // down reverses it. Any other character steps one code point and can leave the cycle,
            // for example '-' becomes '.'.
            if (cycleUp)
            {
                if (letter == 'Z')
                {
                    newChars[_currentCharIndex] = 'a';
                }
                else if (letter == 'z')
                {
                    newChars[_currentCharIndex] = '0';
                }
                else if (letter == '9')
                {
                    newChars[_currentCharIndex] = ' ';
                }
                else if (letter == ' ')
                {
                    newChars[_currentCharIndex] = 'A';
                }
                else
                {
                    newChars[_currentCharIndex]++;
                }
            }
            else
            {
                if (letter == 'A')
                {
                    newChars[_currentCharIndex] = ' ';
                }
                else if (letter == ' ')
                {
                    newChars[_currentCharIndex] = '9';
                }
                else if (letter == '0')
                {
                    newChars[_currentCharIndex] = 'z';
                }
                else if (letter == 'a')
                {
                    newChars[_currentCharIndex] = 'Z';
                }
                else
                {
                    newChars[_currentCharIndex]--;
                }
            }

            StringBuilder newString = new StringBuilder();
            foreach (var c in newChars)
            {
                newString.Append(c);
            }

            _text = newString.ToString();
        }
    }
}
