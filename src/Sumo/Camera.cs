using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A camera of the CameraManager: an offset from the stage camera, which looks down at the
    /// z = 0 plane from 25 units (x and y pan, z moves it closer).
    /// </summary>
    public class Camera
    {
        protected CameraManager _cameraManager;

        protected Vector3 _offset;

        public Camera(CameraManager cameraManager)
        {
            _cameraManager = cameraManager;
            ViewMatrix = Matrix.Identity;
        }

        public Matrix ViewMatrix { get; protected set; }

        public Vector3 Offset
        {
            get { return _offset; }
        }

        public virtual void OnUpdate()
        {
        }
    }
}
