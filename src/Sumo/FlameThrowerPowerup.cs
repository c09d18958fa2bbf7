/*
 * Sets only its actor class and the weapon class; picking up and applying are left to the Powerup
 * base.
 */
namespace Sumo
{
    /// <summary>
    /// Gives the ship a FlameThrowerWeapon.
    /// </summary>
    public class FlameThrowerPowerup : Powerup
    {
        public FlameThrowerPowerup(SumoGame game)
            : base(game)
        {
            WeaponClass = ActorClass.FlameThrowerWeapon;
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.FlameThrowerPowerup; }
        }
    }
}
