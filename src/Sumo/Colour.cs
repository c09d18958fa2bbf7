using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A colour with float channels, 0 to 1 when shown. A struct, so copies can be changed without
    /// touching the original. The operators work on each channel, alpha included, and do not clamp,
    /// so a difference of two colours can hold negative steps; ToColor clamps.
    /// </summary>
    public struct Colour
    {
        public float R;

        public float G;

        public float B;

        public float A;

        /// <summary>
        /// An opaque colour.
        /// </summary>
        public Colour(float r, float g, float b)
            : this(r, g, b, 1.0f)
        {
        }

        public Colour(float r, float g, float b, float a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public static Colour Green { get { return new Colour(0.0f, 1.0f, 0.0f); } }

        public static Colour LightGrey { get { return new Colour(0.83f, 0.83f, 0.83f); } }

        public static Colour Orange { get { return new Colour(1.0f, 0.65f, 0.0f); } }

        public static Colour Red { get { return new Colour(1.0f, 0.0f, 0.0f); } }

        public static Colour White { get { return new Colour(1.0f, 1.0f, 1.0f); } }

        public static Colour Yellow { get { return new Colour(1.0f, 1.0f, 0.0f); } }

        /// <summary>
        /// The XNA colour, each channel clamped to 0..1. Alpha is not multiplied into the others.
        /// </summary>
        public Color ToColor()
        {
            return new Color(MathHelper.Clamp(R, 0, 1), MathHelper.Clamp(G, 0, 1), MathHelper.Clamp(B, 0, 1), MathHelper.Clamp(A, 0, 1));
        }

        public static Colour operator +(Colour a, Colour b)
        {
            return new Colour(a.R + b.R, a.G + b.G, a.B + b.B, a.A + b.A);
        }

        public static Colour operator -(Colour a, Colour b)
        {
            return new Colour(a.R - b.R, a.G - b.G, a.B - b.B, a.A - b.A);
        }

        public static Colour operator /(Colour a, float b)
        {
            return new Colour(a.R / b, a.G / b, a.B / b, a.A / b);
        }
    }
}
