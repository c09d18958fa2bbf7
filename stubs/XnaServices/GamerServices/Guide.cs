// Stand-in for Microsoft.Xna.Framework.GamerServices.Guide (XNA 4.0), the sign-in and
// marketplace service, which MonoGame does not have. Nobody signs in and nothing is sold.
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// The system overlay and store. The overlay is never shown, the store sells nothing, and the
    /// game always runs as an unpaid trial.
    /// </summary>
    public static class Guide
    {
        private static bool _isTrialMode = true;

        /// <summary>
        /// Whether the system overlay is up. It never is.
        /// </summary>
        public static bool IsVisible
        {
            get { return false; }
        }

        /// <summary>
        /// True: the game is an unpaid trial. Only a test assembly (Sumo.Tests) can switch it
        /// off; nothing in the game can.
        /// </summary>
        public static bool IsTrialMode
        {
            get { return _isTrialMode; }
            internal set { _isTrialMode = value; }
        }

        /// <summary>
        /// Would open the store for the player. There is no store: nothing happens, the overlay
        /// stays hidden and the game stays a trial.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }
}
