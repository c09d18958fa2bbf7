using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class ScoreItemTimeAttack
    {
        public string Key;

        public int Level;

        public string Name;

        public int Score;

        public int Time;
    }
}
