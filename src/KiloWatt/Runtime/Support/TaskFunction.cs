/*
 * Parameterless delegate with no return value, holding a unit of work for a task.
 */
namespace KiloWatt.Runtime.Support
{
    public delegate void TaskFunction();
}
