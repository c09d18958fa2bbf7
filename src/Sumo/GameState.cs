using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class GameState
    {
        public void Update()
        {
            OnUpdate();
        }

        public virtual void OnEnter()
        {
        }

        protected SumoGame _game = SumoGame.Instance;

        protected virtual void OnUpdate()
        {
            throw new NotImplementedException();
        }
    }
}
