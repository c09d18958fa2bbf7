using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public struct BitmapCharacterMetrics
    {
        public BitmapCharacterMetrics(float paddingLeft, float width)
        {
        }
    }
}
