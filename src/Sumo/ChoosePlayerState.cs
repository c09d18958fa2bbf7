using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
namespace Sumo
{
    /// <summary>
    /// Join state of a player slot; the first member is the default value.
    /// </summary>
    public enum ChoosePlayerState
    {
        PadDisconnected,
        PadConnected,
        LocalProfileJoined,
        SignedInProfileJoined
    }
}
