/*
 * Left and right warning flags, both false in a default value.
 */
namespace Sumo
{
    public struct DangerWarning
    {
        public bool Left;
        public bool Right;
    }
}
