using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Represents the camera that orthographically renders for the 2D HUD.
    /// </summary>
    public class OverlayCamera : Camera
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="cameraManager">The manager that controls the camera.</param>
        public OverlayCamera( CameraManager cameraManager )
            : base( cameraManager )
        {
            // An identity view keeps HUD drawing in the camera's own coordinates. OnUpdate never
            // changes it, so the overlay never moves.
            ViewMatrix = Matrix.Identity;
        }

        /// <summary>
        /// Called every frame to update the camera position.
        /// </summary>
        public override void OnUpdate()
        {
            // do nothing
        }
    }
}
