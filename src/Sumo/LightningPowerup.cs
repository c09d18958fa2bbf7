/*
 * Marks a powerup with the lightning weapon class and reports its own actor class; everything else
 * comes from Powerup.
 */
namespace Sumo
{
    /// <summary>
    /// Gives the ship a LightningWeapon.
    /// </summary>
    public class LightningPowerup : Powerup
    {
        public LightningPowerup(SumoGame game)
            : base(game)
        {
            WeaponClass = ActorClass.LightningWeapon;
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.LightningPowerup; }
        }
    }
}
