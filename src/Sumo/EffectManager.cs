using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class EffectManager
    {
        private SumoGame _game;

        public EffectManager(SumoGame game)
        {
            _game = game;
        }

        public void LoadContent()
        {
        }

        public Effect GetEffect(string name)
        {
            throw new NotImplementedException();
        }
    }
}
