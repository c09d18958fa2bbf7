using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sumo
{
    /// <summary>
    /// Draws textured quads and bitmap-font text in world units (y up) with the game's view and
    /// projection. Draws between Begin and End are gathered and sent whenever the texture or the
    /// render state changes, and at End, so they appear in the order they were made.
    /// </summary>
    public class WorldSpriteBatch
    {
        private SumoGame _game;

        private readonly QuadBuffer _buffer = new QuadBuffer();

        private Effect _effect;

        private Matrix _view;

        private Texture2D _texture;

        private RenderState _renderState;

        public WorldSpriteBatch(SumoGame game)
        {
            _game = game;
        }

        /// <summary>
        /// Starts a batch drawn with the effect (the BasicEffect) from the game's view.
        /// </summary>
        public void Begin(Effect effect)
        {
            Begin(effect, _game.ViewMatrix);
        }

        /// <summary>
        /// Starts a batch drawn from another view, such as CameraManager.OverlayViewMatrix for what
        /// stays put over a moving match. The view and the game's projection are set on a
        /// BasicEffect here already, so quads that draw themselves with it before End line up.
        /// </summary>
        public void Begin(Effect effect, Matrix view)
        {
            if (_effect != null)
            {
                throw new InvalidOperationException("End must be called before Begin is called again.");
            }

            _effect = effect;
            _view = view;

            BasicEffect basicEffect = effect as BasicEffect;
            if (basicEffect != null)
            {
                basicEffect.World = Matrix.Identity;
                basicEffect.View = view;
                basicEffect.Projection = _game.ProjectionMatrix;
            }
        }

        /// <summary>
        /// Draws the part of a texture that textureCoordinates picks (0 to 1, v down) on the quad.
        /// </summary>
        public void Draw(QuadStruct quad, int textureId, Rect textureCoordinates, Color tint, RenderState renderState)
        {
            Add(quad, _game.TextureManager.GetTexture(textureId), textureCoordinates, tint, renderState);
        }

        /// <summary>
        /// Draws text aligned at the position (see BitmapFont.GetTopLeft), each whole tile fontSize
        /// in world units.
        /// </summary>
        public void DrawString(BitmapFont font, Vector2 position, Vector2 fontSize, string text, TextAlign textAlign, Color tint, RenderState renderState)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            Vector2 topLeft = font.GetTopLeft(text, position, fontSize, textAlign);
            float x = topLeft.X;
            float y = topLeft.Y - fontSize.Y / 2.0f;

            foreach (char character in text)
            {
                float width = font.GetMetrics(character).Width * fontSize.X;

                if (character != ' ')
                {
                    Add(new QuadStruct(new Vector2(x + width / 2.0f, y), new Vector2(width, fontSize.Y), 0.0f), font.Texture, font.GetSourceRect(character), tint, renderState);
                }

                x += width;
            }
        }

        public void End()
        {
            Flush();
            _effect = null;
        }

        private void Add(QuadStruct quad, Texture2D texture, Rect textureCoordinates, Color tint, RenderState renderState)
        {
            if (_effect == null)
            {
                throw new InvalidOperationException("Begin must be called before drawing.");
            }

            if (texture != _texture || renderState != _renderState || _buffer.IsFull)
            {
                Flush();
                _texture = texture;
                _renderState = renderState;
            }

            _buffer.Add(quad, textureCoordinates, tint);
        }

        private void Flush()
        {
            _buffer.Flush(_game, _effect, _view, _texture, _renderState);
        }
    }
}
