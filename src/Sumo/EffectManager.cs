using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sumo
{
    /// <summary>
    /// Holds the game's one shared effect, "BasicEffect": vertex colours on, texturing on, world
    /// matrix identity. Callers that draw untextured turn TextureEnabled off and back on after.
    /// </summary>
    public class EffectManager
    {
        private SumoGame _game;

        private BasicEffect _basicEffect;

        public EffectManager(SumoGame game)
        {
            _game = game;
        }

        public void LoadContent()
        {
            _basicEffect = new BasicEffect(_game.GraphicsDevice)
            {
                VertexColorEnabled = true,
                TextureEnabled = true,
                LightingEnabled = false,
                World = Matrix.Identity
            };
        }

        /// <summary>
        /// The effect of that name, or null for a name there is none of.
        /// </summary>
        public Effect GetEffect(string name)
        {
            return name == "BasicEffect" ? _basicEffect : null;
        }
    }
}
