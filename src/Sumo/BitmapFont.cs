using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class BitmapFont
    {
        public BitmapFont(SumoGame game, Texture2D texture, Vector2 tiles, bool fixedWidth, BitmapCharacterMetrics[] characterMetrics)
        {
        }
    }
}
