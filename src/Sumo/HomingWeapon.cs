/*
 * Its only behaviour of its own is CreateBullet, which asks the actor factory for a HomingBullet
 * and casts it to Bullet.
 */
namespace Sumo
{
    public class HomingWeapon : Weapon
    {
        public HomingWeapon(SumoGame game)
            : base(game)
        {
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.HomingWeapon; }
        }

        protected override Bullet CreateBullet()
        {
            return (Bullet)_game.ActorFactory.Create(ActorClass.HomingBullet);
        }
    }
}
