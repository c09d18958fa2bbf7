/*
 * Every way of closing this menu resumes the match through OnClosed, except quit match. Quit match
 * sets _quitting before closing, so the resume is skipped and QuitMatch runs instead. The flag is
 * cleared each time the menu is added to the manager, so the menu resumes normally when it is
 * opened again after a quit.
 */
using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Opened over a match by the pause button: resume (or back) carries on, quit match leaves it
    /// for the main menu.
    /// </summary>
    public class PauseMenu : Menu
    {
        private bool _quitting;

        public PauseMenu( SumoGame game, string title )
            : base( game, title )
        {
            TextButtonControl resumeButton = new TextButtonControl( _game );
            resumeButton.Position = new Vector2( 0.0f, 0.5f );
            resumeButton.Text = "resume";
            resumeButton.Click += new EventHandler( ResumeButtonClick );
            resumeButton.Font = _bitmapFont;
            resumeButton.FontSize = FontSize;
            resumeButton.Tint = StandardColour;
            resumeButton.TextAlign = TextAlign.Centre;
            resumeButton.HelpText = "carry on with the match";
            resumeButton.StartToSelect = true;

            TextButtonControl quitButton = new TextButtonControl( _game );
            quitButton.Position = new Vector2( 0.0f, -0.5f );
            quitButton.Text = "quit match";
            quitButton.Click += new EventHandler( QuitButtonClick );
            quitButton.Font = _bitmapFont;
            quitButton.FontSize = FontSize;
            quitButton.Tint = StandardColour;
            quitButton.TextAlign = TextAlign.Centre;
            quitButton.HelpText = "leave the match and return to the main menu";

            // Resume takes tab index 0 and quit takes 1, matching their order from top to bottom.
            AddControl( resumeButton, 0 );
            AddControl( quitButton, 1 );
        }

        protected override void OnAddedToManager()
        {
            _quitting = false;
        }

        protected override bool OnBack()
        {
            // Closing sends the back press through OnClosed, so back resumes the match just as the
            // resume button does. Returning true reports the press as handled.
            Close();
            return true;
        }

        /// <summary>
        /// However the menu closes, the match carries on unless it was quit.
        /// </summary>
        public override void OnClosed()
        {
            if( !_quitting )
                ((PlayGameState)_game.PlayGameState).Resume();
        }

        private void ResumeButtonClick( object sender, EventArgs e )
        {
            Close();
        }

        private void QuitButtonClick( object sender, EventArgs e )
        {
            // The flag is set before Close so that OnClosed, whenever it runs, sees it and does
            // not resume the match being quit.
            _quitting = true;
            Close();
            ((PlayGameState)_game.PlayGameState).QuitMatch();
        }
    }
}
