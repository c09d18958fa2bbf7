/*
 * Draws a line of text in a menu and measures it: Bounds and TextBounds turn the font's top-left
 * and measured size into a rectangle with the same alignment used to draw the text.
 */
using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A line of text that only shows something; it takes no focus.
    /// </summary>
    public class LabelControl : MenuControl
    {
        public BitmapFont Font;

        public Vector2 FontSize;

        public string Text;

        public TextAlign TextAlign;

        public LabelControl(SumoGame game)
            : base(game)
        {
        }

        public override Rect Bounds
        {
            get { return TextBounds(Font, Text, RelativePosition, FontSize, TextAlign); }
        }

        protected override void OnDraw(WorldSpriteBatch worldSpriteBatch, float percentDone)
        {
            if (Font == null)
            {
                // Without a font nothing is drawn, and Bounds has zero size.
                return;
            }

            worldSpriteBatch.DrawString(Font, RelativePosition, GetDrawSize(FontSize), Text, TextAlign, GetDrawColour().ToColor(), RenderState);
        }

        /// <summary>
        /// The rectangle that text aligned at the position covers.
        /// </summary>
        internal static Rect TextBounds(BitmapFont font, string text, Vector2 position, Vector2 fontSize, TextAlign textAlign)
        {
            if (font == null)
            {
                // A zero-size rectangle at the position.
                return new Rect(position, Vector2.Zero);
            }

            Vector2 topLeft = font.GetTopLeft(text, position, fontSize, textAlign);
            Vector2 size = font.MeasureString(text, fontSize);
            // The rectangle is given as top, left, bottom and right with y growing upwards, so the
            // bottom is the top less the height: top-left (1,2) and size (3,0.5) give top 2, left
            // 1, bottom 1.5 and right 4.
            return new Rect(topLeft.Y, topLeft.X, topLeft.Y - size.Y, topLeft.X + size.X);
        }
    }
}
