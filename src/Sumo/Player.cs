using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class Player
    {
        public BotProfile BotProfile { get; set; }

        public ControlType ControlType { get; set; }

        public PlayerIndex PlayerIndex { get; set; }

        public PlayerProfile Profile { get; set; }

        public string ProfileDisplayName { get; set; }

        public Ship Ship { get; set; }

        public Team Team { get; set; }

        public void AddKills(int kills, int victimPlayerId)
        {
            throw new NotImplementedException();
        }

        public int AddScore(int score, int victimPlayerId)
        {
            throw new NotImplementedException();
        }
    }
}
