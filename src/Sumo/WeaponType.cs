/*
 * Weapon kinds: None is 0, then Standard at 1 through Bomb at 8.
 */
namespace Sumo
{
    public enum WeaponType
    {
        None,
        Standard,
        FlameThrower,
        Homing,
        Laser,
        MachineGun,
        Railgun,
        Shotgun,
        Bomb
    }
}
