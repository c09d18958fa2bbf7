namespace Sumo
{
    /// <summary>
    /// How an actor relates to its owner.
    /// </summary>
    public enum Ownership
    {
        None,
        AutoDeactivate,
        FlyTheNest
    }
}
