using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sumo
{
    /// <summary>
    /// The scanlines overlay: while EnvironmentSettings.ShowScanlines is on, every other row of
    /// screen pixels is darkened, drawn over everything at the end of SumoGame.Draw.
    /// </summary>
    public static class Scanlines
    {
        private static SpriteBatch _spriteBatch;

        private static Texture2D _texture;

        public static void Draw(SumoGame game)
        {
            if (game.EnvironmentSettings.ShowScanlines == false)
            {
                return;
            }

            GraphicsDevice device = game.GraphicsDevice;

            if (_spriteBatch == null || _spriteBatch.GraphicsDevice != device)
            {
                _spriteBatch = new SpriteBatch(device);
                // One clear row and one half-dark row, repeated down the screen.
                _texture = new Texture2D(device, 1, 2);
                _texture.SetData(new[] { Color.Transparent, Color.Black * 0.5f });
            }

            Rectangle screen = device.Viewport.Bounds;

            _spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointWrap, DepthStencilState.None, RasterizerState.CullNone);
            _spriteBatch.Draw(_texture, new Rectangle(0, 0, screen.Width, screen.Height), new Rectangle(0, 0, screen.Width, screen.Height), Color.White);
            _spriteBatch.End();
        }
    }
}
