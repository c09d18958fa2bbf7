using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public static class SpawnSystem
    {
        public static void DefaultSpawn(Actor actor)
        {
            throw new NotImplementedException();
        }

        public static bool HandleSpawning(Actor actor)
        {
            throw new NotImplementedException();
        }
    }
}
