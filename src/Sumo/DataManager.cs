using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class DataManager
    {
        private SumoGame _game;

        public DataManager(SumoGame game)
        {
            _game = game;
        }

        public void LoadContent()
        {
        }

        public ActorData ActorData(ActorClass actorClass)
        {
            throw new NotImplementedException();
        }

        public BoxingGloveData BoxingGloveData(string name)
        {
            throw new NotImplementedException();
        }

        public List<ShipData> ShipList { get; set; }
    }
}
