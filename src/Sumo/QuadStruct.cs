using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A quad in the world: its centre, its depth (z), its size and its rotation in radians,
    /// counter-clockwise.
    /// </summary>
    public struct QuadStruct
    {
        public Vector2 Position;

        public float Depth;

        public Vector2 Size;

        public float Rotation;

        /// <summary>
        /// A quad on the z = 0 plane.
        /// </summary>
        public QuadStruct(Vector2 position, Vector2 size, float rotation)
            : this(position, 0.0f, size, rotation)
        {
        }

        public QuadStruct(Vector2 position, float depth, Vector2 size, float rotation)
        {
            Position = position;
            Depth = depth;
            Size = size;
            Rotation = rotation;
        }

        /// <summary>
        /// Writes the corners in the order top left, top right, bottom left, bottom right.
        /// </summary>
        public void GetCorners(Vector3[] corners)
        {
            float cos = (float)System.Math.Cos(Rotation);
            float sin = (float)System.Math.Sin(Rotation);
            float halfX = Size.X / 2.0f;
            float halfY = Size.Y / 2.0f;

            for (int i = 0; i < 4; i++)
            {
                float x = (i % 2 == 0) ? -halfX : halfX;
                float y = (i < 2) ? halfY : -halfY;
                corners[i] = new Vector3(Position.X + x * cos - y * sin, Position.Y + x * sin + y * cos, Depth);
            }
        }
    }
}
