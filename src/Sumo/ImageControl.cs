using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class ImageControl : MenuControl
    {
        public Vector2 Size;

        public TextureInfo TextureInfo;

        public ImageControl(SumoGame game)
            : base(game)
        {
        }
    }
}
