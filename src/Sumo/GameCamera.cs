using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Follows the ships by panning toward the middle of the actor bounds and zooming by their
    /// spread. Each axis moves at most 0.1 per update.
    /// </summary>
    public class GameCamera : Camera 
    {
        /// <summary>
        /// Dead zone: an axis only steps while it is more than 0.05 from its goal. This keeps the
        /// fixed 0.1 step from bouncing back and forth around the target.
        /// </summary>
        readonly Vector3 OffsetThreshold = new Vector3( 0.05f );
        
        public GameCamera( CameraManager cameraManager )
            : base( cameraManager )
        {
        }

        /// <summary>
        /// Called every frame to update the camera position.
        /// </summary>
        public override void OnUpdate()
        {
            // Work out the offset of the staging point in real world coordinates
            if( !_cameraManager.Game.EnvironmentSettings.DynamicCamera )
            {
                // With the dynamic camera off, the offset snaps straight to zero instead of
                // easing.
                _offset.X = 0.0f;
                _offset.Y = 0.0f;
                _offset.Z = 0.0f;
            }
            else
            {
                // A lerp of 0.5 gives the midpoint of the minimum and maximum actor positions.
                float averageX = MathHelper.Lerp( _cameraManager.Game.Scene.MinActorPosition.X, _cameraManager.Game.Scene.MaxActorPosition.X, 0.5f );
                float averageY = MathHelper.Lerp( _cameraManager.Game.Scene.MinActorPosition.Y, _cameraManager.Game.Scene.MaxActorPosition.Y, 0.5f );

                if( _offset.X < averageX - OffsetThreshold.X )
                {
                    _offset.X += 0.1f;
                }
                else if( _offset.X > averageX + OffsetThreshold.X )
                {
                    _offset.X -= 0.1f;
                }
                if( _offset.Y < averageY - OffsetThreshold.Y )
                {
                    _offset.Y += 0.1f;
                }
                else if( _offset.Y > averageY + OffsetThreshold.Y )
                {
                    _offset.Y -= 0.1f;
                }

                float distanceX = ( _cameraManager.Game.Scene.MaxActorPosition.X - _cameraManager.Game.Scene.MinActorPosition.X );
                float distanceY = ( _cameraManager.Game.Scene.MaxActorPosition.Y - _cameraManager.Game.Scene.MinActorPosition.Y );

                float arenaSize = _cameraManager.Game.EnvironmentSettings.GameOptions.GameRules.ArenaSize;
                float halfWidth = MathHelper.Lerp( 13.0f, 16.0f, arenaSize );
                float halfHeight = MathHelper.Lerp( 8.5f, 10.0f, arenaSize );
                float visibleWidth = ( halfWidth - 1.0f ) * 2.0f;
                float visibleHeight = ( halfHeight - 1.0f ) * 2.0f;
                // Example: arenaSize 0 gives a half-width of 13 and a divisor of 24. Ships 12 apart
                // give a ratio of 0.5, so the desired offset is 5. Zero spread gives 10. Lerp does not
                // clamp, so a spread above 24 goes below zero.
                float desiredOffsetX = MathHelper.Lerp( 10.0f, 0.0f, distanceX / visibleWidth );
                float desiredOffsetY = MathHelper.Lerp( 10.0f, 0.0f, distanceY / visibleHeight );

                // The smaller value wins, so the axis that needs more room decides the zoom.
                float offsetZ = MathHelper.Min( desiredOffsetX, desiredOffsetY );
                if( _offset.Z < offsetZ - OffsetThreshold.Z )
                {
                    _offset.Z += 0.1f;
                }
                else if( _offset.Z > offsetZ + OffsetThreshold.Z )
                {
                    _offset.Z -= 0.1f;
                }
            }
        }
    }
}
