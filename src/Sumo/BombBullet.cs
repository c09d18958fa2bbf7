using System.Linq;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A slow bomb that blows up when it hits a ship, reaches a wall or runs out of time, damaging
    /// and pushing every ship it may hit within BlastRadius, the more the nearer.
    /// </summary>
    public class BombBullet : Bullet
    {
        public BombBullet(SumoGame game)
            : base(game)
        {
            Speed = 0.3f;
            Damage = 40.0f;
            Push = 0.6f;
            Lifetime = 90;
            ExplosionTemplate = "BombExplosion";
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.BombBullet; }
        }

        public const float BlastRadius = 4.0f;

        protected override void OnCollision(Actor collider, float time)
        {
            if (CanHit(collider as Ship))
            {
                Position += Velocity * time;
                Explode();
                Deactivate();
            }
        }

        public override void Explode()
        {
            base.Explode();
            _game.CameraManager.ShakeCamera(0.4f, 15);
            foreach (Actor actor in _scene.Actors.ToArray())
            {
                Ship ship = actor as Ship;
                if (!CanHit(ship) || ship.ImmuneTicks > 0)
                    continue;

                Vector2 away = ship.Position - Position;
                float distance = away.Length();
                if (distance >= BlastRadius)
                    continue;

                float strength = 1.0f - distance / BlastRadius;
                if (distance > 0.0f)
                    away /= distance;
                Strike(ship, Damage * strength, away * Push * strength);
            }
        }
    }
}
