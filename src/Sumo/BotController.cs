using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Steers a bot player by the four skills of its profile, each 0 to 1. Accuracy narrows the
    /// error of its aim; agility speeds its turning and its changes of thrust; aggression closes
    /// in to punch and fires more, where a timid bot keeps its distance and goes for powerups;
    /// intelligence picks the target (the nearest, the weakest or the leader, as it grows),
    /// retargets sooner and keeps away from the walls.
    /// </summary>
    public class BotController
    {
        public const float PunchRange = 3.0f;
        public const float FireRange = 20.0f;
        private const float WallMargin = 3.0f;

        private readonly SumoGame _game;
        private readonly Player _player;
        private readonly Random _random;
        private float _aimAngle;
        private float _aimError;
        private int _aimErrorTicks;
        private int _retargetTicks;
        private int _strafeTicks;
        private float _strafeSign = 1.0f;
        private Vector2 _wanderPoint;
        private Vector2 _thrust;

        public BotController( SumoGame game, Player player )
        {
            _game = game;
            _player = player;
            _random = new Random( player.PlayerId * 7919 + 17 );
        }

        /// <summary>
        /// The ship the bot is after, or null.
        /// </summary>
        public Actor Target { get; private set; }

        public void Update()
        {
            BotProfile profile = _player.BotProfile;
            Ship ship = _player.Ship;
            _player.Thrust = Vector2.Zero;
            _player.Aim = Vector2.Zero;
            _player.Fire = false;
            _player.Punch = false;
            if( ship == null || !ship.Active )
            {
                Target = null;
                return;
            }

            Vector2 position = ship.Position;
            if( --_retargetTicks <= 0 || Target == null || !Target.Active )
            {
                Target = ChooseTarget( position, profile.Intelligence );
                _retargetTicks = (int)MathHelper.Lerp( 90, 20, profile.Intelligence );
            }

            Vector2 desired = Move( position, profile ) + AvoidWalls( position ) * (0.25f + 1.75f * profile.Intelligence);
            if( desired.LengthSquared() > 1.0f )
                desired.Normalize();
            _thrust = Vector2.Lerp( _thrust, desired * (0.5f + 0.5f * profile.Agility), 0.05f + 0.3f * profile.Agility );
            _player.Thrust = _thrust;

            Attack( position, profile );
        }

        /// <summary>
        /// The other team's active ship that the bot's intelligence prefers: below a third the
        /// nearest, below two thirds the weakest, above that the one whose team leads; the nearest
        /// breaks ties.
        /// </summary>
        private Actor ChooseTarget( Vector2 position, float intelligence )
        {
            Actor best = null;
            float bestValue = float.MinValue;
            foreach( Actor actor in _game.Scene.Actors )
            {
                if( actor.ActorType != ActorType.Ship || !actor.Active || actor.PlayerId == _player.PlayerId )
                    continue;
                Player owner = _game.GetPlayer( actor.PlayerId );
                if( owner == null || (owner.Team != null && owner.Team == _player.Team) )
                    continue;

                float value = -Vector2.Distance( position, actor.Position );
                if( intelligence >= 2.0f / 3.0f )
                    value -= (owner.Team != null ? owner.Team.Ranking : TeamManager.MaxPlayers) * 1000.0f;
                else if( intelligence >= 1.0f / 3.0f )
                    value -= Strength( actor ) * 1000.0f;

                if( value > bestValue )
                {
                    bestValue = value;
                    best = actor;
                }
            }
            return best;
        }

        /// <summary>
        /// How much more punishment a ship can take, 0 to 1.
        /// </summary>
        private static float Strength( Actor ship )
        {
            return ((Ship)ship).Health / Ship.MaxHealth;
        }

        /// <summary>
        /// The way to go: to a near powerup if the bot is timid enough, else to its preferred
        /// distance from the target (circling there), else wandering.
        /// </summary>
        private Vector2 Move( Vector2 position, BotProfile profile )
        {
            Actor powerup = _game.Scene.Nearest( position, actor => actor.ActorType == ActorType.Powerup && actor.Active );
            if( powerup != null && Vector2.Distance( position, powerup.Position ) < MathHelper.Lerp( 16.0f, 0.0f, profile.Aggression ) )
                return Direction( position, powerup.Position );

            if( Target == null )
            {
                if( Vector2.Distance( position, _wanderPoint ) < 1.0f || --_strafeTicks <= 0 )
                {
                    _wanderPoint = new Vector2( (float)(_random.NextDouble() * 16.0 - 8.0), (float)(_random.NextDouble() * 10.0 - 5.0) );
                    _strafeTicks = 180;
                }
                return Direction( position, _wanderPoint ) * 0.5f;
            }

            float distance = Vector2.Distance( position, Target.Position );
            float keep = MathHelper.Lerp( 10.0f, 1.5f, profile.Aggression );
            Vector2 toTarget = Direction( position, Target.Position );
            if( distance > keep + 1.0f )
                return toTarget;
            if( distance < keep - 1.0f )
                return -toTarget;

            if( --_strafeTicks <= 0 )
            {
                _strafeSign = -_strafeSign;
                _strafeTicks = _random.Next( 60, 180 );
            }
            return new Vector2( -toTarget.Y, toTarget.X ) * _strafeSign;
        }

        /// <summary>
        /// A push away from each arena wall nearer than the margin, growing to 1 at the wall.
        /// </summary>
        private Vector2 AvoidWalls( Vector2 position )
        {
            float right = _game.Scene.Arena.HalfExtents.X - WallMargin;
            float top = _game.Scene.Arena.HalfExtents.Y - WallMargin;
            Vector2 push = Vector2.Zero;
            if( position.X > right )
                push.X -= (position.X - right) / WallMargin;
            else if( position.X < -right )
                push.X += (-right - position.X) / WallMargin;
            if( position.Y > top )
                push.Y -= (position.Y - top) / WallMargin;
            else if( position.Y < -top )
                push.Y += (-top - position.Y) / WallMargin;
            return push;
        }

        /// <summary>
        /// Turns the aim toward the target, off by an error that shrinks with accuracy, at a rate
        /// that grows with agility; fires when roughly facing it in range, and punches when close.
        /// </summary>
        private void Attack( Vector2 position, BotProfile profile )
        {
            if( Target == null )
            {
                _player.Aim = _thrust;
                return;
            }

            if( --_aimErrorTicks <= 0 )
            {
                _aimError = (float)(_random.NextDouble() * 2.0 - 1.0) * (1.0f - profile.Accuracy) * 0.7f;
                _aimErrorTicks = _random.Next( 20, 60 );
            }

            Vector2 toTarget = Target.Position - position;
            float angleToTarget = (float)Math.Atan2( toTarget.Y, toTarget.X );
            float maxTurn = 0.04f + 0.2f * profile.Agility;
            float turn = HomingSystem.FixRadianAngle( angleToTarget + _aimError - _aimAngle );
            _aimAngle = HomingSystem.FixRadianAngle( _aimAngle + MathHelper.Clamp( turn, -maxTurn, maxTurn ) );
            _player.Aim = new Vector2( (float)Math.Cos( _aimAngle ), (float)Math.Sin( _aimAngle ) );

            float offAim = Math.Abs( HomingSystem.FixRadianAngle( _aimAngle - angleToTarget ) );
            float distance = toTarget.Length();
            _player.Fire = offAim < 0.25f + (1.0f - profile.Accuracy) * 0.35f && distance < FireRange && _random.NextDouble() < 0.15 + 0.85 * profile.Aggression;
            _player.Punch = distance < PunchRange && offAim < 0.6f && _random.NextDouble() < 0.2 + 0.8 * profile.Aggression;
        }

        private static Vector2 Direction( Vector2 from, Vector2 to )
        {
            Vector2 direction = to - from;
            return direction.LengthSquared() > 0.0001f ? Vector2.Normalize( direction ) : Vector2.Zero;
        }
    }
}
