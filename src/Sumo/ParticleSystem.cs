using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class ParticleSystem : Actor
    {
        public ParticleSystem(SumoGame game)
            : base(game)
        {
        }

        public float Lifetime;

        public ParticleSystemTemplate Template;
    }
}
