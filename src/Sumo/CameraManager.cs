using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Holds the game camera, which follows the ships while a match runs, and the overlay camera,
    /// which never moves (menus and HUD), and shakes the view on impacts.
    /// </summary>
    public class CameraManager
    {
        /// <summary>
        /// The stage camera's distance from the z = 0 plane.
        /// </summary>
        public const float Distance = 25.0f;

        private SumoGame _game;

        private readonly GameCamera _gameCamera;

        private readonly OverlayCamera _overlayCamera;

        private float _shakeAmount;

        private int _shakeTicks;

        private int _shakeDuration;

        private Vector3 _shake;

        public CameraManager(SumoGame game)
        {
            _game = game;
            _gameCamera = new GameCamera(this);
            _overlayCamera = new OverlayCamera(this);
        }

        public SumoGame Game
        {
            get { return _game; }
        }

        /// <summary>
        /// The view of the world: the game camera's (with any shake) while a match runs, the stage
        /// camera otherwise.
        /// </summary>
        public Matrix ViewMatrix
        {
            get
            {
                Vector3 offset = (_game.Scene.MatchRunning ? _gameCamera.Offset : Vector3.Zero) + _shake;
                return Matrix.CreateLookAt(new Vector3(offset.X, offset.Y, Distance - offset.Z), new Vector3(offset.X, offset.Y, 0.0f), Vector3.Up);
            }
        }

        /// <summary>
        /// The view for things drawn over the match (the HUD): the stage camera, never moved.
        /// </summary>
        public Matrix OverlayViewMatrix
        {
            get { return Matrix.CreateLookAt(new Vector3(0.0f, 0.0f, Distance), Vector3.Zero, Vector3.Up) * _overlayCamera.ViewMatrix; }
        }

        public void Update()
        {
            if (_game.CurrentState != null && _game.CurrentState.IsPaused)
                return;

            if (_game.Scene.MatchRunning)
                _gameCamera.OnUpdate();
            _overlayCamera.OnUpdate();

            if (_shakeTicks > 0)
            {
                float amount = _shakeAmount * _shakeTicks / _shakeDuration;
                _shake = new Vector3(RandomHelper.GetFloat(-amount, amount), RandomHelper.GetFloat(-amount, amount), 0.0f);
                _shakeTicks--;
            }
            else if (_shakeTicks == 0)
            {
                _shake = Vector3.Zero;
                _shakeAmount = 0.0f;
            }
        }

        /// <summary>
        /// Shakes the view by up to amount world units, fading over duration updates; scaled by
        /// the ScreenShake setting.
        /// </summary>
        public void ShakeCamera(float amount, int duration)
        {
            amount *= _game.EnvironmentSettings.ScreenShake;
            if (amount <= 0.0f || duration <= 0)
                return;

            if (amount >= _shakeAmount * _shakeTicks / System.Math.Max(1, _shakeDuration))
            {
                _shakeAmount = amount;
                _shakeTicks = duration;
                _shakeDuration = duration;
            }
        }

        /// <summary>
        /// The current shake offset (zero when still).
        /// </summary>
        public Vector3 Shake
        {
            get { return _shake; }
        }
    }
}
