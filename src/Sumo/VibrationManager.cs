using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class VibrationManager
    {
        private SumoGame _game;

        public VibrationManager(SumoGame game)
        {
            _game = game;
        }

        public void Update()
        {
        }

        public void AddLeftVibration(int playerId, float amount, int duration)
        {
            throw new NotImplementedException();
        }
    }
}
