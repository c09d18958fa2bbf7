/*
 * Tracks the mouse in window and world coordinates and draws a pointer sprite at the world
 * position. Update recomputes both positions only when the mouse has moved, so they keep their
 * last values between moves and read zero until the first movement.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Sumo
{
    public class MousePointer
    {
        protected SumoGame _game;
        protected MenuManager _menuManager;
        protected Vector2 _previousPosition;
        protected Vector2 _renderPosition;
        protected Vector2 _scale = new Vector2( 2.0f );
        protected Colour _tint;

        public MousePointer( SumoGame game, MenuManager menuManager )
        {
            _game = game;
            _menuManager = menuManager;
        }

        public Vector2 WindowPosition
        {
            get;
            private set;
        }

        /// <summary>
        /// Set by Update from the window position; Draw places the sprite here.
        /// </summary>
        public Vector2 WorldPosition
        {
            get;
            private set;
        }

        public void Update()
        {
            if( ((InputHelper.MouseXMovement == 0) && (InputHelper.MouseYMovement == 0)) )
            {
                return;
            }

            WindowPosition = new Vector2( InputHelper.MousePos.X, InputHelper.MousePos.Y );
            // Unprojects the window position at near-plane depth 0. The result is then scaled by
            // CameraManager.Distance to reach the units the game world uses.
            Vector3 worldPos = _game.GraphicsDevice.Viewport.Unproject( new Vector3( WindowPosition.X, WindowPosition.Y, 0 ), _game.ProjectionMatrix, _game.ViewMatrix, Matrix.Identity );
            WorldPosition = new Vector2( worldPos.X * CameraManager.Distance, worldPos.Y * CameraManager.Distance );
        }

        /// <summary>
        /// Draws the pointer through the world sprite batch with a 2 by 2 quad at WorldPosition,
        /// using the same BasicEffect the arena draws with; the texture is looked up by name on
        /// each call.
        /// </summary>
        public void Draw( float percentDone )
        {
            Effect basicEffect = _game.EffectManager.GetEffect( "BasicEffect" );

            TextureInfo ti = _game.TextureManager.GetTextureInfo( "Mousepointer" );
            QuadStruct q = new QuadStruct( WorldPosition, new Vector2( 2 ), 0.0f );

            _game.WorldSpriteBatch.Begin( basicEffect );
            _game.WorldSpriteBatch.Draw( q, ti.TextureId, ti.SourceRect, Colour.White.ToColor(), RenderState.Transparent );
            _game.WorldSpriteBatch.End();
        }
    }
}
