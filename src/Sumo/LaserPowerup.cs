/*
 * Marks a powerup with the laser weapon class and reports its own actor class; everything else
 * comes from Powerup.
 */
namespace Sumo
{
    /// <summary>
    /// Gives the ship a LaserWeapon.
    /// </summary>
    public class LaserPowerup : Powerup
    {
        public LaserPowerup(SumoGame game)
            : base(game)
        {
            WeaponClass = ActorClass.LaserWeapon;
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.LaserPowerup; }
        }
    }
}
