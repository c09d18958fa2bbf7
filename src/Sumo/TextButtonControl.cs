using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class TextButtonControl : MenuControl
    {
        public BitmapFont Font;

        public Vector2 FontSize;

        public bool StartToSelect;

        public string Text;

        public TextAlign TextAlign;

        public TextButtonControl(SumoGame game)
            : base(game)
        {
        }
    }
}
