/*
 * Implements a punching actor as a small state machine and decides what happens when a punch
 * lands. Each update hands control to the current state object, which may move the glove's Offset
 * or switch to the next state. The cycle runs spawn, spawning, normal, punching, retracting,
 * recharging and then back to normal. Punch only has an effect in the normal state, which turns on
 * collisions and starts the outward stroke. The state objects hold no data of their own: the tick
 * counters live on the glove, so one shared instance of each state serves every glove. OnCollision
 * pushes the struck ship with an elastic-collision impulse, applies damage by the game rules and
 * awards score.
 */
namespace Sumo
{
    using Microsoft.Xna.Framework;

    public class BoxingGlove : Actor
    {
        /// <summary>
        /// Per-glove tuning, loaded by name in the constructor: punch speed, damage, and the
        /// punching and recharging tick limits.
        /// </summary>
        protected BoxingGloveData _boxingGloveData;

        public bool Enabled;

        /// <summary>
        /// One boxed instance per state, shared by all gloves; _state is compared against these
        /// fields by reference, so _state must only ever be set to one of them.
        /// </summary>
        private static IBoxingGloveState SpawnState = new BoxingGloveSpawnState();
        private static IBoxingGloveState SpawningState = new BoxingGloveSpawningState();
        private static IBoxingGloveState NormalState = new BoxingGloveNormalState();
        private static IBoxingGloveState PunchingState = new BoxingGlovePunchingState();
        private static IBoxingGloveState RetractingState = new BoxingGloveRetractingState();
        private static IBoxingGloveState RechargingState = new BoxingGloveRechargingState();

        private IBoxingGloveState _state;
        /// <summary>
        /// Counts up while punching and back down while retracting, so it returns to zero each
        /// cycle as the glove returns to where the punch began.
        /// </summary>
        private int _punchingTicks;
        private int _rechargingTicks;

        public BoxingGlove(SumoGame game)
            : base(game)
        {
            _boxingGloveData = game.DataManager.BoxingGloveData("BoxingGloveData");
        }

        public override ActorType ActorType
        {
            get { return ActorType.BoxingGlove; }
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.BoxingGlove; }
        }

        public override int CollisionMask
        {
            get
            {
                // The glove can only be hit-tested while it is enabled, on the outward stroke, and
                // has not yet landed this punch; in every other case it reports -1 instead of its
                // own type bit.
                if (this.Enabled && _collidable && _state == PunchingState)
                {
                    return 1 << (int)this.ActorType;
                }
                else
                {
                    return -1;
                }
            }
        }

        public bool IsPunching
        {
            get
            {
                // Retracting counts as punching too, so callers see the whole out-and-back motion
                // as one punch.
                return _state == PunchingState ||
                    _state == RetractingState;
            }
        }

        public bool CanPunch
        {
            get
            {
                return _state.CanPunch;
            }
        }

        protected override void OnInitialise()
        {
            base.OnInitialise();

            // Every (re)initialise starts the cycle again from spawn with collisions off and both
            // counters cleared.
            _state = SpawnState;
            _collidable = false;
            _punchingTicks = 0;
            _rechargingTicks = 0;
        }

        protected override void OnUpdate(GameTime gameTime)
        {
            _state.OnUpdate(this);
        }

        protected override void OnCollision(Actor collider, float time)
        {
            // A glove never affects an actor that belongs to its own player.
            if (_playerId == collider.PlayerId)
            {
                return;
            }

            // With team kills off, teammates are also ignored; the team check is skipped entirely
            // when team kills are on.
            if (!_game.CurrentGameOptions.GameRules.TeamKills)
            {
                Player punchingPlayer = _game.GetPlayer(_playerId);
                Player otherPlayer = _game.GetPlayer(collider.PlayerId);

                if (punchingPlayer.Team.Id == otherPlayer.Team.Id)
                {
                    return;
                }
            }

            // The collider is cast to Ship with no check, so this method expects only ships to
            // reach it; ships still immune take neither push nor damage.
            Ship ship = (Ship)collider;
            if (ship.ImmuneTicks > 0)
            {
                return;
            }

            float m1 = _physicsData.Mass;
            float m2 = collider.PhysicsData.Mass;

            // Both positions are advanced by the collision time so that the push direction is
            // measured at contact; utan becomes the unit vector from the collider toward the
            // glove.
            Vector2 pos1 = this.Position + (this.Velocity * time);
            Vector2 pos2 = collider.Position + (collider.Velocity * time);

            Vector2 utan = pos1 - pos2;
            utan.Normalize();

            // u1 uses the punch speed along the glove's facing rather than this.Velocity.
            float u1 = Vector2.Dot(VectorHelper.Polar(_boxingGloveData.Speed, _direction), utan);
            float u2 = Vector2.Dot(collider.Velocity, utan);

            // Elastic impulse along utan; with m1 = 1, m2 = 1, u1 = -4 and u2 = 0, pforce = 2 *
            // (-4) / 2 = -4, so the ship gains 4 units of speed pointing away from the glove.
            float pforce = 2.0f * (u1 - u2) / (m1 + m2);

            Vector2 v2 = collider.Velocity + (pforce * m1 * utan);

            collider.Velocity = v2;
            // Clearing _collidable makes CollisionMask return -1, so one punch can hit at most
            // once.
            _collidable = false;

            // Any other PunchDamage value registers no hit, though the push above has already been
            // applied.
            switch (_game.CurrentGameOptions.GameRules.PunchDamage)
            {
                case PunchDamage.HalfDamage:
                    collider.RegisterHit(this, _boxingGloveData.Damage / 2);
                    break;
                case PunchDamage.NormalDamage:
                    collider.RegisterHit(this, _boxingGloveData.Damage);
                    break;
                case PunchDamage.DoubleDamage:
                    collider.RegisterHit(this, _boxingGloveData.Damage * 2);
                    break;
                default:
                    break;
            }

            // Active is read after RegisterHit: a ship still active gets 100 points, camera shake
            // and vibration, and is tagged with this player as last hitter for 60 ticks; otherwise
            // the hit left it inactive and earns 250 plus a kill.
            if (collider.Active)
            {
                _game.CameraManager.ShakeCamera(0.25f, 5);
                _game.VibrationManager.AddLeftVibration(collider.PlayerId, 0.7f, 20);
                
                Player player = _game.GetPlayer(_playerId);
                // The label shows the value AddScore returns, not the 100 passed in.
                int score = player.AddScore(100, collider.PlayerId);
                _scene.CreateScoreBonusLabel(this.Position + (this.Velocity * time), score, _playerId);

                ship.LastHitByPlayerId = _playerId;
                ship.LastHitTicks = 60;
            }
            else
            {
                Player player = _game.GetPlayer(_playerId);
                int score = player.AddScore(250, collider.PlayerId);
                player.AddKills(1, collider.PlayerId);
                _scene.CreateScoreBonusLabel(this.Position + (this.Velocity * time), score, _playerId);
            }
        }

        public void Punch()
        {
            // Ignored while disabled; otherwise the current state decides, and only the normal
            // state starts a punch.
            if (this.Enabled)
            {
                _state.Punch(this);
            }
        }

        public interface IBoxingGloveState
        {
            bool CanPunch { get; }

            void OnUpdate(BoxingGlove boxingGlove);

            void Punch(BoxingGlove boxingGlove);
        }

        public struct BoxingGloveSpawnState : IBoxingGloveState
        {
            public bool CanPunch
            {
                get { return false; }
            }

            public void OnUpdate(BoxingGlove boxingGlove)
            {
                // Runs the spawn setup once, on the first update after initialise, then moves on
                // to wait in the spawning state.
                SpawnSystem.DefaultSpawn(boxingGlove);
                boxingGlove._state = SpawningState;
            }

            public void Punch(BoxingGlove boxingGlove)
            {
            }
        }

        public struct BoxingGloveSpawningState : IBoxingGloveState
        {
            public bool CanPunch
            {
                get { return false; }
            }

            public void OnUpdate(BoxingGlove boxingGlove)
            {
                // Stays here, unable to punch, until HandleSpawning reports that spawning has
                // finished.
                if (SpawnSystem.HandleSpawning(boxingGlove))
                {
                    boxingGlove._state = NormalState;
                }
            }

            public void Punch(BoxingGlove boxingGlove)
            {
            }
        }

        public struct BoxingGloveNormalState : IBoxingGloveState
        {
            public bool CanPunch
            {
                get { return true; }
            }

            public void OnUpdate(BoxingGlove boxingGlove)
            {
            }

            public void Punch(BoxingGlove boxingGlove)
            {
                // Collisions are enabled only for the outward stroke.
                boxingGlove._state = PunchingState;
                boxingGlove.Collidable = true;
            }
        }

        public struct BoxingGlovePunchingState : IBoxingGloveState
        {
            public bool CanPunch
            {
                get { return false; }
            }

            public void OnUpdate(BoxingGlove boxingGlove)
            {
                // With MaxPunchingTicks = 5, ticks 1 to 4 each move the Offset forward one step,
                // and tick 5 switches to retracting without moving.
                boxingGlove._punchingTicks++;
                if (boxingGlove._punchingTicks >= boxingGlove._boxingGloveData.MaxPunchingTicks)
                {
                    boxingGlove._state = RetractingState;
                    // Collisions end as soon as the glove starts pulling back, so retracting never
                    // hits.
                    boxingGlove.Collidable = false;
                }
                else
                {
                    boxingGlove.Offset += VectorHelper.Polar(boxingGlove._boxingGloveData.Speed, boxingGlove._direction);
                }
            }

            public void Punch(BoxingGlove boxingGlove)
            {
            }
        }

        public struct BoxingGloveRetractingState : IBoxingGloveState
        {
            public bool CanPunch
            {
                get { return false; }
            }

            public void OnUpdate(BoxingGlove boxingGlove)
            {
                boxingGlove._punchingTicks--;
                // Continuing the example, the counter drops 4, 3, 2, 1 with one step back each,
                // which undoes the four forward steps; at 0 the glove starts recharging.
                if (boxingGlove._punchingTicks == 0)
                {
                    // Cleared here so each recharge waits the full count.
                    boxingGlove._rechargingTicks = 0;
                    boxingGlove._state = RechargingState;
                }
                else
                {
                    boxingGlove.Offset -= VectorHelper.Polar(boxingGlove._boxingGloveData.Speed, boxingGlove._direction);
                }
            }

            public void Punch(BoxingGlove boxingGlove)
            {
            }
        }

        public struct BoxingGloveRechargingState : IBoxingGloveState
        {
            public bool CanPunch
            {
                get { return false; }
            }

            public void OnUpdate(BoxingGlove boxingGlove)
            {
                boxingGlove._rechargingTicks++;
                // Exact equality: counting from 0 up to MaxRechargingTicks, for example 30 updates
                // when it is 30, before punching is allowed again.
                if (boxingGlove._rechargingTicks == boxingGlove._boxingGloveData.MaxRechargingTicks)
                {
                    boxingGlove._state = NormalState;
                }
            }

            public void Punch(BoxingGlove boxingGlove)
            {
            }
        }
    }
}
