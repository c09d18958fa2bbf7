using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class CollisionManager
    {
        public static bool PlaneSweptCircleIntersect(Plane plane, Vector3 position, Vector3 velocity, ref float intersectionTime, ref float intersectionNormalForce)
        {
            throw new NotImplementedException();
        }
    }
}
