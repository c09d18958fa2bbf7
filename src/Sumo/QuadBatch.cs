using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class QuadBatch
    {
        private SumoGame _game;

        public QuadBatch(SumoGame game)
        {
            _game = game;
        }

        public void Begin(Effect effect)
        {
            throw new NotImplementedException();
        }

        public void Draw(QuadStruct quad, Color tint, RenderState renderState)
        {
            throw new NotImplementedException();
        }

        public void End()
        {
            throw new NotImplementedException();
        }
    }
}
