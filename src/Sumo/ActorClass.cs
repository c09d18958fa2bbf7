namespace Sumo
{
    /// <summary>
    /// Identifies each concrete actor kind. Members have no explicit values, so inserting or
    /// reordering changes the numbers of every later member and of anything stored by number.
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
        Crosshair
    }
}
