/*
 * Turns an ActorClass value into a fresh actor. New picks the concrete subclass with a switch and
 * passes it the shared game. Create then calls Initialise on it, so it starts active with zero
 * velocity, offset and force. A class with no case yields null and skips initialisation, so
 * callers that cast the result must allow for null.
 */
namespace Sumo
{
    /// <summary>
    /// Makes a new, initialised actor of an ActorClass; null for a class the game never makes.
    /// </summary>
    public class ActorFactory
    {
        /// <summary>
        /// Each actor constructor reads its class's ActorData and texture name through this game.
        /// </summary>
        private SumoGame _game;

        public ActorFactory(SumoGame game)
        {
            _game = game;
        }

        public Actor Create(ActorClass actorClass)
        {
            Actor actor = New(actorClass);
            // Initialise runs before the caller can set Position, so the previous position it
            // records is the default zero.
            if (actor != null)
                actor.Initialise();
            return actor;
        }

        private Actor New(ActorClass actorClass)
        {
            switch (actorClass)
            {
                case ActorClass.Ship: return new Ship(_game);
                case ActorClass.BoxingGlove: return new BoxingGlove(_game);
                case ActorClass.Crosshair: return new Crosshair(_game);
                case ActorClass.PositionLabel: return new PositionLabel(_game);
                case ActorClass.ScoreBonusLabel: return new ScoreBonusLabel(_game);
                // Both classes produce the same ParticleSystem type.
                case ActorClass.ParticleSystem:
                case ActorClass.StandardParticleSystem: return new ParticleSystem(_game);
                case ActorClass.RailgunBulletSpecialEffect: return new RailgunBulletSpecialEffect(_game);

                // BombWeapon asks Create for a BombBullet, so a weapon's bullet class needs its
                // own case here.
                case ActorClass.StandardWeapon: return new StandardWeapon(_game);
                case ActorClass.MachineGunWeapon: return new MachineGunWeapon(_game);
                case ActorClass.ShotgunWeapon: return new ShotgunWeapon(_game);
                case ActorClass.LaserWeapon: return new LaserWeapon(_game);
                case ActorClass.RailgunWeapon: return new RailgunWeapon(_game);
                case ActorClass.HomingWeapon: return new HomingWeapon(_game);
                case ActorClass.FlameThrowerWeapon: return new FlameThrowerWeapon(_game);
                case ActorClass.BombWeapon: return new BombWeapon(_game);
                case ActorClass.LightningWeapon: return new LightningWeapon(_game);

                case ActorClass.StandardBullet: return new StandardBullet(_game);
                case ActorClass.MachineGunBullet: return new MachineGunBullet(_game);
                case ActorClass.ShotgunBullet: return new ShotgunBullet(_game);
                case ActorClass.LaserBullet: return new LaserBullet(_game);
                case ActorClass.RailgunBullet: return new RailgunBullet(_game);
                case ActorClass.HomingBullet: return new HomingBullet(_game);
                case ActorClass.FlameThrowerBullet: return new FlameThrowerBullet(_game);
                case ActorClass.BombBullet: return new BombBullet(_game);
                case ActorClass.LightningBullet: return new LightningBullet(_game);

                case ActorClass.MachineGunPowerup: return new MachineGunPowerup(_game);
                case ActorClass.ShotgunPowerup: return new ShotgunPowerup(_game);
                case ActorClass.LaserPowerup: return new LaserPowerup(_game);
                case ActorClass.RailgunPowerup: return new RailgunPowerup(_game);
                case ActorClass.HomingPowerup: return new HomingPowerup(_game);
                case ActorClass.FlameThrowerPowerup: return new FlameThrowerPowerup(_game);
                case ActorClass.BombPowerup: return new BombPowerup(_game);
                case ActorClass.HealthPowerup: return new HealthPowerup(_game);
                case ActorClass.ImmunePowerup: return new ImmunePowerup(_game);
                case ActorClass.LightningPowerup: return new LightningPowerup(_game);

                // Any class without a case, such as a new enum value, yields null.
                default: return null;
            }
        }
    }
}
