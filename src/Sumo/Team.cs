using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class Team
    {
        public int Id { get; set; }

        public int Ranking { get; set; }

        public void AddPlayer(Player player)
        {
            throw new NotImplementedException();
        }
    }
}
