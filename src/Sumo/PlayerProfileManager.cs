using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class PlayerProfileManager
    {
        private SumoGame _game;

        public PlayerProfileManager(SumoGame game)
        {
            _game = game;
        }

        public void LoadContent()
        {
        }

        public List<PlayerProfile> Profiles { get; set; }
    }
}
