/*
 * Two camera kinds: Overlay is 0, the default value, and Game is 1.
 */
namespace Sumo
{
    public enum CameraType
    {
        Overlay,
        Game
    }
}
