using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class ActorFactory
    {
        private SumoGame _game;

        public ActorFactory(SumoGame game)
        {
            _game = game;
        }

        public Actor Create(ActorClass actorClass)
        {
            throw new NotImplementedException();
        }
    }
}
