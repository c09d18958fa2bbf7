using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class PlayerProfile
    {
        public int[] EasyKills;

        public string Guid;

        public int[] HardKills;

        public int[] MediumKills;

        public string Name;

        public string Password;
    }
}
