/*
 * Lists every concrete actor kind as 40 members with implicit values, running from BombBullet at 0
 * to Crosshair at 39, in alphabetical order except for Crosshair at the end.
 */
namespace Sumo
{
    /// <summary>
    /// Identifies each concrete actor kind.
    /// </summary>
    public enum ActorClass
    {
        BombBullet,
        BombPowerup,
        BombWeapon,
        BoxingGlove,
        BulletTrailSpecialEffect,
        FlameThrowerBullet,
        FlameThrowerPowerup,
        FlameThrowerWeapon,
        HealthPowerup,
        HomingBullet,
        HomingPowerup,
        HomingWeapon,
        ImmunePowerup,
        ImmuneSpecialEffect,
        LaserBullet,
        LaserPowerup,
        LaserWeapon,
        LightningBullet,
        LightningPowerup,
        LightningSpecialEffect,
        LightningWeapon,
        MachineGunBullet,
        MachineGunPowerup,
        MachineGunWeapon,
        ParticleSystem,
        PositionLabel,
        PowerupLabel,
        RailgunBullet,
        RailgunBulletSpecialEffect,
        RailgunPowerup,
        RailgunWeapon,
        ScoreBonusLabel,
        Ship,
        ShotgunBullet,
        ShotgunPowerup,
        ShotgunWeapon,
        StandardBullet,
        StandardParticleSystem,
        StandardWeapon,
        /// <summary>
        /// Crosshair is out of alphabetical order at the end, so adding any member above it shifts
        /// its value from 39.
        /// </summary>
        Crosshair
    }
}
