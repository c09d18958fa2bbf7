namespace Sumo
{
    /// <summary>
    /// Whether play is single player or multiplayer.
    /// </summary>
    public enum PlayerStyle
    {
        None,
        SinglePlayer,
        Multiplayer
    }
}
