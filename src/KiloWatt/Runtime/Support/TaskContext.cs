namespace KiloWatt.Runtime.Support
{
    /// <summary>
    /// The thread context a Worker runs its task in.
    /// </summary>
    public class TaskContext
    {
    }
}
