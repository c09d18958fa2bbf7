/*
 * Pairs a particle system template with a delay, a lifetime and a Vector2 offset.
 */
using Microsoft.Xna.Framework;
namespace Sumo
{
    public struct ParticleEffect
    {
        public ParticleSystemTemplate Template;
        public float Delay;
        public float Lifetime;
        public Vector2 Offset;
    }
}
