/*
 * Marks a powerup with the machine gun weapon class and reports its own actor class; everything
 * else comes from Powerup.
 */
namespace Sumo
{
    /// <summary>
    /// Gives the ship a MachineGunWeapon.
    /// </summary>
    public class MachineGunPowerup : Powerup
    {
        public MachineGunPowerup(SumoGame game)
            : base(game)
        {
            WeaponClass = ActorClass.MachineGunWeapon;
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.MachineGunPowerup; }
        }
    }
}
