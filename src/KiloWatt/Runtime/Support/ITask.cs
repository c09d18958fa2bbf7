namespace KiloWatt.Runtime.Support
{
    /// <summary>
    /// A unit of work that a Worker runs.
    /// </summary>
    public interface ITask
    {
    }
}
