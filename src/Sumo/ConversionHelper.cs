/*
 * Parses text values into vectors, colours, booleans, integers and floats. The font loader in this
 * program uses it for values read from XML. Numbers are parsed with the invariant culture, so a
 * decimal point reads the same on every locale. Null or empty input returns a default instead of
 * throwing. Text that is not empty but malformed goes to the framework parse methods, which throw.
 */
using System;
using System.Globalization;
using Microsoft.Xna.Framework;

namespace Sumo
{
    public static class ConversionHelper
    {
        public static Vector2 ToVector2(String value)
        {
            if(String.IsNullOrEmpty(value) == true)
            {
                return Vector2.Zero;
            }

            // Expects "x,y" with optional spaces; for example, "1.5, -2" gives (1.5, -2). Parts
            // after the second are ignored. With fewer than two parts, values[1] throws an index
            // exception.
            var values = value.Split(',');

            var x = ToFloat(values[0].Trim());

            var y = ToFloat(values[1].Trim());

            return new Vector2(x, y);
        }

        public static Colour ToColour(String value)
        {
            if(String.IsNullOrEmpty(value) == true)
            {
                return Colour.White;
            }

            // Expects four comma-separated parts in red, green, blue, alpha order; for example,
            // "1,0,0,1" gives opaque red. Null or empty text gives White rather than a zero
            // colour.
            var values = value.Split(',');

            var r = ToFloat(values[0].Trim());

            var g = ToFloat(values[1].Trim());

            var b = ToFloat(values[2].Trim());

            var a = ToFloat(values[3].Trim());

            return new Colour(r, g, b, a);
        }

        public static Boolean ToBool(String value)
        {
            return ToBool(value, false);
        }

        public static Boolean ToBool(String value, Boolean defaultValue)
        {
            var b = defaultValue;

            if(String.IsNullOrEmpty(value) == false)
            {
                // Boolean.Parse accepts "true" or "false" in any letter case and throws on
                // anything else.
                b = Boolean.Parse(value);
            }

            return b;            
        }

        public static Int32 ToInt(String value)
        {
            return ToInt(value, 0);
        }

        public static Int32 ToInt(String value, Int32 defaultValue)
        {
            var i = defaultValue;

            if(String.IsNullOrEmpty(value) == false)
            {
                i = Int32.Parse(value, CultureInfo.InvariantCulture);
            }

            return i;
        }

        public static Single ToFloat(String value)
        {
            return ToFloat(value, 0.0f);
        }

        public static Single ToFloat(String value, Single defaultValue)
        {
            var f = defaultValue;

            if(String.IsNullOrEmpty(value) == false)
            {
                f = Single.Parse(value, CultureInfo.InvariantCulture);
            }

            return f;
        }
    }
}
