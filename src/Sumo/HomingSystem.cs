using Microsoft.Xna.Framework;
using System;

namespace Sumo
{
    /// <summary>
    /// A static class holding homing functionality.
    /// </summary>
    public static class HomingSystem
    {
        /// <summary>
        /// Rotates the angle to face a target, locked to a maximum rotation angle.
        /// </summary>
        /// <param name="position">The source position.</param>
        /// <param name="target">The target position.</param>
        /// <param name="angle">The current angle in radians.</param>
        /// <param name="maxAngle">The maximum rotation angle.</param>
        public static void FaceTarget( Vector2 position, Vector2 target, ref float angle, float maxAngle )
        {
            // Turns by at most maxAngle per call, and lands exactly on the target heading once it
            // is within reach. The difference is wrapped only once, so both angles are expected in
            // the -π..π range.
            float angleToTarget = 0.0f;

            // Get the angle between the two points
            GetAngleToTarget( position, target, ref angleToTarget );

            // Wrap the difference to the range -PI to PI
            float difference = FixRadianAngle( angle - angleToTarget );

            // Determine whether to go clockwise or anticlockwise
            if( maxAngle > Math.Abs( difference ) )
            {
                // Snaps when the remaining gap is smaller than one step, so it never overshoots.
                // Example: angle 0.1, target 0, maxAngle 0.2 gives 0.
                angle = angleToTarget;
            }
            else if( difference < 0.0f )
            {
                // A negative difference means the target lies at a larger angle, so the turn is
                // anticlockwise.
                angle += maxAngle;
            }
            else
            {
                angle -= maxAngle;
            }

            // Round it back again
            angle = FixRadianAngle( angle );
        }

        /// <summary>
        /// Rotates the angle to face a target, locked to a maximum rotation angle.
        /// </summary>
        /// <param name="position">The source position.</param>
        /// <param name="target">The target position.</param>
        /// <param name="angle">The current angle in radians.</param>
        /// <param name="maxAngle">The maximum rotation angle.</param>
        public static void FaceTargetDrunken( Vector2 position, Vector2 target, ref float angle, float maxAngle )
        {
            // Always turns the full maxAngle and never snaps, so the heading keeps weaving about
            // the target instead of settling on it.
            float angleToTarget = 0.0f;

            // Get the angle between the two points
            GetAngleToTarget( position, target, ref angleToTarget );

            // Wrap the difference to the range -PI to PI
            float difference = FixRadianAngle( angle - angleToTarget );

            // Determine whether to go clockwise or anticlockwise
            if( difference < 0.0f )
            {
                angle += maxAngle;
            }
            else
            {
                angle -= maxAngle;
            }

            // Round it back again
            angle = FixRadianAngle( angle );
        }

        /// <summary>
        /// Gets the angle between two points.
        /// </summary>
        /// <param name="position">The source position.</param>
        /// <param name="target">The target position.</param>
        /// <param name="angle">The angle between the points.</param>
        public static void GetAngleToTarget( Vector2 position, Vector2 target, ref float angle )
        {
            // Atan2 gives 0 along +X and a result in -π..π.
            angle = (float)System.Math.Atan2( target.Y - position.Y, target.X - position.X );
        }

        /// <summary>
        /// Converts the angle to be on the range -PI to PI.
        /// </summary>
        /// <param name="angle">The angle in radians.</param>
        /// <returns>The adjusted angle.</returns>
        public static float FixRadianAngle( float angle )
        {
            // Wraps by a single 2π, so it only works for inputs within -3π..3π. Example: 3.5
            // becomes about -2.78. -π maps to π, giving the range (-π, π].
            if( angle <= -MathHelper.Pi )
            {
                angle = MathHelper.Pi + ( MathHelper.Pi + angle );
            }
            else if( angle > Math.PI )
            {
                angle = -MathHelper.Pi - ( MathHelper.Pi - angle );
            }

            return angle;
        }
    }
}
