namespace Sumo
{
    /// <summary>
    /// Whether random numbers are deterministic.
    /// </summary>
    public enum RandomMode
    {
        Deterministic,
        NonDeterministic
    }
}
