namespace Sumo
{
    /// <summary>
    /// Arena grid display setting.
    /// </summary>
    public enum GridEffect
    {
        Off,
        Static,
        Glow,
        Dynamic
    }
}
