using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    /// <summary>
    /// Represents the state when the level has just been loaded and the user is viewing the start of the level.
    /// </summary>
    public class LevelBeginState : GameState
    {

        #region GameState Overrides

        /// <summary>
        /// The method called when the state is updated within the game.
        /// </summary>
        protected override void OnUpdate()
        {
            // Moves to play on the first update, so this state lasts a single frame.
            _game.ChangeState( _game.PlayGameState );
        }

        #endregion
    }
}
