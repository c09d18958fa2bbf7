/*
 * A weapon that makes each bullet it fires by asking the game's actor factory for a machine gun
 * bullet.
 */
namespace Sumo
{
    public class MachineGunWeapon : Weapon
    {
        public MachineGunWeapon(SumoGame game)
            : base(game)
        {
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.MachineGunWeapon; }
        }

        protected override Bullet CreateBullet()
        {
            // The cast needs the factory to build a Bullet for this class.
            return (Bullet)_game.ActorFactory.Create(ActorClass.MachineGunBullet);
        }
    }
}
