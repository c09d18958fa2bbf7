using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class SliderControl : MenuControl
    {
        public Vector2 Size;

        public float Value { get; set; }

        public SliderControl(SumoGame game)
            : base(game)
        {
        }
    }
}
