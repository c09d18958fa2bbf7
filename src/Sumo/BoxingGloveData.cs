namespace Sumo
{
    /// <summary>
    /// The glove's punch: speed per update along its facing, damage, and the updates spent
    /// punching out and recharging.
    /// </summary>
    public class BoxingGloveData
    {
        public float Damage;

        public int MaxPunchingTicks;

        public int MaxRechargingTicks;

        public float Speed;
    }
}
