using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Random numbers from one shared generator. Float ranges include min and exclude max; whole
    /// number ranges include both, so GetInt(0, count - 1) can give any index of a list.
    /// </summary>
    public static class RandomHelper
    {
        private static readonly Random _random = new Random();

        public static float GetFloat(float max)
        {
            return GetFloat(0.0f, max);
        }

        public static float GetFloat(float min, float max)
        {
            return min + (float)_random.NextDouble() * (max - min);
        }

        public static int GetInt(int max)
        {
            return GetInt(0, max);
        }

        /// <summary>
        /// Gives min when max is not above it.
        /// </summary>
        public static int GetInt(int min, int max)
        {
            return max > min ? _random.Next(min, max + 1) : min;
        }

        public static Vector2 GetVector(Vector2 min, Vector2 max)
        {
            return GetVector(min.X, max.X, min.Y, max.Y);
        }

        public static Vector2 GetVector(float minX, float maxX, float minY, float maxY)
        {
            return new Vector2(GetFloat(minX, maxX), GetFloat(minY, maxY));
        }
    }
}
