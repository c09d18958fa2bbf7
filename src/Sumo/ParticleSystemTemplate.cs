using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class ParticleSystemTemplate
    {
        public float EmissionResidue;

        public IParticleEmitter Emitter;
    }
}
