/*
 * A Weapon that reports ActorClass.StandardWeapon and makes each bullet by asking the game's actor
 * factory for ActorClass.StandardBullet.
 */
namespace Sumo
{
    public class StandardWeapon : Weapon
    {
        public StandardWeapon(SumoGame game)
            : base(game)
        {
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.StandardWeapon; }
        }

        protected override Bullet CreateBullet()
        {
            return (Bullet)_game.ActorFactory.Create(ActorClass.StandardBullet);
        }
    }
}
