using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Puts each seat of the match in one of the four teams: a tile per seat (the humans that
    /// joined, then the bots, as the game options menu seats them) sits in its team's column, and
    /// left and right (or a click) move it. Next saves the teams to GameOptions.Team1Id..Team4Id
    /// and goes on to the player setup; it needs at least two teams.
    /// </summary>
    public class TeamSetupMenu : Menu
    {
        private static readonly float[] TeamX = { -9.0f, -3.0f, 3.0f, 9.0f };

        /// <summary>
        /// An AssignTeamControl that left, right and a click move between the team columns.
        /// </summary>
        private class TeamTile : AssignTeamControl
        {
            public TeamTile( SumoGame game )
                : base( game )
            {
            }

            public void SetTeam( int teamId )
            {
                Value = teamId;
                Position.X = TeamX[teamId];
                Tint = Team.TeamDatas[teamId].Colour;
            }

            public override string LeftRightButtonText
            {
                get { return "change team"; }
            }

            public override string AButtonText
            {
                get { return "change team"; }
            }

            protected override bool OnDecreaseValue()
            {
                if( Value <= 0 )
                    return false;
                SetTeam( Value - 1 );
                return true;
            }

            protected override bool OnIncreaseValue()
            {
                if( Value >= TeamX.Length - 1 )
                    return false;
                SetTeam( Value + 1 );
                return true;
            }

            protected override void OnClick( EventArgs e )
            {
                SetTeam( (Value + 1) % TeamX.Length );
                _game.PlaySound( "MenuItemChange" );
                base.OnClick( e );
            }

            /// <summary>
            /// The focused tile is drawn white rather than in its team's colour.
            /// </summary>
            protected override void OnDraw( WorldSpriteBatch worldSpriteBatch, float percentDone )
            {
                Colour tint = Tint;
                if( HasFocus )
                    Tint = Colour.White;
                base.OnDraw( worldSpriteBatch, percentDone );
                Tint = tint;
            }
        }

        private readonly List<TeamTile> _tiles = new List<TeamTile>();
        private readonly LabelControl _messageLabel;

        public TeamSetupMenu( SumoGame game, string title )
            : base( game, title )
        {
            for( int team = 0; team < TeamX.Length; team++ )
            {
                LabelControl teamLabel = new LabelControl( _game );
                teamLabel.Position = new Vector2( TeamX[team], 4.0f );
                teamLabel.Text = Team.TeamDatas[team].Name;
                teamLabel.Font = _bitmapFont;
                teamLabel.FontSize = FontSize;
                teamLabel.Tint = Team.TeamDatas[team].Colour;
                teamLabel.TextAlign = TextAlign.Centre;
                AddControl( teamLabel, -1 );
            }

            // Tab 0 is next and 1 back, so the tiles take 2 to 5 from the top.
            for( int seat = 0; seat < TeamManager.MaxPlayers; seat++ )
            {
                TeamTile tile = new TeamTile( _game );
                tile.Position = new Vector2( TeamX[0], 2.5f - seat * 1.6f );
                tile.Size = new Vector2( 5.5f, 1.3f );
                tile.GamepicTextureInfo = _game.TextureManager.GetTextureInfo( "TeamTile" );
                tile.Font = _bitmapFont;
                tile.HelpText = "left and right move the player to another team";
                AddControl( tile, seat + 2 );
                _tiles.Add( tile );
            }

            _messageLabel = new LabelControl( _game );
            _messageLabel.Position = new Vector2( 0.0f, -4.0f );
            _messageLabel.Text = string.Empty;
            _messageLabel.Font = _bitmapFont;
            _messageLabel.FontSize = SmallFontSize;
            _messageLabel.Tint = CaptionColour;
            _messageLabel.TextAlign = TextAlign.Centre;
            AddControl( _messageLabel, -1 );

            TextButtonControl nextButton = new TextButtonControl( _game );
            nextButton.Position = new Vector2( 0.0f, -5.0f );
            nextButton.Text = "next";
            nextButton.Click += new EventHandler( NextButtonClick );
            nextButton.Font = _bitmapFont;
            nextButton.FontSize = FontSize;
            nextButton.Tint = StandardColour;
            nextButton.TextAlign = TextAlign.Centre;
            nextButton.HelpText = "go to the next menu";

            TextButtonControl backButton = new TextButtonControl( _game );
            backButton.Position = new Vector2( 0.0f, -6.0f );
            backButton.Text = "back";
            backButton.Click += new EventHandler( BackButtonClick );
            backButton.Font = _bitmapFont;
            backButton.FontSize = FontSize;
            backButton.Tint = StandardColour;
            backButton.TextAlign = TextAlign.Centre;
            backButton.HelpText = "return to the previous menu";

            AddControl( nextButton, 0 );
            AddControl( backButton, 1 );
            ShowSeats();
        }

        public void SetTeam( int seat, int teamId )
        {
            _tiles[seat].SetTeam( teamId );
        }

        protected override void OnAddedToManager()
        {
            _messageLabel.Text = string.Empty;
            ShowSeats();
        }

        protected override bool OnBack()
        {
            SaveOptions();
            Close();
            return true;
        }

        /// <summary>
        /// Names the tiles in seat order (the joined humans, then the bots), shows one for each
        /// seat of the match, and puts each in its saved team (a seat without one in its own).
        /// </summary>
        private void ShowSeats()
        {
            GameOptions options = _game.EnvironmentSettings.GameOptions;
            List<string> names = new List<string>();
            foreach( string name in new[] { options.Player1, options.Player2, options.Player3, options.Player4 } )
            {
                if( !string.IsNullOrEmpty( name ) )
                    names.Add( name );
            }
            string[] bots = { options.Bot1, options.Bot2, options.Bot3, options.Bot4 };
            for( int i = 0; i < options.BotCount && names.Count < TeamManager.MaxPlayers; i++ )
                names.Add( bots[i] );

            int[] teamIds = { options.Team1Id, options.Team2Id, options.Team3Id, options.Team4Id };
            for( int seat = 0; seat < _tiles.Count; seat++ )
            {
                _tiles[seat].Visible = seat < names.Count;
                _tiles[seat].PlayerName = seat < names.Count ? names[seat] : string.Empty;
                _tiles[seat].SetTeam( teamIds[seat] >= 0 && teamIds[seat] < TeamX.Length ? teamIds[seat] : seat );
            }
        }

        /// <summary>
        /// The number of different teams that the shown seats are in.
        /// </summary>
        public int TeamCount
        {
            get
            {
                HashSet<int> teams = new HashSet<int>();
                foreach( TeamTile tile in _tiles )
                {
                    if( tile.Visible )
                        teams.Add( tile.Value );
                }
                return teams.Count;
            }
        }

        private void NextButtonClick( object sender, EventArgs e )
        {
            if( TeamCount < 2 )
            {
                _messageLabel.Text = "put the players in at least two teams";
                return;
            }
            SaveOptions();
            _menuManager.AddMenu( _menuManager.GetMenu( MenuType.PlayerSetup ) );
        }

        private void BackButtonClick( object sender, EventArgs e )
        {
            OnBack();
        }

        private void SaveOptions()
        {
            GameOptions options = _game.EnvironmentSettings.GameOptions;
            options.Team1Id = _tiles[0].Value;
            options.Team2Id = _tiles[1].Value;
            options.Team3Id = _tiles[2].Value;
            options.Team4Id = _tiles[3].Value;
        }
    }
}
