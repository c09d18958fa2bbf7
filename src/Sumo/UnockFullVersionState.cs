/*
 * Connection, sign-in and purchase states; Disconnected is zero and the default.
 */
using Microsoft.Xna.Framework;
namespace Sumo
{
    public enum UnockFullVersionState
    {
        Disconnected,
        ConnectedSignedOut,
        ConnectedSignedInCanPurchase,
        ConnectedSignedInCantPurchase,
    }
}
