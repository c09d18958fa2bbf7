/*
 * A game state whose update hook calls the game's QuitGame on every update, so entering this state
 * leads straight to that call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace Sumo
{
    public class ScoreEntryState : GameState
    {
        protected override void OnUpdate()
        {
            _game.QuitGame();
        }
    }
}
