using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
namespace Sumo
{
    /// <summary>
    /// Join state of a player slot.
    /// </summary>
    public enum ChoosePlayerState
    {
        PadDisconnected,
        PadConnected,
        LocalProfileJoined,
        SignedInProfileJoined
    }
}
