using System.Collections.Generic;

namespace Sumo
{
    /// <summary>
    /// One of the four teams of a match: its players, their summed kills and score, and its
    /// place among the teams that have players (1 is the lead; equal teams share a place).
    /// </summary>
    public class Team
    {
        /// <summary>
        /// The name and colour of each team id.
        /// </summary>
        public static readonly TeamData[] TeamDatas =
        {
            new TeamData { Name = "red", Colour = new Colour( 1.0f, 0.3f, 0.3f, 1.0f ) },
            new TeamData { Name = "blue", Colour = new Colour( 0.3f, 0.55f, 1.0f, 1.0f ) },
            new TeamData { Name = "green", Colour = new Colour( 0.3f, 1.0f, 0.3f, 1.0f ) },
            new TeamData { Name = "yellow", Colour = new Colour( 1.0f, 1.0f, 0.3f, 1.0f ) },
        };

        public Team( int id )
        {
            Id = id;
        }

        public int Id { get; private set; }

        public int Ranking { get; set; }

        public List<Player> Players { get; } = new List<Player>();

        public TeamData Data
        {
            get { return TeamDatas[Id]; }
        }

        public int Kills
        {
            get
            {
                int kills = 0;
                foreach( Player player in Players )
                    kills += player.Kills;
                return kills;
            }
        }

        public int Score
        {
            get
            {
                int score = 0;
                foreach( Player player in Players )
                    score += player.Score;
                return score;
            }
        }

        /// <summary>
        /// The team's name for the results: the player's own name when it plays alone.
        /// </summary>
        public string DisplayName
        {
            get { return Players.Count == 1 ? Players[0].ProfileDisplayName : Data.Name + " team"; }
        }

        /// <summary>
        /// Moves the player into this team, out of the one it was in.
        /// </summary>
        public void AddPlayer( Player player )
        {
            if( player.Team != null )
                player.Team.Players.Remove( player );
            Players.Add( player );
            player.Team = this;
        }
    }
}
