using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PerformanceMeasuring.GameDebugTools
{
    /// <summary>
    /// Holds what the debug components draw with: the font, a sprite batch and a one-pixel white
    /// texture. Registered as a service in the constructor, so add it to Components before the
    /// components that use it; its content is loaded when it is initialized.
    /// </summary>
    public class DebugManager : DrawableGameComponent
    {
        readonly string _debugFontName;

        public SpriteFont DebugFont { get; private set; }

        public SpriteBatch SpriteBatch { get; private set; }

        public Texture2D WhiteTexture { get; private set; }

        /// <summary>
        /// The font is loaded through Game.Content, so its name is relative to the content root.
        /// The library copies DebugFont.xnb to Content/ in the output folder.
        /// </summary>
        public DebugManager(Game game, string debugFontName = "DebugFont")
            : base(game)
        {
            _debugFontName = debugFontName;
            Game.Services.AddService(typeof(DebugManager), this);
        }

        protected override void LoadContent()
        {
            DebugFont = Game.Content.Load<SpriteFont>(_debugFontName);
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            WhiteTexture = new Texture2D(GraphicsDevice, 1, 1);
            WhiteTexture.SetData(new[] { Color.White });
            base.LoadContent();
        }
    }
}
