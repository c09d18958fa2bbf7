// Stand-in for Microsoft.Xna.Framework.GamerServices.SignedInGamer (XNA 4.0), which MonoGame does
// not have. None is ever made, since nobody signs in.
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// A player signed in on one controller.
    /// </summary>
    public class SignedInGamer : Gamer
    {
        private SignedInGamer()
        {
        }

        /// <summary>
        /// The controller the player signed in with.
        /// </summary>
        public PlayerIndex PlayerIndex
        {
            get { return PlayerIndex.One; }
        }
    }
}
