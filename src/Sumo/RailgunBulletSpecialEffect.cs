/*
 * One-shot particle effect that fires when its Target actor becomes inactive and lays particles
 * along the straight line from this effect's position to the target. OnUpdate sets the draw flag
 * once the target is inactive. The next OnDraw spawns the particles and marks the effect drawn,
 * and the update after that deactivates it. Target must be set before the first update. The
 * particle count is the particle setting times the template's emission residue. When a player owns
 * the effect, particles take its tint, blended by the player-colour setting.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Sumo
{
    public class RailgunBulletSpecialEffect : SpecialEffect
    {
        public Actor Target;

        private ParticleSystemTemplate _template;

        private Boolean _drawEffect;

        private Boolean _effectDrawn;

        public RailgunBulletSpecialEffect(SumoGame game)
            : base(game)
        {
            // The template is looked up once per instance, at construction, rather than on every
            // draw.
            _template = _game.ParticleSystemTemplateManager.GetTemplate("RailgunBulletEffect");
        }

        public override ActorClass ActorClass
        {
            get
            {
                return ActorClass.RailgunBulletSpecialEffect;
            }
        }

        protected override void OnInitialise()
        {
            base.OnInitialise();

            _drawEffect = false;

            _effectDrawn = false;
        }

        protected override void OnAddedToScene()
        {
        }

        protected override void OnUpdate(GameTime gameTime)
        {
            // This check comes before the target check, so the effect deactivates on the first
            // update after its particles were placed.
            if(_effectDrawn)
            {
                Deactivate();
            }

            if(Target.Active == false)
            {
                _drawEffect = true;
            }
        }

        protected override void OnDraw(WorldSpriteBatch batch, Single percentDone)
        {
            if(_drawEffect == true)
            {
                var numParticles = 0;

                // The loop visits at most MaxParticles slots of the scene's pool. It stops early
                // when the pool has been scanned even if fewer than max particles were free.
                var maxParticles = _scene.MaxParticles;

                var particle = _scene.NextParticle();

                var n = 0;

                // Example: a particle setting of 100 and an emission residue of 0.5 give 50
                // particles; the cast truncates any fraction. When max is 0 the loop never runs,
                // so the division below is never reached.
                var max = (int)(_game.EnvironmentSettings.Particles * _template.EmissionResidue);

                while(numParticles < maxParticles && n < max)
                {
                    if(particle.Active == false)
                    {
                        n += 1;

                        particle.Reset(_template);

                        // The fraction n / max runs from 1 / max up to 1. For example, with max 4,
                        // particles sit 25%, 50%, 75% and 100% of the way to the target, each
                        // shifted by an emitter offset.
                        particle.Position = Vector2.Lerp(Position, Target.Position, (Single)n / max) + _template.Emitter.GetPosition();

                        // A _playerId of -1 means no owning player, and the particle keeps the
                        // template's tint.
                        if(_playerId != -1)
                        {
                            // A value of exactly 1 uses the owner's tint directly. Values between
                            // 0 and 1 blend each channel. Zero or less keeps the template tint.
                            if(_game.EnvironmentSettings.PlayerColoursValue == 1.0f)
                            {
                                particle.Tint = Tint.ToColor();
                            }
                            else if(_game.EnvironmentSettings.PlayerColoursValue > 0.0f)
                            {
                                // Each template channel is scaled to 0–1, blended toward the tint
                                // channel, and scaled back to a byte. Example: template red 51
                                // (0.2), tint red 1 and a setting of 0.5 give 0.6, which is 153.
                                particle.Tint = new Color((Byte)(255 * MathHelper.Lerp(particle.Tint.R / 255.0f, Tint.R, _game.EnvironmentSettings.PlayerColoursValue)), (Byte)(255 * MathHelper.Lerp(particle.Tint.G / 255.0f, Tint.G, _game.EnvironmentSettings.PlayerColoursValue)), (Byte)(255 * MathHelper.Lerp(particle.Tint.B / 255.0f, Tint.B, _game.EnvironmentSettings.PlayerColoursValue)), (Byte)(255 * MathHelper.Lerp(particle.Tint.A / 255.0f, Tint.A, _game.EnvironmentSettings.PlayerColoursValue)));
                            }
                        }
                    }

                    // The next slot is fetched whether or not the current one was used, so
                    // occupied slots still count toward maxParticles.
                    particle = _scene.NextParticle();

                    numParticles += 1;
                }

                // Marked drawn even when the pool yielded fewer than max particles, so the effect
                // never emits twice.
                _effectDrawn = true;
            }
        }
    }
}
