/*
 * Player info choices; HealthAmmo's value 3 equals Health | Ammo (1 | 2), though no Flags
 * attribute is shown.
 */
namespace Sumo
{
    public enum PlayerInfo
    {
        None,
        Health,
        Ammo,
        HealthAmmo
    }
}
