using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public struct Rect
    {
        public Rect(float top, float left, float bottom, float right)
        {
        }

        public Rect(Vector2 position, Vector2 size)
        {
        }

        public float Bottom { get; set; }

        public float Left { get; set; }

        public float Right { get; set; }

        public float Top { get; set; }

        public bool Contains(Vector2 point)
        {
            throw new NotImplementedException();
        }
    }
}
