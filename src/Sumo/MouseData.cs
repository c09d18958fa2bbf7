namespace Sumo
{
    /// <summary>
    /// Both fields are private with no members to read them, so code outside the struct cannot use
    /// them.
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
