using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A fast, light shot fired in quick succession.
    /// </summary>
    public class MachineGunBullet : Bullet
    {
        public MachineGunBullet(SumoGame game)
            : base(game)
        {
            Speed = 0.6f;
            Damage = 2.0f;
            Push = 0.02f;
            Lifetime = 45;
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.MachineGunBullet; }
        }
    }
}
