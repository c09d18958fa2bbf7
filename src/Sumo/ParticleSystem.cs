/*
 * Emits particles into the scene once per update while it lives. Each update adds the template's
 * per-frame share of its rate to a running fraction, and the very first update also adds the
 * burst. Lifetime falls by 1/60 each update, which assumes updates run 60 times a second.
 */
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Emits particles from its Template into the scene's pool: the template's burst when it
    /// starts, then its rate for Lifetime seconds, after which it deactivates.
    /// </summary>
    public class ParticleSystem : Actor
    {
        public float Lifetime;

        public ParticleSystemTemplate Template;

        private bool _started;

        /// <summary>
        /// Holds the fraction of a particle not yet emitted between updates. For example, a rate of
        /// 30 per second adds 0.5 each frame, so one particle goes out every second frame.
        /// </summary>
        private float _residue;

        public ParticleSystem(SumoGame game)
            : base(game)
        {
            _textureName = null;
        }

        public override ActorType ActorType
        {
            get { return ActorType.ParticleSystem; }
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.ParticleSystem; }
        }

        protected override void OnInitialise()
        {
            // Restores the defaults of one second of life and a burst still to come.
            Lifetime = 1.0f;
            _started = false;
            _residue = 0.0f;
        }

        protected override void OnUpdate(GameTime gameTime)
        {
            if (Template == null)
            {
                Deactivate();
                return;
            }

            int count = 0;
            if (!_started)
            {
                count = _scene.ScaleParticles(Template.EmissionResidue);
                _started = true;
            }

            _residue += Template.EmissionRate / 60.0f;
            int whole = (int)_residue;
            _residue -= whole;
            // Only whole particles pass through ScaleParticles, and the leftover fraction stays in
            // _residue unscaled.
            count += _scene.ScaleParticles(whole);

            _scene.EmitParticles(Template, Position, _direction, count, _playerId, _tint);

            // Emission comes before the countdown, so the update that ends the system still emits.
            Lifetime -= 1.0f / 60.0f;
            if (Lifetime <= 0.0f)
                Deactivate();
        }
    }
}
