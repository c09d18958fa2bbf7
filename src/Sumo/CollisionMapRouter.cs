using Microsoft.Xna.Framework;
namespace Sumo
{
    /// <summary>
    /// Result of matching a collision pair.
    /// </summary>
    public enum CollisionMapRouter
    {
        /// <summary>
        /// Used to indicate no match was found.
        /// </summary>
        NoMatch,

        Actor1HitsActor2,
        Actor2HitsActor1
    }
}
