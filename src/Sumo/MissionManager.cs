using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class MissionManager
    {
        private SumoGame _game;

        public MissionManager(SumoGame game)
        {
            _game = game;
        }

        public void LoadContent()
        {
        }

        public Mission CurrentMission { get; set; }

        public List<Mission> GetMissions(Difficulty difficulty)
        {
            throw new NotImplementedException();
        }

        public void SetMissionId(Difficulty difficulty, int missionId)
        {
            throw new NotImplementedException();
        }
    }
}
