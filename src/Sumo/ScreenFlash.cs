namespace Sumo
{
    /// <summary>
    /// A class representing the data for the screen flashing effect that a ship will invoke when it is shot.
    /// </summary>
    public class ScreenFlash
    {
        /// <summary>
        /// The colour of the flash.
        /// </summary>
        public Colour Colour;
        /// <summary>
        /// The frames to display the flash for.
        /// </summary>
        public int Duration;
        /// <summary>
        /// The amount to fade the colour between frames.
        /// </summary>
        public Colour ColourDelta;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="colour">The colour of the flash.</param>
        /// <param name="duration">The frames to display the flash for.</param>
        /// <param name="colourDelta">The amount to fade the colour between frames.</param>
        public ScreenFlash( Colour colour, int duration, Colour colourDelta )
        {
            Colour = colour;
            Duration = duration;
            ColourDelta = colourDelta;
        }
    }
}
