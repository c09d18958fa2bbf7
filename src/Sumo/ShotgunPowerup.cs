namespace Sumo
{
    /// <summary>
    /// Gives the ship a ShotgunWeapon.
    /// </summary>
    public class ShotgunPowerup : Powerup
    {
        public ShotgunPowerup(SumoGame game)
            : base(game)
        {
            // This is the weapon class handed to the ship; the powerup's own class is ActorClass.
            WeaponClass = ActorClass.ShotgunWeapon;
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.ShotgunPowerup; }
        }
    }
}
