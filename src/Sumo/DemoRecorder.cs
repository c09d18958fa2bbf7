using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class DemoRecorder
    {
        private SumoGame _game;

        public DemoRecorder(SumoGame game)
        {
            _game = game;
        }

        public void Stop()
        {
        }

        public DemoRecorderState State { get; set; }

        public void Record()
        {
            throw new NotImplementedException();
        }
    }
}
