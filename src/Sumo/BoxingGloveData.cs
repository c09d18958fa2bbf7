using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class BoxingGloveData
    {
        public float Damage;

        public int MaxPunchingTicks;

        public int MaxRechargingTicks;

        public float Speed;
    }
}
