using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class Mission
    {
        public int BronzeMedal;

        public string Description;

        public GameOptions GameOptions;

        public int GoldMedal;

        public int SilverMedal;

        public string Title;
    }
}
