/*
 * Emitter shapes; Point is zero, so an unset value holds Point.
 */
namespace Sumo
{
    public enum ParticleEmitterType
    {
        Point,
        Circle,
        Rectangle,
        Ring
    }
}
