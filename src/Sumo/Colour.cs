using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A colour with float channels, 0 to 1 when shown. A struct, so copies can be changed without
    /// touching the original. The operators work on each channel, alpha included, and do not clamp,
    /// so a difference of two colours can hold negative steps; ToColor clamps. R, G and B are kept
    /// apart from A here; the XNA colour has them multiplied by A, as XNA 4's blending expects.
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
        /// The XNA colour, each channel clamped to 0..1 and R, G and B multiplied by A (premultiplied
        /// alpha, which BlendState.AlphaBlend expects): (1, 0.5, 0, 0.5) gives (128, 64, 0, 128), so
        /// a colour whose A falls to 0 fades out entirely.
        /// </summary>
        public Color ToColor()
        {
            float a = MathHelper.Clamp(A, 0, 1);

            return new Color(MathHelper.Clamp(R, 0, 1) * a, MathHelper.Clamp(G, 0, 1) * a, MathHelper.Clamp(B, 0, 1) * a, a);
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
