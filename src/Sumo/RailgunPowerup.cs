/*
 * Sets WeaponClass in the constructor, so the base Powerup's Apply hands a RailgunWeapon to the
 * active ship that touches it.
 */
namespace Sumo
{
    /// <summary>
    /// Gives the ship a RailgunWeapon.
    /// </summary>
    public class RailgunPowerup : Powerup
    {
        public RailgunPowerup(SumoGame game)
            : base(game)
        {
            WeaponClass = ActorClass.RailgunWeapon;
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.RailgunPowerup; }
        }
    }
}
