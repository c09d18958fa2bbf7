/*
 * Emitter contract: set it up from a string and report its Vector2 position.
 */
using Microsoft.Xna.Framework;

namespace Sumo
{
    public interface IParticleEmitter
    {
        void SetData(string data);
        Vector2 GetPosition();
    }
}
