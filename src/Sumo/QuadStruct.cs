using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public struct QuadStruct
    {
        public QuadStruct(Vector2 position, Vector2 size, float rotation)
        {
        }

        public QuadStruct(Vector2 position, float depth, Vector2 size, float rotation)
        {
        }
    }
}
