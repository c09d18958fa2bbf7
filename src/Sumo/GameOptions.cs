using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class GameOptions
    {
        public string Bot1 { get; set; }

        public string Bot2 { get; set; }

        public string Bot3 { get; set; }

        public string Bot4 { get; set; }

        public int BotCount { get; set; }

        public GameRules GameRules { get; set; }

        public int HumanCount { get; set; }

        public string MissionName { get; set; }

        public string Player1 { get; set; }

        public string Player2 { get; set; }

        public string Player3 { get; set; }

        public string Player4 { get; set; }

        public int PlayerCount { get; set; }

        public string Ship1 { get; set; }

        public string Ship2 { get; set; }

        public string Ship3 { get; set; }

        public string Ship4 { get; set; }

        public string SinglePlayerProfile { get; set; }

        public int Team1Id { get; set; }

        public int Team2Id { get; set; }

        public int Team3Id { get; set; }

        public int Team4Id { get; set; }
    }
}
