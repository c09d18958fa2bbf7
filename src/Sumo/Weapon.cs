using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class Weapon : Actor
    {
        public Weapon(SumoGame game)
            : base(game)
        {
        }

        protected virtual Bullet CreateBullet()
        {
            throw new NotImplementedException();
        }
    }
}
