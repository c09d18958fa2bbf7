namespace Sumo
{
    /// <summary>
    /// Makes the ship immune (no damage, and it bounces off the walls) for ImmuneTicks
    /// updates.
    /// </summary>
    public class ImmunePowerup : Powerup
    {
        public ImmunePowerup(SumoGame game)
            : base(game)
        {
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.ImmunePowerup; }
        }

        public const int ImmuneTicks = 600;

        protected override void Apply(Ship ship)
        {
            ship.ImmuneTicks = System.Math.Max(ship.ImmuneTicks, ImmuneTicks);
        }
    }
}
