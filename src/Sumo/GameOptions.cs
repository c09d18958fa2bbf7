namespace Sumo
{
    /// <summary>
    /// A match as the setup menus describe it: the human players' profile names (an empty name is
    /// an empty seat), the bots, the ships, the team of each seat and the rules. Saved with the
    /// settings, so every member is public and read/write.
    /// </summary>
    public class GameOptions
    {
        public string Bot1 { get; set; }

        public string Bot2 { get; set; }

        public string Bot3 { get; set; }

        public string Bot4 { get; set; }

        public int BotCount { get; set; } = 1;

        public GameRules GameRules { get; set; } = new GameRules();

        /// <summary>
        /// The number of human players, set by the choose players menu.
        /// </summary>
        public int HumanCount { get; set; } = 1;

        public string MissionName { get; set; }

        public string Player1 { get; set; }

        public string Player2 { get; set; }

        public string Player3 { get; set; }

        public string Player4 { get; set; }

        public int PlayerCount { get; set; } = 2;

        public string Ship1 { get; set; }

        public string Ship2 { get; set; }

        public string Ship3 { get; set; }

        public string Ship4 { get; set; }

        public string SinglePlayerProfile { get; set; }

        /// <summary>
        /// The team (0 to 3) of each seat; -1 is none. By default every seat is a team of its own.
        /// </summary>
        public int Team1Id { get; set; } = 0;

        public int Team2Id { get; set; } = 1;

        public int Team3Id { get; set; } = 2;

        public int Team4Id { get; set; } = 3;
    }
}
