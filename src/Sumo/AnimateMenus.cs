namespace Sumo
{
    /// <summary>
    /// Menu transition style chosen in settings; Off is the first member, so it is the default
    /// value.
    /// </summary>
    public enum AnimateMenus
    {
        Off,
        Smooth,
        Bounce,
        Explode
    }
}
