namespace Sumo
{
    /// <summary>
    /// Arena grid display setting; Off is zero and therefore the default.
    /// </summary>
    public enum GridEffect
    {
        Off,
        Static,
        Glow,
        Dynamic
    }
}
