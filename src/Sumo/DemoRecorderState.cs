/*
 * Demo recorder modes; Stopped is zero, so a default value reads as stopped.
 */
namespace Sumo
{
    public enum DemoRecorderState
    {
        Stopped,
        Playing,
        Recording,
        Paused
    }
}
