using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A rectangle of floats. In the world y points up, so Top is the larger y. As a texture's
    /// source rectangle it holds texture coordinates (0 to 1), where v points down, so there Top is
    /// the smaller v.
    /// </summary>
    public struct Rect
    {
        public Rect(float top, float left, float bottom, float right)
        {
            Top = top;
            Left = left;
            Bottom = bottom;
            Right = right;
        }

        /// <summary>
        /// A world rectangle from its lower left corner and its size, e.g. a position of (-1, -1)
        /// and a size of (2, 2) give left -1, bottom -1, right 1, top 1.
        /// </summary>
        public Rect(Vector2 position, Vector2 size)
            : this(position.Y + size.Y, position.X, position.Y, position.X + size.X)
        {
        }

        public float Bottom { get; set; }

        public float Left { get; set; }

        public float Right { get; set; }

        public float Top { get; set; }

        /// <summary>
        /// Whether the point lies inside or on the edge, whichever way up the rectangle is.
        /// </summary>
        public bool Contains(Vector2 point)
        {
            return point.X >= Math.Min(Left, Right) && point.X <= Math.Max(Left, Right)
                && point.Y >= Math.Min(Top, Bottom) && point.Y <= Math.Max(Top, Bottom);
        }
    }
}
