using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class Hud
    {
        private SumoGame _game;

        public Hud(SumoGame game)
        {
            _game = game;
        }

        public void LoadContent()
        {
        }

        public void Update()
        {
        }

        public void Draw()
        {
        }

        public void PulseTime()
        {
            throw new NotImplementedException();
        }

        public void UpdateTimeRemaining(int secondsRemaining, int minutesRemaining)
        {
            throw new NotImplementedException();
        }
    }
}
