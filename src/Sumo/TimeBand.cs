/*
 * A time interval as start and end floats, both zero by default.
 */
namespace Sumo
{
    public struct TimeBand
    {
        public float StartTime;
        public float EndTime;
    }
}
