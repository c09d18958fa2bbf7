/*
 * Gathers untextured, tinted quads into a shared QuadBuffer and sends them to the device in
 * batches. Begin holds the effect, Draw adds quads and flushes whenever the render state changes
 * or the buffer fills, and End flushes the rest. Flush is always given a null texture, so a
 * BasicEffect draws with texturing off.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sumo
{
    /// <summary>
    /// Draws untextured, tinted quads in world units (y up, at each quad's depth) with the game's
    /// view and projection, gathered between Begin and End like WorldSpriteBatch.
    /// </summary>
    public class QuadBatch
    {
        private SumoGame _game;

        private readonly QuadBuffer _buffer = new QuadBuffer();

        private Effect _effect;

        private RenderState _renderState;

        public QuadBatch(SumoGame game)
        {
            _game = game;
        }

        public void Begin(Effect effect)
        {
            if (_effect != null)
            {
                throw new InvalidOperationException("End must be called before Begin is called again.");
            }

            _effect = effect;
        }

        public void Draw(QuadStruct quad, Color tint, RenderState renderState)
        {
            if (_effect == null)
            {
                throw new InvalidOperationException("Begin must be called before drawing.");
            }

            // The quads gathered so far are flushed under the state they were added with before
            // the new state takes over.
            if (renderState != _renderState || _buffer.IsFull)
            {
                _buffer.Flush(_game, _effect, _game.ViewMatrix, null, _renderState);
                _renderState = renderState;
            }

            _buffer.Add(quad, new Rect(0, 0, 1, 1), tint);
        }

        public void End()
        {
            _buffer.Flush(_game, _effect, _game.ViewMatrix, null, _renderState);
            // Clearing the effect is what lets Begin be called again.
            _effect = null;
        }
    }
}
