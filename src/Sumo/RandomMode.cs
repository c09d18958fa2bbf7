namespace Sumo
{
    /// <summary>
    /// Whether random numbers are deterministic; Deterministic is zero and therefore the default.
    /// </summary>
    public enum RandomMode
    {
        Deterministic,
        NonDeterministic
    }
}
