using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public static class RandomHelper
    {
        public static float GetFloat(float max)
        {
            throw new NotImplementedException();
        }

        public static float GetFloat(float min, float max)
        {
            throw new NotImplementedException();
        }

        public static int GetInt(int max)
        {
            throw new NotImplementedException();
        }

        public static int GetInt(int min, int max)
        {
            throw new NotImplementedException();
        }

        public static Vector2 GetVector(Vector2 min, Vector2 max)
        {
            throw new NotImplementedException();
        }

        public static Vector2 GetVector(float minX, float maxX, float minY, float maxY)
        {
            throw new NotImplementedException();
        }
    }
}
