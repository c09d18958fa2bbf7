using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public static class InputHelper
    {
        public static void Update()
        {
        }

        public static Point MousePos { get; set; }

        public static int MouseXMovement { get; set; }

        public static int MouseYMovement { get; set; }

        public static bool GamePadAJustPressed(PlayerIndex playerIndex)
        {
            throw new NotImplementedException();
        }

        public static void HandleKeyboardInput(ref string text, ref int currentCharIndex, int maxLength)
        {
            throw new NotImplementedException();
        }

        public static bool KeyboardKeyJustPressed(Keys key)
        {
            throw new NotImplementedException();
        }
    }
}
