namespace Sumo
{
    /// <summary>
    /// Whether play is single player or multiplayer; None is the default value.
    /// </summary>
    public enum PlayerStyle
    {
        None,
        SinglePlayer,
        Multiplayer
    }
}
