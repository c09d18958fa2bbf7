using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A pickup the arena places on its grid. It grows in (SpawnSystem), turns slowly, and when a
    /// ship touches it gives the ship its effect (a weapon powerup gives WeaponClass), plays
    /// PowerupCollected and goes.
    /// </summary>
    public class Powerup : Actor
    {
        /// <summary>
        /// The weapon the powerup gives; null for the others.
        /// </summary>
        protected ActorClass? WeaponClass;

        public Powerup(SumoGame game)
            : base(game)
        {
            _collidable = true;
        }

        public override ActorType ActorType
        {
            get { return ActorType.Powerup; }
        }

        protected override void OnInitialise()
        {
            SpawnSystem.DefaultSpawn(this);
        }

        protected override void OnUpdate(GameTime gameTime)
        {
            SpawnSystem.HandleSpawning(this);
            _direction = HomingSystem.FixRadianAngle(_direction + 0.02f);
        }

        protected override void OnCollision(Actor collider, float time)
        {
            Ship ship = collider as Ship;
            if (ship == null || !ship.Active)
                return;

            Apply(ship);
            _game.PlaySound("PowerupCollected");
            _scene.AddParticleSystem("PowerupCollected", Position, 0.1f, ship.PlayerId, ship.Tint);
            Deactivate();
        }

        protected virtual void Apply(Ship ship)
        {
            if (WeaponClass.HasValue)
                ship.SetWeapon(WeaponClass.Value, false);
        }
    }
}
