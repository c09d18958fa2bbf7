using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class TeamManager
    {
        /// <summary>
        /// The players of the match, in player id order.
        /// </summary>
        public List<Player> Players { get; } = new List<Player>();

        private SumoGame _game;

        public TeamManager(SumoGame game)
        {
            _game = game;
        }

        public Player GetPlayer(int playerId)
        {
            return null;
        }

        public List<Team> Teams { get; set; }

        public void RemoveTeamMembers()
        {
            throw new NotImplementedException();
        }
    }
}
