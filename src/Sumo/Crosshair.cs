/*
 * Crosshair actor driven by a three-state machine. OnInitialise must run before the first update,
 * since it sets _state to the spawn state. Each update passes control to the current state.
 * Spawning moves from the default spawn, to polling until spawning finishes, to a normal state
 * that does nothing. The states are shared static structs, boxed as interface values, so they keep
 * no per-crosshair data and only change the crosshair's _state.
 */
using Microsoft.Xna.Framework;

namespace Sumo
{
    public class Crosshair : Actor
    {
        public interface ICrosshairState
        {
            void OnUpdate(Crosshair crosshair);
        }

        public struct CrosshairSpawnState : ICrosshairState
        {
            public void OnUpdate(Crosshair crosshair)
            {
                SpawnSystem.DefaultSpawn(crosshair);
                // The default spawn runs once, because the next update goes straight to polling.
                crosshair._state = SpawningState;
            }
        }

        public struct CrosshairSpawningState : ICrosshairState
        {
            public void OnUpdate(Crosshair crosshair)
            {
                // While HandleSpawning returns false, the state stays the same and is polled again
                // on the next update.
                if (SpawnSystem.HandleSpawning(crosshair))
                    crosshair._state = NormalState;
            }
        }

        public struct CrosshairNormalState : ICrosshairState
        {
            public void OnUpdate(Crosshair crosshair)
            {
            }
        }

        private ICrosshairState _state;
        private static ICrosshairState SpawnState = new CrosshairSpawnState();
        private static ICrosshairState SpawningState = new CrosshairSpawningState();
        private static ICrosshairState NormalState = new CrosshairNormalState();

        public Crosshair(SumoGame game)
            : base(game)
        {
        }

        public override ActorType ActorType
        {
            get { return ActorType.Crosshair; }
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.Crosshair; }
        }

        protected override void OnInitialise()
        {
            base.OnInitialise();

            _state = SpawnState;
        }

        protected override void OnAddedToScene()
        {
        }

        protected override void OnUpdate(GameTime gameTime)
        {
            _state.OnUpdate(this);
        }
    }
}
