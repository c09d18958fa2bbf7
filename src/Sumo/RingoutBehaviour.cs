/*
 * Ring-out outcome: Bounce is 0 and the default, Explode is 1.
 */
namespace Sumo
{
    public enum RingoutBehaviour
    {
        Bounce,
        Explode
    }
}
