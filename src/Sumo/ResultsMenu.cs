/*
 * Builds a fixed table of labels once and refills it from the TeamManager's standings both at
 * construction and each time the menu is added to its manager, so the table shows the standings
 * current at that time. The winner line, five headings and one row of five labels for each
 * possible player are created up front. Rows past the number of players in the standings are
 * hidden, not removed. Continue and back share one path that closes this menu and opens the main
 * menu.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// The standings after a match: the winner, then each player's place, team, kills, deaths and
    /// score, best first. Continue (or back) returns to the main menu. Other parts may add their
    /// own controls (a mission's medals) through AddResultControl.
    /// </summary>
    public class ResultsMenu : Menu
    {
        /// <summary>
        /// One x position per heading: the player column is left-aligned at -11 and the other four
        /// are centred at -1, 3, 6.5 and 10.5.
        /// </summary>
        private static readonly float[] ColumnX = { -11.0f, -1.0f, 3.0f, 6.5f, 10.5f };

        private readonly LabelControl _winnerLabel;
        private readonly List<LabelControl[]> _rows = new List<LabelControl[]>();

        public ResultsMenu( SumoGame game, string title )
            : base( game, title )
        {
            _winnerLabel = NewLabel( new Vector2( 0.0f, 4.5f ), TextAlign.Centre, CaptionColour );
            _winnerLabel.FontSize = FontSize * 1.5f;
            AddControl( _winnerLabel, -1 );

            string[] headings = { "player", "team", "kills", "deaths", "score" };
            for( int column = 0; column < headings.Length; column++ )
            {
                LabelControl heading = NewLabel( new Vector2( ColumnX[column], 2.75f ), column == 0 ? TextAlign.CentreLeft : TextAlign.Centre, LabelColour );
                heading.Text = headings[column];
                AddControl( heading, -1 );
            }

            // One row for each possible player, one unit apart going down from y 1.5, e.g. row 0
            // sits at 1.5 and row 3 at -1.5.
            for( int row = 0; row < TeamManager.MaxPlayers; row++ )
            {
                LabelControl[] labels = new LabelControl[headings.Length];
                for( int column = 0; column < labels.Length; column++ )
                {
                    labels[column] = NewLabel( new Vector2( ColumnX[column], 1.5f - row ), column == 0 ? TextAlign.CentreLeft : TextAlign.Centre, StandardColour );
                    AddControl( labels[column], -1 );
                }
                _rows.Add( labels );
            }

            TextButtonControl continueButton = new TextButtonControl( _game );
            continueButton.Position = new Vector2( 0.0f, -5.0f );
            continueButton.Text = "continue";
            continueButton.Click += new EventHandler( ContinueButtonClick );
            continueButton.Font = _bitmapFont;
            continueButton.FontSize = FontSize;
            continueButton.Tint = StandardColour;
            continueButton.TextAlign = TextAlign.Centre;
            continueButton.HelpText = "return to the main menu";
            AddControl( continueButton, 0 );

            // Fills the labels now; OnAddedToManager fills them again from the standings at that
            // time.
            ShowResults();
        }

        /// <summary>
        /// The winner as shown: the leading team or player, or a draw.
        /// </summary>
        public string WinnerText
        {
            get { return _winnerLabel.Text; }
        }

        /// <summary>
        /// Adds a control of another part's (for example a medal gained) to the results.
        /// </summary>
        public void AddResultControl( MenuControl control, int tabIndex )
        {
            AddControl( control, tabIndex );
        }

        protected override void OnAddedToManager()
        {
            ShowResults();
        }

        protected override bool OnBack()
        {
            Close();
            // Closes this menu before adding the manager's main menu; the continue button's click
            // takes this same path.
            _menuManager.AddMenu( _menuManager.GetMenu( MenuType.Main ) );
            return true;
        }

        private void ContinueButtonClick( object sender, EventArgs e )
        {
            OnBack();
        }

        /// <summary>
        /// Fills the rows from the team manager's standings; rows without a player are hidden.
        /// </summary>
        private void ShowResults()
        {
            // A winner is named only when exactly one team is ranked 1; a tie at rank 1 (e.g.
            // rankings 1, 1, 3) or no team at rank 1 shows a draw.
            List<Team> leaders = _game.TeamManager.ActiveTeams.FindAll( team => team.Ranking == 1 );
            if( leaders.Count == 1 )
                _winnerLabel.Text = leaders[0].DisplayName + " wins";
            else
                _winnerLabel.Text = "a draw";

            List<Player> standings = _game.TeamManager.Standings;
            for( int row = 0; row < _rows.Count; row++ )
            {
                LabelControl[] labels = _rows[row];
                // With three players, rows 3 onward are hidden; only the first MaxPlayers entries
                // of the standings get a row.
                bool used = row < standings.Count;
                foreach( LabelControl label in labels )
                    label.Visible = used;
                if( !used )
                    continue;

                Player player = standings[row];
                // Joins the team's ranking and the player's name with two spaces, e.g. "2  name";
                // the team column is tinted with the team's colour.
                labels[0].Text = String.Format( "{0}  {1}", player.Team.Ranking, player.ProfileDisplayName );
                labels[1].Text = player.Team.Data.Name;
                labels[1].Tint = player.Team.Data.Colour;
                labels[2].Text = player.Kills.ToString();
                labels[3].Text = player.Deaths.ToString();
                labels[4].Text = player.Score.ToString();
            }
        }

        /// <summary>
        /// Every label gets the menu's bitmap font and font size and starts with empty text until
        /// it is given its heading or ShowResults fills it.
        /// </summary>
        private LabelControl NewLabel( Vector2 position, TextAlign textAlign, Colour tint )
        {
            LabelControl label = new LabelControl( _game );
            label.Position = position;
            label.Font = _bitmapFont;
            label.FontSize = FontSize;
            label.Tint = tint;
            label.TextAlign = textAlign;
            label.Text = string.Empty;
            return label;
        }
    }
}
