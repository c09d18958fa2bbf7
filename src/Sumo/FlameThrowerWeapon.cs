/*
 * Its only behaviour of its own is CreateBullet, which asks the actor factory for a
 * FlameThrowerBullet and casts it to Bullet.
 */
namespace Sumo
{
    public class FlameThrowerWeapon : Weapon
    {
        public FlameThrowerWeapon(SumoGame game)
            : base(game)
        {
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.FlameThrowerWeapon; }
        }

        protected override Bullet CreateBullet()
        {
            return (Bullet)_game.ActorFactory.Create(ActorClass.FlameThrowerBullet);
        }
    }
}
