/*
 * A Weapon whose CreateBullet hook gives RailgunBullets, made by the game's actor factory and cast
 * to Bullet.
 */
namespace Sumo
{
    public class RailgunWeapon : Weapon
    {
        public RailgunWeapon(SumoGame game)
            : base(game)
        {
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.RailgunWeapon; }
        }

        protected override Bullet CreateBullet()
        {
            return (Bullet)_game.ActorFactory.Create(ActorClass.RailgunBullet);
        }
    }
}
