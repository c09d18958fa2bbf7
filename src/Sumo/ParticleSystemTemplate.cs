using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// How a kind of particle system emits, from Content/Data/ParticleTemplates.xml.
    /// EmissionResidue is the burst of particles given at once when a system starts (and the
    /// length of a railgun trail); EmissionRate the particles per second after it. Lives are in
    /// seconds, speeds in world units per second, angles in degrees, gravity in units per second
    /// squared. Counts are scaled by the Particles setting where they are emitted.
    /// </summary>
    public class ParticleSystemTemplate
    {
        public string Name;

        public string TextureAsset = "Particle";

        public float EmissionResidue;

        public float EmissionRate;

        public IParticleEmitter Emitter;

        public float LifeMin = 0.5f;

        public float LifeMax = 1.0f;

        public float SpeedMin;

        public float SpeedMax;

        public float Direction;

        public float Spread = 360.0f;

        public float Drag;

        public Vector2 Gravity;

        public Colour StartColour = Colour.White;

        public Colour EndColour = new Colour(0, 0, 0, 0);

        public float StartSize = 0.3f;

        public float EndSize = 0.1f;

        /// <summary>
        /// The texture of TextureAsset, looked up when first drawn.
        /// </summary>
        public TextureInfo TextureInfo
        {
            get
            {
                if (_textureInfo == null)
                    _textureInfo = SumoGame.Instance.TextureManager.GetTextureInfo(TextureAsset);
                return _textureInfo;
            }
        }

        private TextureInfo _textureInfo;
    }
}
