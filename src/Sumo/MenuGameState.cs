/*
 * A game state that overrides the update hook with an empty body, so it does no per-update work of
 * its own.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;

namespace Sumo
{
    public class MenuGameState : GameState
    {
        protected override void OnUpdate()
        {
        }
    }
}
