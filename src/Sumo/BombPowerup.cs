/*
 * A powerup whose only settings are its weapon class and its actor class.
 */
namespace Sumo
{
    /// <summary>
    /// Gives the ship a BombWeapon.
    /// </summary>
    public class BombPowerup : Powerup
    {
        public BombPowerup(SumoGame game)
            : base(game)
        {
            WeaponClass = ActorClass.BombWeapon;
        }

        /// <summary>
        /// Actor's constructor reads this to pick the actor data and texture, so it must not depend
        /// on fields.
        /// </summary>
        public override ActorClass ActorClass
        {
            get { return ActorClass.BombPowerup; }
        }
    }
}
