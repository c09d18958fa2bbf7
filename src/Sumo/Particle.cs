using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// One particle of the scene's pool. Reset starts it from a template; each update it moves,
    /// slows by its drag, falls by its gravity and blends from Tint to the template's end colour
    /// and size until its life runs out.
    /// </summary>
    public class Particle
    {
        public bool Active;

        public Vector2 Position;

        public Vector2 Velocity;

        public Color Tint;

        private ParticleSystemTemplate _template;

        private int _life;

        private int _maxLife;

        /// <summary>
        /// Rolls life, speed and heading from the template's ranges; the heading is the template's
        /// Direction give or take half its Spread (degrees), for the caller to turn.
        /// </summary>
        public void Reset(ParticleSystemTemplate template)
        {
            _template = template;
            _maxLife = System.Math.Max(1, (int)(RandomHelper.GetFloat(template.LifeMin, template.LifeMax) * 60.0f));
            _life = _maxLife;
            float angle = MathHelper.ToRadians(template.Direction + RandomHelper.GetFloat(-template.Spread / 2.0f, template.Spread / 2.0f));
            Velocity = VectorHelper.Polar(RandomHelper.GetFloat(template.SpeedMin, template.SpeedMax) / 60.0f, angle);
            Position = Vector2.Zero;
            Tint = template.StartColour.ToColor();
            Active = true;
        }

        /// <summary>
        /// 0 when the particle starts, 1 when it dies.
        /// </summary>
        public float Age
        {
            get { return 1.0f - (float)_life / _maxLife; }
        }

        public void Update()
        {
            if (!Active)
                return;

            _life--;
            if (_life <= 0)
            {
                Active = false;
                return;
            }

            Velocity += _template.Gravity / 3600.0f;
            Velocity *= 1.0f - _template.Drag;
            Position += Velocity;
        }

        public void Draw(WorldSpriteBatch batch)
        {
            TextureInfo info = _template.TextureInfo;
            if (info == null)
                return;

            float age = Age;
            Color colour = Color.Lerp(Tint, _template.EndColour.ToColor(), age);
            float size = MathHelper.Lerp(_template.StartSize, _template.EndSize, age);
            batch.Draw(new QuadStruct(Position, new Vector2(size), 0.0f), info.TextureId, info.SourceRect, colour, RenderState.Particle);
        }
    }
}
