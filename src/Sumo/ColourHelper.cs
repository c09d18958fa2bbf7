using Microsoft.Xna.Framework;

namespace Sumo
{
    public static class ColourHelper
    {
        /// <summary>
        /// Blends each channel, alpha included: amount 0 gives value1, 1 gives value2.
        /// </summary>
        public static Colour Lerp(Colour value1, Colour value2, float amount)
        {
            return new Colour(MathHelper.Lerp(value1.R, value2.R, amount), MathHelper.Lerp(value1.G, value2.G, amount), MathHelper.Lerp(value1.B, value2.B, amount), MathHelper.Lerp(value1.A, value2.A, amount));
        }
    }
}
