/*
 * Punch settings from Disabled at 0 up to DoubleDamage at 4, in rising order.
 */
namespace Sumo
{
    public enum PunchDamage
    {
        Disabled,
        NoDamage,
        HalfDamage,
        NormalDamage,
        DoubleDamage
    }
}
