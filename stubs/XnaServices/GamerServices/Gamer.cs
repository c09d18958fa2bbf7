// Stand-in for Microsoft.Xna.Framework.GamerServices.Gamer (XNA 4.0), which MonoGame does not
// have. Nobody ever signs in.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// A player profile of the sign-in service.
    /// </summary>
    public class Gamer
    {
        private static readonly SignedInGamer[] NoGamers = new SignedInGamer[0];

        /// <summary>
        /// The players signed in on this machine: always none.
        /// </summary>
        public static IEnumerable<SignedInGamer> SignedInGamers
        {
            get { return NoGamers; }
        }
    }
}
