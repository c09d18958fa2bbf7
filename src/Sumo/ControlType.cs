namespace Sumo
{
    /// <summary>
    /// Input device a player uses.
    /// </summary>
    public enum ControlType
    {
        Unknown,
        Mouse,
        GamePadPointer,
        GamePadKeyboard
    }
}
