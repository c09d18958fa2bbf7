namespace Sumo
{
    /// <summary>
    /// A mouse position, X and Y.
    /// </summary>
    public struct MouseData
    {
        /// <summary>
        /// The X value.
        /// </summary>
        int X;

        /// <summary>
        /// The Y value.
        /// </summary>
        int Y;
    }
}
