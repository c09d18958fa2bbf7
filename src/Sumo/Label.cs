using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class Label : Actor
    {
        protected Vector2 FontSize;

        protected Vector2 Scale;

        protected string Text;

        public Label(SumoGame game)
            : base(game)
        {
        }
    }
}
