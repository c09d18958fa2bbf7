using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Where a menu is in its opening or closing transition, shared by the menu's controls: how
    /// opaque they are, how far they have slid, and how far an explosion has spread them. A menu
    /// that is fully shown has opacity 1, no offset and a spread and size scale of 1.
    /// </summary>
    public class MenuOverlay
    {
        /// <summary>
        /// How far a smooth transition slides the controls across, in world units.
        /// </summary>
        private const float SlideDistance = 30.0f;

        /// <summary>
        /// How far above its place a bouncing menu starts, in world units.
        /// </summary>
        private const float DropHeight = 20.0f;

        public MenuOverlay()
        {
            Opacity = 1.0f;
            Spread = 1.0f;
            SizeScale = 1.0f;
        }

        /// <summary>
        /// 0 when the menu is hidden, 1 when it is fully shown.
        /// </summary>
        public float Opacity { get; private set; }

        /// <summary>
        /// Added to every unlocked control's position.
        /// </summary>
        public Vector2 Offset { get; private set; }

        /// <summary>
        /// Multiplies every unlocked control's position, so an exploding menu flies in from around
        /// the centre.
        /// </summary>
        public float Spread { get; private set; }

        /// <summary>
        /// Multiplies the size of text and images that are not locked in scale.
        /// </summary>
        public float SizeScale { get; private set; }

        /// <summary>
        /// The position a control at the position is drawn at now.
        /// </summary>
        public Vector2 Transform(Vector2 position)
        {
            return position * Spread + Offset;
        }

        /// <summary>
        /// Sets the overlay for a transition of the style at the progress. The side (1 or -1) says
        /// which way a smooth transition slides: 1 puts the hidden menu off to the right.
        /// </summary>
        public void Set(AnimateMenus style, float progress, int side)
        {
            Offset = Vector2.Zero;
            Spread = 1.0f;
            SizeScale = 1.0f;

            switch (style)
            {
                case AnimateMenus.Smooth:
                    float eased = 1.0f - (1.0f - progress) * (1.0f - progress) * (1.0f - progress);
                    Opacity = eased;
                    Offset = new Vector2((1.0f - eased) * SlideDistance * side, 0.0f);
                    break;
                case AnimateMenus.Bounce:
                    Opacity = progress;
                    Offset = new Vector2(0.0f, (1.0f - BounceOut(progress)) * DropHeight);
                    break;
                case AnimateMenus.Explode:
                    Opacity = 1.0f - (1.0f - progress) * (1.0f - progress);
                    Spread = MathHelper.Lerp(3.0f, 1.0f, Opacity);
                    SizeScale = Spread;
                    break;
                default:
                    Opacity = progress > 0.0f ? 1.0f : 0.0f;
                    break;
            }
        }

        /// <summary>
        /// Rises from 0 to 1 and bounces three times, each bounce smaller, before it settles.
        /// </summary>
        private static float BounceOut(float t)
        {
            if (t < 1.0f / 2.75f)
            {
                return 7.5625f * t * t;
            }
            if (t < 2.0f / 2.75f)
            {
                t -= 1.5f / 2.75f;
                return 7.5625f * t * t + 0.75f;
            }
            if (t < 2.5f / 2.75f)
            {
                t -= 2.25f / 2.75f;
                return 7.5625f * t * t + 0.9375f;
            }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
