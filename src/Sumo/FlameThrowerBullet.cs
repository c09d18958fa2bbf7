/*
 * Gives a flame bullet its speed, damage, push, 25-tick lifetime and trail, and draws it fading
 * out while it grows with age.
 */
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A short-lived tongue of flame that grows as it goes.
    /// </summary>
    public class FlameThrowerBullet : Bullet
    {
        public FlameThrowerBullet(SumoGame game)
            : base(game)
        {
            Speed = 0.35f;
            Damage = 1.5f;
            Push = 0.01f;
            Lifetime = 25;
            TrailTemplate = "FlameTrail";
            ExplosionTemplate = null;
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.FlameThrowerBullet; }
        }

        protected override void OnDraw(WorldSpriteBatch worldSpriteBatch, float percentDone)
        {
            // At tick 10 of 25, age is 0.4, so alpha is 0.6 and the size is 0.9 times Size; the
            // flame grows from half size toward 1.5 times.
            float age = (float)_ticks / Lifetime;
            Colour tint = _tint;
            tint.A = 1.0f - age;
            DrawTexture(worldSpriteBatch, _textureName, Position, Size * (0.5f + age), tint);
        }
    }
}
