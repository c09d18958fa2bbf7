using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class Player
    {
        public int PlayerId;

        /// <summary>
        /// This frame's intent, filled by Update from the player's controls or its bot profile and
        /// read by its ship: Thrust is the wanted movement (length at most 1), Aim the direction to
        /// face (zero keeps the current one), Fire and Punch the buttons held.
        /// </summary>
        public Vector2 Thrust;

        public Vector2 Aim;

        public bool Fire;

        public bool Punch;

        public void Update()
        {
        }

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
