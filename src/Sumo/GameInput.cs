using Microsoft.Xna.Framework;
namespace Sumo
{
    /// <summary>
    /// Input for one player in one frame.
    /// </summary>
    public struct GameInput
    {
        /// <summary>
        /// Up Movement (Primarily Keyboard)
        /// </summary>
        public float Up;

        /// <summary>
        /// Down Movement (Primarily Keyboard)
        /// </summary>
        public float Down;

        /// <summary>
        /// Left Movement (Primarily Keyboard)
        /// </summary>
        public float Left;

        /// <summary>
        /// Right Movement (Primarily Keyboard)
        /// </summary>
        public float Right;

        /// <summary>
        /// Move Delta - Left Stick (Gamepad)
        /// </summary>
        public Vector2 Move;

        /// <summary>
        /// Look At Delta - Right Stick (Gamepad)
        /// </summary>
        public Vector2 LookAt;

        
        /// <summary>
        /// Target movement, held apart from Move and LookAt; it is zero unless set.
        /// </summary>
        public Vector2 TargetMovement;

        /// <summary>
        /// Punch Button
        /// </summary>
        public bool Punch;

        /// <summary>
        /// Fire Button
        /// </summary>
        public bool Fire;

        /// <summary>
        /// Pause Button
        /// </summary>
        public bool Pause;
    }
}
