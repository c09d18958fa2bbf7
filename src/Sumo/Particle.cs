using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class Particle
    {
        public bool Active;

        public Vector2 Position;

        public Color Tint;

        public void Reset(ParticleSystemTemplate template)
        {
            throw new NotImplementedException();
        }
    }
}
