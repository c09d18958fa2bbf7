using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class LabelControl : MenuControl
    {
        public BitmapFont Font;

        public Vector2 FontSize;

        public string Text;

        public TextAlign TextAlign;

        public LabelControl(SumoGame game)
            : base(game)
        {
        }
    }
}
