using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A shot from a ship's weapon. It flies at Speed along its facing for Lifetime updates, leaves
    /// a trail of its TrailTemplate's particles when TrailEffects is on, and on hitting another
    /// player's ship (not a team-mate's unless TeamKills) does its Damage, pushes the ship by Push
    /// and scores for its player. It explodes when it hits, expires or (flagged by the arena as
    /// _deactivateMe) reaches a wall.
    /// </summary>
    public class Bullet : Actor
    {
        /// <summary>
        /// Points for a hit the ship survives and for a kill.
        /// </summary>
        public const int HitScore = 10;

        public const int KillScore = 250;

        public bool _deactivateMe;

        public float Speed = 0.45f;

        public float Damage = 5.0f;

        public float Push = 0.05f;

        public int Lifetime = 60;

        public string TrailTemplate = "BulletTrail";

        public string ExplosionTemplate = "BulletExplosion";

        protected int _ticks;

        public Bullet(SumoGame game)
            : base(game)
        {
            _collidable = true;
        }

        public override ActorType ActorType
        {
            get { return ActorType.Bullet; }
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.StandardBullet; }
        }

        protected override void OnInitialise()
        {
            _deactivateMe = false;
            _ticks = 0;
        }

        /// <summary>
        /// Fires the bullet from the front of a ship along angle.
        /// </summary>
        public void Launch(Ship ship, float angle)
        {
            _playerId = ship.PlayerId;
            _tint = ship.Tint;
            _direction = angle;
            Position = ship.Position + VectorHelper.Polar(ship.PhysicsData.CollisionRadius, angle);
            _previousPosition = Position;
            Velocity = VectorHelper.Polar(Speed, angle);
        }

        protected override void OnUpdate(GameTime gameTime)
        {
            if (_deactivateMe || ++_ticks > Lifetime)
            {
                Explode();
                Deactivate();
                return;
            }

            if (TrailTemplate != null && _game.EnvironmentSettings.TrailEffects)
            {
                ParticleSystemTemplate template = _game.ParticleSystemTemplateManager.GetTemplate(TrailTemplate);
                _scene.EmitParticles(template, Position, _direction, _scene.ScaleParticles(template.EmissionResidue), _playerId, _tint);
            }
        }

        public override void Explode()
        {
            if (ExplosionTemplate != null)
                _scene.AddParticleSystem(ExplosionTemplate, Position, 0.1f, _playerId, _tint);
        }

        protected override void OnCollision(Actor collider, float time)
        {
            Ship ship = collider as Ship;
            if (!CanHit(ship))
                return;

            Position += Velocity * time;
            if (ship.ImmuneTicks == 0)
            {
                Vector2 push = Velocity;
                if (push != Vector2.Zero)
                    push.Normalize();
                Strike(ship, Damage, push * Push);
            }
            Explode();
            Deactivate();
        }

        /// <summary>
        /// Whether this bullet's player may hit the ship: not its own, and not a team-mate's
        /// unless TeamKills is on.
        /// </summary>
        protected bool CanHit(Ship ship)
        {
            if (ship == null || !ship.Active || ship.PlayerId == _playerId)
                return false;

            if (!_game.CurrentGameOptions.GameRules.TeamKills)
            {
                Player shooter = _game.GetPlayer(_playerId);
                Player target = _game.GetPlayer(ship.PlayerId);
                if (shooter != null && target != null && shooter.Team != null && target.Team != null && shooter.Team.Id == target.Team.Id)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Damages and pushes a ship for this bullet's player: a hit it survives scores HitScore
        /// and marks the ship as last hit by the player (so a ring-out soon after is the player's
        /// kill); a kill scores KillScore and a kill.
        /// </summary>
        protected void Strike(Ship ship, float damage, Vector2 push)
        {
            ship.AddForce(push * ship.PhysicsData.Mass);
            ship.RegisterHit(this, damage);

            Player player = _game.GetPlayer(_playerId);
            if (ship.Active)
            {
                ship.LastHitByPlayerId = _playerId;
                ship.LastHitTicks = 60;
                if (player != null)
                    player.AddScore(HitScore, ship.PlayerId);
            }
            else if (player != null)
            {
                int score = player.AddScore(KillScore, ship.PlayerId);
                player.AddKills(1, ship.PlayerId);
                _scene.CreateScoreBonusLabel(ship.Position, score, _playerId);
            }
        }
    }
}
