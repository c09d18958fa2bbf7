using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public static class VectorHelper
    {
        public static Vector2 Lerp(Vector2 value1, Vector2 value2, float amount)
        {
            throw new NotImplementedException();
        }

        public static Vector2 Polar(float length, float angle)
        {
            throw new NotImplementedException();
        }
    }
}
