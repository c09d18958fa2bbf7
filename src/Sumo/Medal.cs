namespace Sumo
{
    /// <summary>
    /// The medal that a mission's kills reach, from none to gold.
    /// </summary>
    public enum Medal
    {
        None,
        Bronze,
        Silver,
        Gold
    }
}
