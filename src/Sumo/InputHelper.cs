using System;
using System.Runtime.CompilerServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

[assembly: InternalsVisibleTo("Sumo.Tests")]

namespace Sumo
{
    /// <summary>
    /// The keyboard, mouse and game pads as read once a frame by Update (the first thing
    /// SumoGame.Update does), with the previous frame's states kept to tell what was just pressed.
    /// </summary>
    public static class InputHelper
    {
        private static KeyboardState _keyboard;
        private static KeyboardState _previousKeyboard;
        private static MouseState _mouse;
        private static MouseState _previousMouse;
        private static readonly GamePadState[] _gamePads = new GamePadState[4];
        private static readonly GamePadState[] _previousGamePads = new GamePadState[4];

        public static void Update()
        {
            SetKeyboard(Keyboard.GetState());

            _previousMouse = _mouse;
            _mouse = Mouse.GetState();

            for (int i = 0; i < _gamePads.Length; i++)
            {
                _previousGamePads[i] = _gamePads[i];
                _gamePads[i] = GamePad.GetState((PlayerIndex)i);
            }
        }

        /// <summary>
        /// Makes the state the current one and the current one the previous, as Update does with
        /// the real keyboard.
        /// </summary>
        internal static void SetKeyboard(KeyboardState keyboard)
        {
            _previousKeyboard = _keyboard;
            _keyboard = keyboard;
        }

        public static KeyboardState KeyboardState
        {
            get { return _keyboard; }
        }

        public static MouseState MouseState
        {
            get { return _mouse; }
        }

        /// <summary>
        /// The mouse in window pixels.
        /// </summary>
        public static Point MousePos
        {
            get { return _mouse.Position; }
        }

        /// <summary>
        /// How far the mouse moved since the previous frame, in pixels.
        /// </summary>
        public static int MouseXMovement
        {
            get { return _mouse.X - _previousMouse.X; }
        }

        public static int MouseYMovement
        {
            get { return _mouse.Y - _previousMouse.Y; }
        }

        public static bool MouseLeftButtonPressed
        {
            get { return _mouse.LeftButton == ButtonState.Pressed; }
        }

        public static bool MouseLeftButtonJustPressed
        {
            get { return _mouse.LeftButton == ButtonState.Pressed && _previousMouse.LeftButton == ButtonState.Released; }
        }

        public static bool MouseLeftButtonJustReleased
        {
            get { return _mouse.LeftButton == ButtonState.Released && _previousMouse.LeftButton == ButtonState.Pressed; }
        }

        public static bool MouseRightButtonPressed
        {
            get { return _mouse.RightButton == ButtonState.Pressed; }
        }

        public static GamePadState GetGamePadState(PlayerIndex playerIndex)
        {
            return _gamePads[(int)playerIndex];
        }

        public static bool GamePadButtonPressed(PlayerIndex playerIndex, Buttons button)
        {
            return _gamePads[(int)playerIndex].IsButtonDown(button);
        }

        public static bool GamePadButtonJustPressed(PlayerIndex playerIndex, Buttons button)
        {
            return _gamePads[(int)playerIndex].IsButtonDown(button) && _previousGamePads[(int)playerIndex].IsButtonUp(button);
        }

        public static bool GamePadAJustPressed(PlayerIndex playerIndex)
        {
            return GamePadButtonJustPressed(playerIndex, Buttons.A);
        }

        public static bool KeyboardKeyPressed(Keys key)
        {
            return _keyboard.IsKeyDown(key);
        }

        public static bool KeyboardKeyJustPressed(Keys key)
        {
            return _keyboard.IsKeyDown(key) && _previousKeyboard.IsKeyUp(key);
        }

        /// <summary>
        /// Types the keys just pressed into the text at the cursor: letters (upper case with shift
        /// or caps lock), digits, space, '-', '_' and '.' are inserted while the text is shorter
        /// than maxLength, Back removes the character before the cursor and Delete the one under
        /// it. The cursor is kept within 0 and the text's length. Enter and the arrows are left to
        /// the caller.
        /// </summary>
        public static void HandleKeyboardInput(ref string text, ref int currentCharIndex, int maxLength)
        {
            if (text == null)
            {
                text = String.Empty;
            }

            currentCharIndex = MathHelper.Clamp(currentCharIndex, 0, text.Length);

            bool shift = _keyboard.IsKeyDown(Keys.LeftShift) || _keyboard.IsKeyDown(Keys.RightShift);
            bool upperCase = shift != _keyboard.CapsLock;

            foreach (Keys key in _keyboard.GetPressedKeys())
            {
                if (_previousKeyboard.IsKeyDown(key))
                {
                    continue;
                }

                if (key == Keys.Back)
                {
                    if (currentCharIndex > 0)
                    {
                        text = text.Remove(currentCharIndex - 1, 1);
                        currentCharIndex--;
                    }

                    continue;
                }

                if (key == Keys.Delete)
                {
                    if (currentCharIndex < text.Length)
                    {
                        text = text.Remove(currentCharIndex, 1);
                    }

                    continue;
                }

                char character = ToCharacter(key, shift, upperCase);

                if (character != '\0' && text.Length < maxLength)
                {
                    text = text.Insert(currentCharIndex, character.ToString());
                    currentCharIndex++;
                }
            }
        }

        private static char ToCharacter(Keys key, bool shift, bool upperCase)
        {
            if (key >= Keys.A && key <= Keys.Z)
            {
                char letter = (char)('a' + (key - Keys.A));
                return upperCase ? char.ToUpperInvariant(letter) : letter;
            }

            if (key >= Keys.D0 && key <= Keys.D9 && shift == false)
            {
                return (char)('0' + (key - Keys.D0));
            }

            if (key >= Keys.NumPad0 && key <= Keys.NumPad9)
            {
                return (char)('0' + (key - Keys.NumPad0));
            }

            switch (key)
            {
                case Keys.Space:
                    return ' ';
                case Keys.OemMinus:
                    return shift ? '_' : '-';
                case Keys.Subtract:
                    return '-';
                case Keys.OemPeriod:
                case Keys.Decimal:
                    return '.';
            }

            return '\0';
        }
    }
}
