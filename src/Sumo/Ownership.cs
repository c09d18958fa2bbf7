namespace Sumo
{
    /// <summary>
    /// How an actor relates to its owner; None is the default value.
    /// </summary>
    public enum Ownership
    {
        None,
        AutoDeactivate,
        FlyTheNest
    }
}
