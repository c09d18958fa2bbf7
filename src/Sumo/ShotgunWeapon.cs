namespace Sumo
{
    public class ShotgunWeapon : Weapon
    {
        public ShotgunWeapon(SumoGame game)
            : base(game)
        {
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.ShotgunWeapon; }
        }

        /// <summary>
        /// Each shot is a new ShotgunBullet from the actor factory; the cast expects that class to
        /// yield a Bullet.
        /// </summary>
        protected override Bullet CreateBullet()
        {
            return (Bullet)_game.ActorFactory.Create(ActorClass.ShotgunBullet);
        }
    }
}
