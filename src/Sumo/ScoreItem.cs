using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class ScoreItem
    {
        public int Deaths;

        public string Key;

        public int Kills;

        public string Name;

        public int Score;
    }
}
