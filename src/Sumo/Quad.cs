/*
 * Builds and draws a flat rectangle as two vertex-coloured triangles with texturing turned off.
 * The constructor derives four corners from a centre point, a facing normal and an up vector, and
 * FillVertices writes them into a four-vertex array with a six-entry index list. Rect and Tint
 * later overwrite the positions and colours of those same vertices in place. Draw renders them
 * through the game's BasicEffect with the world, view and projection matrices the caller has set.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sumo
{
    public class Quad
    {
        public Vector3 Origin;
        public Vector3 UpperLeft;
        public Vector3 LowerLeft;
        public Vector3 UpperRight;
        public Vector3 LowerRight;
        public Vector3 Normal;
        public Vector3 Up;
        public Vector3 Left;

        private SumoGame _game;

        private VertexDeclaration _vertexDeclaration;

        /// <summary>
        /// Vertices stay in the corner order lower-left, upper-left, lower-right, upper-right,
        /// which the Rect setter and the index list both depend on.
        /// </summary>
        public VertexPositionColorTexture[] _vertices;
        public Int32[] _indices;

        private Effect _effect;

        private Matrix _worldMatrix = Matrix.Identity;
        /// <summary>
        /// View and projection have no initializer, so they are all-zero matrices until the caller
        /// sets them, while the world matrix starts as identity.
        /// </summary>
        private Matrix _viewMatrix;
        private Matrix _projectionMatrix;

        private Rect _rect;
        private Color _tint = Color.White;

        public Quad(SumoGame game, Vector2 baseSize, Vector3 origin, Vector3 normal, Vector3 up)
        {
            _game = game;
            Origin = origin;
            
            Normal = normal;
            Up = up;
            // Cross(normal, up) gives the sideways axis: normal (0,0,1) with up (0,1,0) gives Left
            // = (-1,0,0).
            Left = Vector3.Cross(normal, Up);
            // Corners sit half the size away from origin on each axis, so origin is the centre:
            // with baseSize (2,4) at the world origin and the axes above, upper-left is (-1,2,0)
            // and lower-right (1,-2,0).
            Vector3 upperMiddle = ( up * baseSize.Y / 2f ) + origin;
            UpperLeft = upperMiddle + ( Left * baseSize.X / 2f );
            UpperRight = upperMiddle - ( Left * baseSize.X / 2f );
            LowerLeft = UpperLeft - ( Up * baseSize.Y );
            LowerRight = UpperRight - ( Up * baseSize.Y );

            _vertexDeclaration = VertexPositionColorTexture.VertexDeclaration;
            
            _vertices = new VertexPositionColorTexture[ 4 ];
		    _indices = new Int32[ 6 ];
            _effect = _game.EffectManager.GetEffect("BasicEffect");
            
            FillVertices();
        }

        public Rect Rect
        {
            get { return _rect; }
            set
            {
                _rect = value;

                // Replaces the constructor's corners with an axis-aligned rectangle in the z = 0
                // plane, in the same corner order, so the indices still form two triangles and
                // placement comes from the world matrix alone.
                _vertices[ 0 ].Position = new Vector3(value.Left, value.Bottom, 0);
                _vertices[ 1 ].Position = new Vector3(value.Left, value.Top, 0);
                _vertices[ 2 ].Position = new Vector3(value.Right, value.Bottom, 0);
                _vertices[ 3 ].Position = new Vector3(value.Right, value.Top, 0);
            }
        }

        public Colour Tint
        {
            set
            {
                // Every vertex gets the colour, replacing the CornflowerBlue from construction;
                // vertex colour is what shows because Draw disables texturing.
                Color temp = value.ToColor();

                _tint = temp;
                _vertices[ 0 ].Color = temp;
                _vertices[ 1 ].Color = temp;
                _vertices[ 2 ].Color = temp;
                _vertices[ 3 ].Color = temp;
            }
        }

        public Matrix WorldMatrix
        {
            set
            {
                _worldMatrix = value;
            }
        }

        public Matrix ViewMatrix
        {
            set
            {
                _viewMatrix = value;
            }
        }

        public Matrix ProjectionMatrix
        {
            set
            {
                _projectionMatrix = value;
            }
        }

        public FillMode FillMode
        {
            set {  }
        }

        private void FillVertices()
        {
            _vertices[ 0 ].Position = LowerLeft;
            _vertices[ 0 ].Color = Color.CornflowerBlue;
            _vertices[ 0 ].TextureCoordinate = new Vector2(0, 1);

            _vertices[ 1 ].Position = UpperLeft;
            _vertices[ 1 ].Color = Color.CornflowerBlue;
            _vertices[ 1 ].TextureCoordinate = new Vector2(0, 0);

            _vertices[ 2 ].Position = LowerRight;
            _vertices[ 2 ].Color = Color.CornflowerBlue;
            _vertices[ 2 ].TextureCoordinate = new Vector2(1, 0);

            _vertices[ 3 ].Position = UpperRight;
            _vertices[ 3 ].Color = Color.CornflowerBlue;
            _vertices[ 3 ].TextureCoordinate = new Vector2(1, 1);

            // Triangles (0,1,2) and (2,1,3) share the upper-left to lower-right diagonal and
            // together cover the rectangle.
            _indices[0] = 0;
            _indices[1] = 1;
            _indices[2] = 2;
            _indices[3] = 2;
            _indices[4] = 1;
            _indices[5] = 3;
        }

        public void Draw()
        {
            // Alpha blending is set on the device before drawing, and once every pass is drawn,
            // TextureEnabled is set back to true on the effect.
            _effect.GraphicsDevice.BlendState = BlendState.AlphaBlend;
            ((BasicEffect)_effect).TextureEnabled = false;
            ((BasicEffect)_effect).World = _worldMatrix;
            ((BasicEffect)_effect).View = _viewMatrix;
            ((BasicEffect)_effect).Projection = _projectionMatrix;

            for (int i = 0; i < _effect.CurrentTechnique.Passes.Count; i++)
            {
                EffectPass pass = _effect.CurrentTechnique.Passes[i];
                pass.Apply();

                // Each pass draws 4 vertices as 2 triangles from the six indices.
                _game.Graphics.GraphicsDevice.DrawUserIndexedPrimitives<VertexPositionColorTexture>(
                    PrimitiveType.TriangleList, _vertices, 0, 4, _indices, 0, 2 );
            }

            ((BasicEffect)_effect).TextureEnabled = true;
        }
    }
}
