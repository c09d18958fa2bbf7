using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public static class ColourHelper
    {
        public static Colour Lerp(Colour value1, Colour value2, float amount)
        {
            throw new NotImplementedException();
        }
    }
}
