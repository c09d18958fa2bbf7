/*
 * Sets up a bullet faster and harder-hitting than the machine gun's (speed 0.9, damage 4), with a
 * shorter lifetime of 40 and no trail template.
 */
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A fast bolt of light.
    /// </summary>
    public class LaserBullet : Bullet
    {
        public LaserBullet(SumoGame game)
            : base(game)
        {
            Speed = 0.9f;
            Damage = 4.0f;
            Push = 0.03f;
            Lifetime = 40;
            TrailTemplate = null;
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.LaserBullet; }
        }
    }
}
