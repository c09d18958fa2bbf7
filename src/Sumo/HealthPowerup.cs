/*
 * Overrides Apply to add health straight to the ship, and leaves spawning and pickup to the
 * Powerup base.
 */
namespace Sumo
{
    /// <summary>
    /// Restores Amount health, up to the ship's maximum.
    /// </summary>
    public class HealthPowerup : Powerup
    {
        public HealthPowerup(SumoGame game)
            : base(game)
        {
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.HealthPowerup; }
        }

        public const float Amount = 50.0f;

        protected override void Apply(Ship ship)
        {
            // Math.Min caps the sum: at 80 health the ship would reach 130, cut to Ship.MaxHealth
            // if that is lower.
            ship.Health = System.Math.Min(Ship.MaxHealth, ship.Health + Amount);
        }
    }
}
