using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    public static class VectorHelper
    {
        public static Vector2 Lerp(Vector2 value1, Vector2 value2, float amount)
        {
            return Vector2.Lerp(value1, value2, amount);
        }

        /// <summary>
        /// The vector of the given length at the angle in radians, counter-clockwise from +x.
        /// </summary>
        public static Vector2 Polar(float length, float angle)
        {
            return new Vector2((float)Math.Cos(angle) * length, (float)Math.Sin(angle) * length);
        }
    }
}
