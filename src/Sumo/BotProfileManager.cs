using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class BotProfileManager
    {
        private SumoGame _game;

        public BotProfileManager(SumoGame game)
        {
            _game = game;
        }

        public void LoadContent()
        {
        }

        public List<BotProfile> Profiles { get; set; }
    }
}
