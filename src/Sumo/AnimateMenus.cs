namespace Sumo
{
    /// <summary>
    /// Menu transition style chosen in settings.
    /// </summary>
    public enum AnimateMenus
    {
        Off,
        Smooth,
        Bounce,
        Explode
    }
}
