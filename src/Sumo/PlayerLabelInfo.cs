namespace Sumo
{
    /// <summary>
    /// Label shown by a player.
    /// </summary>
    public enum PlayerLabelInfo
    {
        None,
        Position,
        PositionName
    }
}
