using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sumo
{
    /// <summary>
    /// The vertices that WorldSpriteBatch and QuadBatch gather between draws, sent to the device in
    /// one call per run of quads with the same texture and render state.
    /// </summary>
    internal class QuadBuffer
    {
        private const int MaxQuads = 2048;

        private readonly VertexPositionColorTexture[] _vertices = new VertexPositionColorTexture[MaxQuads * 4];

        private readonly short[] _indices = new short[MaxQuads * 6];

        private readonly Vector3[] _corners = new Vector3[4];

        private int _quadCount;

        public QuadBuffer()
        {
            for (int i = 0; i < MaxQuads; i++)
            {
                _indices[i * 6 + 0] = (short)(i * 4 + 0);
                _indices[i * 6 + 1] = (short)(i * 4 + 1);
                _indices[i * 6 + 2] = (short)(i * 4 + 2);
                _indices[i * 6 + 3] = (short)(i * 4 + 2);
                _indices[i * 6 + 4] = (short)(i * 4 + 1);
                _indices[i * 6 + 5] = (short)(i * 4 + 3);
            }
        }

        public bool IsFull
        {
            get { return _quadCount == MaxQuads; }
        }

        private static readonly BlendState _additive = new BlendState
        {
            ColorSourceBlend = Blend.One,
            AlphaSourceBlend = Blend.One,
            ColorDestinationBlend = Blend.One,
            AlphaDestinationBlend = Blend.One
        };

        /// <summary>
        /// Colours and textures carry premultiplied alpha. Opaque and Transparent both blend by
        /// alpha, so that tinted text and images fade with their menus; Particle adds to what is
        /// already drawn.
        /// </summary>
        public static BlendState GetBlendState(RenderState renderState)
        {
            return renderState == RenderState.Particle ? _additive : BlendState.AlphaBlend;
        }

        public void Add(QuadStruct quad, Rect textureCoordinates, Color tint)
        {
            quad.GetCorners(_corners);

            int v = _quadCount * 4;
            _vertices[v + 0] = new VertexPositionColorTexture(_corners[0], tint, new Vector2(textureCoordinates.Left, textureCoordinates.Top));
            _vertices[v + 1] = new VertexPositionColorTexture(_corners[1], tint, new Vector2(textureCoordinates.Right, textureCoordinates.Top));
            _vertices[v + 2] = new VertexPositionColorTexture(_corners[2], tint, new Vector2(textureCoordinates.Left, textureCoordinates.Bottom));
            _vertices[v + 3] = new VertexPositionColorTexture(_corners[3], tint, new Vector2(textureCoordinates.Right, textureCoordinates.Bottom));
            _quadCount++;
        }

        /// <summary>
        /// Draws the gathered quads with the effect, textured when a texture is given, and empties
        /// the buffer. A BasicEffect gets the view and the game's projection and keeps its
        /// texturing flag as it was.
        /// </summary>
        public void Flush(SumoGame game, Effect effect, Matrix view, Texture2D texture, RenderState renderState)
        {
            if (_quadCount == 0)
            {
                return;
            }

            GraphicsDevice device = game.GraphicsDevice;
            device.BlendState = GetBlendState(renderState);
            device.DepthStencilState = DepthStencilState.None;
            device.RasterizerState = RasterizerState.CullNone;
            device.SamplerStates[0] = SamplerState.LinearClamp;

            BasicEffect basicEffect = effect as BasicEffect;
            bool textureEnabled = false;
            if (basicEffect != null)
            {
                textureEnabled = basicEffect.TextureEnabled;
                basicEffect.World = Matrix.Identity;
                basicEffect.View = view;
                basicEffect.Projection = game.ProjectionMatrix;
                basicEffect.VertexColorEnabled = true;
                basicEffect.TextureEnabled = texture != null;
                basicEffect.Texture = texture;
            }

            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Apply();
                device.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, _vertices, 0, _quadCount * 4, _indices, 0, _quadCount * 2);
            }

            if (basicEffect != null)
            {
                basicEffect.TextureEnabled = textureEnabled;
            }

            _quadCount = 0;
        }
    }
}
