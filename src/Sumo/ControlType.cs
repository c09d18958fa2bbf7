namespace Sumo
{
    /// <summary>
    /// Input device a player uses; Unknown is the default value.
    /// </summary>
    public enum ControlType
    {
        Unknown,
        Mouse,
        GamePadPointer,
        GamePadKeyboard
    }
}
