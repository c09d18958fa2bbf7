using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class GameRules
    {
        public float ArenaSize { get; set; }

        public WeaponType DefaultWeaponType { get; set; }

        public int MatchTime { get; set; }

        public int MaxPowerups { get; set; }

        public int PowerupFrequency { get; set; }

        public PunchDamage PunchDamage { get; set; }

        public RingoutBehaviour RingoutBehaviour { get; set; }

        public int SpawnPowerups { get; set; }

        public bool TeamKills { get; set; }
    }
}
