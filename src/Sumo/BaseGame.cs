using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace Sumo
{
    /// <summary>
    /// The game's base: the trial check.
    /// </summary>
    public class BaseGame : Game
    {
        /// <summary>
        /// Whether the game runs as an unpaid trial, as the store's Guide answers.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return Guide.IsTrialMode; }
        }
    }
}
