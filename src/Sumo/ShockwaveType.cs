namespace Sumo
{
    /// <summary>
    /// Shockwave effect switch.
    /// </summary>
    public enum ShockwaveType
    {
        Off,
        On
    }
}
