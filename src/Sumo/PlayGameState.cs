using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    /// <summary>
    /// The match being played: each frame every player's intent is read before the scene moves,
    /// the pause button opens the pause menu, and when the arena's clock runs out the scores are
    /// entered.
    /// </summary>
    public class PlayGameState : GameState
    {
        /// <summary>
        /// Whether a pause button was down last frame, so that holding one pauses only once.
        /// </summary>
        private bool _pauseHeld;

        public override void OnEnter()
        {
            IsPaused = false;
            _pauseHeld = true;
        }

        protected override void OnUpdate()
        {
            if( IsPaused )
                return;

            bool pause = false;
            foreach( Player player in _game.TeamManager.Players )
            {
                player.Update();
                pause |= player.Input.Pause;
            }
            _game.DemoRecorder.RecordFrame();

            pause |= Keyboard.GetState().IsKeyDown( Keys.Escape );
            if( pause && !_pauseHeld )
            {
                Pause();
            }
            _pauseHeld = pause;

            if( _game.Scene.Arena != null && _game.Scene.Arena.IsActive && _game.Scene.Arena.TimeExpired )
            {
                _game.ChangeState( new ScoreEntryState() );
            }
        }

        /// <summary>
        /// Holds the match still and opens the pause menu.
        /// </summary>
        public void Pause()
        {
            IsPaused = true;
            foreach( Player player in _game.TeamManager.Players )
            {
                player.Fire = false;
                player.Punch = false;
            }
            _game.MenuManager.AddMenu( _game.MenuManager.GetMenu( MenuType.Pause ) );
        }

        /// <summary>
        /// Carries on with the match; the button that closed the pause menu must be released
        /// before it pauses again.
        /// </summary>
        public void Resume()
        {
            IsPaused = false;
            _pauseHeld = true;
        }

        /// <summary>
        /// Leaves the match without results and goes back to the main menu.
        /// </summary>
        public void QuitMatch()
        {
            IsPaused = false;
            _game.Scene.EndMatch();
            _game.Hud.Hide();
            _game.DemoRecorder.Stop();
            _game.ChangeState( new MenuGameState() );
            _game.MenuManager.AddMenu( _game.MenuManager.GetMenu( MenuType.Main ) );
        }
    }
}
