/*
 * Draws one menu tile: a game picture quad sized by Size and faded with the overlay's opacity,
 * with the player's name written over it when one is set. Position is treated as the tile's
 * centre, both for drawing the name and for the hit rectangle that Bounds returns.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class AssignTeamControl : MenuControl
    {
        public Vector2 Size;

        public TextureInfo GamepicTextureInfo;

        public String PlayerName;

        public BitmapFont Font;

        public Int32 Value = -1;

        public AssignTeamControl(SumoGame game)
            : base(game)
        {
        }

        public override Rect Bounds
        {
            get
            {
                // The corner sits half a Size back from the centre; for example, Size (2, 1) at
                // Position (0, 0) gives a rectangle from (-1, -0.5) that is 2 by 1.
                return new Rect(Position - Size / 2.0f, Size);
            }
        }

        protected override void OnDraw(WorldSpriteBatch worldSpriteBatch, Single percentDone)
        {
            var colour = Tint;
            // Scaling the alpha by the overlay opacity makes the picture and the name fade in and
            // out together with the menu.
            colour.A *= _overlay.Opacity;
            var color = colour.ToColor();

            Vector2 size;

            if(_game.EnvironmentSettings.AnimatedMenus == AnimateMenus.Explode)
            {
                // In Explode mode the quad size is blended between three times Size and Size,
                // using the overlay opacity as the weight.
                size = VectorHelper.Lerp(Size * 3.0f, Size, Overlay.Opacity);
            }
            else
            {
                size = Size;
            }

            var quad = new QuadStruct(RelativePosition, size, 0.0f);

            worldSpriteBatch.Draw(quad, GamepicTextureInfo.TextureId, GamepicTextureInfo.SourceRect, color, RenderState); 

            if(String.IsNullOrEmpty(PlayerName) == false)
            {
                worldSpriteBatch.DrawString(Font, Position, new Vector2(0.8f), PlayerName, TextAlign.Centre, color, RenderState.Transparent);
            }
        }
    }
}
