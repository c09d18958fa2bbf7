/*
 * Identifies the default weapon's shot as ActorClass.StandardBullet; everything else about its
 * flight and hits comes from Bullet.
 */
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// The default weapon's shot.
    /// </summary>
    public class StandardBullet : Bullet
    {
        public StandardBullet(SumoGame game)
            : base(game)
        {
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.StandardBullet; }
        }
    }
}
