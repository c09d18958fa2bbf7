namespace KiloWatt.Runtime.Support
{
    /// <summary>
    /// Takes no arguments and returns nothing, so any inputs must be captured by the delegate.
    /// </summary>
    public delegate void TaskFunction();
}
