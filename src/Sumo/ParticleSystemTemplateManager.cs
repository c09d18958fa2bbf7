using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class ParticleSystemTemplateManager
    {
        private SumoGame _game;

        public ParticleSystemTemplateManager(SumoGame game)
        {
            _game = game;
        }

        public void LoadContent()
        {
        }

        public ParticleSystemTemplate GetTemplate(string name)
        {
            throw new NotImplementedException();
        }
    }
}
