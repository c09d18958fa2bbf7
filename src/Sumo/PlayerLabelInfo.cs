namespace Sumo
{
    /// <summary>
    /// Label shown by a player; None is zero and therefore the default value.
    /// </summary>
    public enum PlayerLabelInfo
    {
        None,
        Position,
        PositionName
    }
}
