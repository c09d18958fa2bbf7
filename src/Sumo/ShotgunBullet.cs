using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// One pellet of a shotgun's fan: short range.
    /// </summary>
    public class ShotgunBullet : Bullet
    {
        public ShotgunBullet(SumoGame game)
            : base(game)
        {
            Speed = 0.55f;
            Damage = 4.0f;
            Push = 0.04f;
            Lifetime = 25;
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.ShotgunBullet; }
        }
    }
}
