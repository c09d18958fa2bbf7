/*
 * Draws a textured quad centred on the control's position, sized through GetDrawSize and faded by
 * the opacity of the overlay its menu sets, and Bounds reports that same centred area.
 */
using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A picture centred on its position; it takes no focus.
    /// </summary>
    public class ImageControl : MenuControl
    {
        public Vector2 Size;

        public TextureInfo TextureInfo;

        public ImageControl(SumoGame game)
            : base(game)
        {
        }

        public override Rect Bounds
        {
            // The corner is the position less half the size, so position (0,0) with size (2,1)
            // starts at (-1,-0.5).
            get { return new Rect(RelativePosition - Size / 2.0f, Size); }
        }

        protected override void OnDraw(WorldSpriteBatch worldSpriteBatch, float percentDone)
        {
            if (TextureInfo == null)
            {
                return;
            }

            Colour tint = Tint;
            // The tint's alpha is scaled by the overlay so the image fades with its menu's
            // transition.
            tint.A *= _overlay.Opacity;
            QuadStruct quad = new QuadStruct(RelativePosition, GetDrawSize(Size), 0.0f);
            worldSpriteBatch.Draw(quad, TextureInfo.TextureId, TextureInfo.SourceRect, tint.ToColor(), RenderState);
        }
    }
}
