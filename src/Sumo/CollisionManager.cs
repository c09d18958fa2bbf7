using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Swept collision tests.
    /// </summary>
    public class CollisionManager
    {
        /// <summary>
        /// Sweeps a unit circle from position by velocity (times 0 to 1) against a plane, from
        /// whichever side it starts. True when it touches the plane within the sweep:
        /// intersectionTime is then when (0 if it touches at the start) and
        /// intersectionNormalForce the velocity along the plane's normal.
        /// </summary>
        public static bool PlaneSweptCircleIntersect(Plane plane, Vector3 position, Vector3 velocity, ref float intersectionTime, ref float intersectionNormalForce)
        {
            float distance = plane.DotCoordinate(position);
            float normalVelocity = Vector3.Dot(plane.Normal, velocity);
            intersectionNormalForce = normalVelocity;

            if (Math.Abs(distance) <= 1.0f)
            {
                intersectionTime = 0.0f;
                return true;
            }

            if (normalVelocity == 0.0f)
                return false;

            float time = ((distance > 0.0f ? 1.0f : -1.0f) - distance) / normalVelocity;
            if (time < 0.0f || time > 1.0f)
                return false;

            intersectionTime = time;
            return true;
        }
    }
}
