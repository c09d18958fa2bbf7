using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public struct Colour
    {
        public float R;

        public float G;

        public float B;

        public float A;

        public Colour(float r, float g, float b)
        {
        }

        public Colour(float r, float g, float b, float a)
        {
        }

        public static Colour Green { get; set; }

        public static Colour LightGrey { get; set; }

        public static Colour Orange { get; set; }

        public static Colour Red { get; set; }

        public static Colour White { get; set; }

        public static Colour Yellow { get; set; }

        public Color ToColor()
        {
            throw new NotImplementedException();
        }

        public static Colour operator +(Colour a, Colour b)
        {
            throw new NotImplementedException();
        }

        public static Colour operator -(Colour a, Colour b)
        {
            throw new NotImplementedException();
        }

        public static Colour operator /(Colour a, float b)
        {
            throw new NotImplementedException();
        }
    }
}
