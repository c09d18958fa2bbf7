using System;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Text that is clicked: Enter, the A button or the mouse raise Click, and so does a pad's
    /// Start button when StartToSelect is set.
    /// </summary>
    public class TextButtonControl : MenuControl
    {
        public BitmapFont Font;

        public Vector2 FontSize;

        public bool StartToSelect;

        public string Text;

        public TextAlign TextAlign;

        public TextButtonControl(SumoGame game)
            : base(game)
        {
        }

        public override Rect Bounds
        {
            get { return LabelControl.TextBounds(Font, Text, RelativePosition, FontSize, TextAlign); }
        }

        protected override void OnDraw(WorldSpriteBatch worldSpriteBatch, float percentDone)
        {
            if (Font == null)
            {
                return;
            }

            // A focused button grows a little with its pulse.
            Vector2 size = GetDrawSize(FontSize);
            if (HasFocus)
            {
                size *= 1.0f + (_activeValue - 0.7f) * 0.3f;
            }

            worldSpriteBatch.DrawString(Font, RelativePosition, size, Text, TextAlign, GetDrawColour().ToColor(), RenderState);
        }
    }
}
