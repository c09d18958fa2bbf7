/*
 * Contract for running one debug command from its text; a host can stack several of these.
 */
namespace PerformanceMeasuring.GameDebugTools
{
    public interface IDebugCommandExecutioner
    {
        void ExecuteCommand(string command);
    }
}
