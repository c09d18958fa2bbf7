using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    /// <summary>
    /// The four player seats and the four teams. The setup menus seat players and put them in
    /// teams through GetPlayer and Teams; BeginMatch then takes the first PlayerCount seats as the
    /// match's players, and the rankings follow every kill and score.
    /// </summary>
    public class TeamManager
    {
        public const int MaxPlayers = 4;

        /// <summary>
        /// The players of the match, in player id order.
        /// </summary>
        public List<Player> Players { get; } = new List<Player>();

        public List<Team> Teams { get; } = new List<Team>();

        /// <summary>
        /// The human player that the keyboard drives (with the mouse for a mouse player): the
        /// first one without a connected pad, or else the first human. Null when all are bots.
        /// </summary>
        public Player KeyboardPlayer { get; private set; }

        private SumoGame _game;
        private readonly Player[] _seats = new Player[MaxPlayers];

        public TeamManager( SumoGame game )
        {
            _game = game;
            for( int i = 0; i < MaxPlayers; i++ )
            {
                _seats[i] = new Player( game, i );
                Teams.Add( new Team( i ) );
            }
        }

        /// <summary>
        /// The player in a seat 0 to 3, or null for any other id.
        /// </summary>
        public Player GetPlayer( int playerId )
        {
            return playerId >= 0 && playerId < MaxPlayers ? _seats[playerId] : null;
        }

        public void RemoveTeamMembers()
        {
            foreach( Team team in Teams )
            {
                foreach( Player player in team.Players )
                    player.Team = null;
                team.Players.Clear();
            }
        }

        /// <summary>
        /// Starts a match with the first playerCount seats: clears their results, drops the other
        /// seats from the teams, gives a player left without a team an empty team of its own, and
        /// picks the keyboard's player.
        /// </summary>
        public void BeginMatch( int playerCount )
        {
            Players.Clear();
            for( int i = 0; i < MaxPlayers; i++ )
            {
                Player player = _seats[i];
                player.BeginMatch();
                if( i < playerCount )
                    Players.Add( player );
                else if( player.Team != null )
                {
                    player.Team.Players.Remove( player );
                    player.Team = null;
                }
            }

            foreach( Player player in Players )
            {
                if( player.Team == null )
                    Teams.Find( team => team.Players.Count == 0 ).AddPlayer( player );
            }

            KeyboardPlayer = Players.Find( player => !player.IsBot && !GamePad.GetState( player.PlayerIndex ).IsConnected )
                ?? Players.Find( player => !player.IsBot );
            UpdateRankings();
        }

        /// <summary>
        /// The teams that have players in the match.
        /// </summary>
        public List<Team> ActiveTeams
        {
            get { return Teams.FindAll( team => team.Players.Count > 0 ); }
        }

        /// <summary>
        /// Ranks the teams by kills, then score: a team's ranking is one more than the number of
        /// teams ahead of it.
        /// </summary>
        public void UpdateRankings()
        {
            List<Team> teams = ActiveTeams;
            foreach( Team team in teams )
            {
                int ranking = 1;
                foreach( Team other in teams )
                {
                    if( other.Kills > team.Kills || (other.Kills == team.Kills && other.Score > team.Score) )
                        ranking++;
                }
                team.Ranking = ranking;
            }
        }

        /// <summary>
        /// The match's players in the order of the standings: by their team's ranking, then by
        /// their own kills and score.
        /// </summary>
        public List<Player> Standings
        {
            get
            {
                List<Player> players = new List<Player>( Players );
                players.Sort( ( a, b ) =>
                {
                    if( a.Team.Ranking != b.Team.Ranking )
                        return a.Team.Ranking.CompareTo( b.Team.Ranking );
                    if( a.Kills != b.Kills )
                        return b.Kills.CompareTo( a.Kills );
                    if( a.Score != b.Score )
                        return b.Score.CompareTo( a.Score );
                    return a.PlayerId.CompareTo( b.PlayerId );
                } );
                return players;
            }
        }
    }
}
