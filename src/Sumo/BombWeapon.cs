/*
 * A weapon firing bombs: CreateBullet asks the actor factory for an initialised BombBullet.
 */
namespace Sumo
{
    public class BombWeapon : Weapon
    {
        public BombWeapon(SumoGame game)
            : base(game)
        {
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.BombWeapon; }
        }

        protected override Bullet CreateBullet()
        {
            return (Bullet)_game.ActorFactory.Create(ActorClass.BombBullet);
        }
    }
}
