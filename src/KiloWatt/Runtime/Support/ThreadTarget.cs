/*
 * Eight thread targets numbered 0 to 7; the first three each name a core and a thread.
 */
namespace KiloWatt.Runtime.Support
{
    public enum ThreadTarget
    {
        Core1Thread3    = 0,
        Core2Thread4    = 1,
        Core2Thread5    = 2,
        fred            = 3,
        bob             = 4,
        jim             = 5,
        joe             = 6,
        barry           = 7,
    }
}
