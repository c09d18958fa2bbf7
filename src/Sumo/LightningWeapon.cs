/*
 * Weapon that identifies itself as ActorClass.LightningWeapon and whose CreateBullet returns a
 * LightningBullet built by the game's actor factory, cast to Bullet.
 */
using Microsoft.Xna.Framework;

namespace Sumo
{
    public class LightningWeapon : Weapon
    {

        public LightningWeapon(SumoGame game)
            : base(game)
        {

        }

        public override ActorClass ActorClass
        {
            get 
            {
                return ActorClass.LightningWeapon;
            }
        }

        protected override Bullet CreateBullet()
        {
            return (Bullet)_game.ActorFactory.Create(ActorClass.LightningBullet);
        }
    }

}
