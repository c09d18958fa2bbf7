/*
 * Sets its actor class and the weapon class; picking up and arming are left to the Powerup base.
 */
namespace Sumo
{
    /// <summary>
    /// Gives the ship a HomingWeapon.
    /// </summary>
    public class HomingPowerup : Powerup
    {
        public HomingPowerup(SumoGame game)
            : base(game)
        {
            WeaponClass = ActorClass.HomingWeapon;
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.HomingPowerup; }
        }
    }
}
