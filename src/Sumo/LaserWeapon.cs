/*
 * Weapon that identifies itself as ActorClass.LaserWeapon and whose CreateBullet returns a
 * LaserBullet built by the game's actor factory, cast to Bullet.
 */
using Microsoft.Xna.Framework;

namespace Sumo
{
	public class LaserWeapon : Weapon
	{
        public LaserWeapon(SumoGame game)
            : base(game) 
        {
        
        }

        public override ActorClass ActorClass
        {
            get
            {
                return ActorClass.LaserWeapon;
            }
        }

        protected override Bullet CreateBullet()
        {
            return (Bullet)_game.ActorFactory.Create(ActorClass.LaserBullet);
        }
    }
}
