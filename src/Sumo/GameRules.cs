namespace Sumo
{
    /// <summary>
    /// The rules of a match, as the game options menu sets them. The defaults are the menu's own:
    /// a three minute match in a middle-sized arena, walls that bounce, the standard weapon,
    /// normal punches and no team kills. Saved with the settings, so every member is public and
    /// read/write.
    /// </summary>
    public class GameRules
    {
        /// <summary>
        /// 0 to 1: the arena's size between its smallest and largest.
        /// </summary>
        public float ArenaSize { get; set; } = 0.5f;

        public WeaponType DefaultWeaponType { get; set; } = WeaponType.Standard;

        /// <summary>
        /// The length of a match in minutes, 1 to 10.
        /// </summary>
        public int MatchTime { get; set; } = 3;

        /// <summary>
        /// The most powerups in the arena at once, 0 to 8.
        /// </summary>
        public int MaxPowerups { get; set; } = 4;

        /// <summary>
        /// Seconds between powerup spawns, 1 to 20.
        /// </summary>
        public int PowerupFrequency { get; set; } = 10;

        public PunchDamage PunchDamage { get; set; } = PunchDamage.NormalDamage;

        public RingoutBehaviour RingoutBehaviour { get; set; } = RingoutBehaviour.Bounce;

        /// <summary>
        /// The number of powerups spawned each time, 0 to 8; 0 spawns none.
        /// </summary>
        public int SpawnPowerups { get; set; } = 2;

        /// <summary>
        /// Whether players can hurt their team mates.
        /// </summary>
        public bool TeamKills { get; set; }
    }
}
