/*
 * None is -1, so Opaque is 0 and is what a default value holds.
 */
namespace Sumo
{
    public enum RenderState
    {
        None = -1,
        Opaque,
        Transparent,
        Particle
    }
}
