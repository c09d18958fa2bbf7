/*
 * Broad actor categories: nine members with implicit values from 0 to 8.
 */
namespace Sumo
{
    public enum ActorType
    {
        BoxingGlove,
        Bullet,
        Label,
        ParticleSystem,
        Powerup,
        Ship,
        SpecialEffect,
        Weapon,
        Crosshair
    }
}
