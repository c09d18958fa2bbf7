namespace Sumo
{
    /// <summary>
    /// Shockwave effect switch; Off is zero and therefore the default.
    /// </summary>
    public enum ShockwaveType
    {
        Off,
        On
    }
}
