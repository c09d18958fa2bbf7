/*
 * Computes where to put a rectangle or size inside ClientArea, from alignment flags and from
 * margins given as fractions of the area's width and height. The Vector2 overload wraps the size
 * in a rectangle at the origin, runs the rectangle overload, and returns only the resulting
 * top-left corner. The constructors set SafeArea, but Place reads only ClientArea.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PerformanceMeasuring.GameDebugTools
{
    public struct Layout
    {
        public Rectangle ClientArea;
        public Rectangle SafeArea;

        public Layout(Rectangle clientArea, Rectangle safeArea)
        {
            this.ClientArea = clientArea;
            this.SafeArea = safeArea;
        }

        /// <summary>
        /// Uses the one rectangle as both the client area and the safe area.
        /// </summary>
        public Layout(Rectangle clientArea) : this(clientArea, clientArea) { }

        public Layout(Viewport viewport)
        {
            // ClientArea copies the viewport's own position and size, so placement is in the
            // viewport's coordinates.
            this.ClientArea = new Rectangle(
                viewport.X,
                viewport.Y,
                viewport.Width,
                viewport.Height
            );
            this.SafeArea = viewport.TitleSafeArea;
        }

        public Vector2 Place(Vector2 size, float horizontalMargin, float verticalMargin, Align alignment)
        {
            // The size is truncated to whole pixels, and only the width and height matter, because
            // Place overwrites X and Y.
            Rectangle rect = new Rectangle(0, 0, (int)size.X, (int)size.Y);
            rect = this.Place(rect, horizontalMargin, verticalMargin, alignment);
            return new Vector2(rect.X, rect.Y);
        }

        public Rectangle Place(Rectangle region, float horizontalMargin, float verticalMargin, Align alignment)
        {
            // Left is tested before Right, and Right before HorizontalCenter, so if several bits
            // are set the first match wins; with no horizontal bit, region.X keeps its incoming
            // value.
            if ((alignment & Align.Left) != 0)
            {
                region.X = this.ClientArea.X + (int)(this.ClientArea.Width * horizontalMargin);
            }
            else if ((alignment & Align.Right) != 0)
            {
                // The margin is measured in from the right edge, e.g. a width of 800, a margin of
                // 0.01 and a region width of 100 give X = (int)(800*0.99) - 100 = 692.
                region.X = this.ClientArea.X + (int)(this.ClientArea.Width * (1f - horizontalMargin)) - region.Width;
            }
            else if ((alignment & Align.HorizontalCenter) != 0)
            {
                // When centred, the margin is not an inset but a shift to the right by that
                // fraction of the width.
                region.X = this.ClientArea.X + ((this.ClientArea.Width - region.Width) / 2) + (int)(horizontalMargin * this.ClientArea.Width);
            }

            // The vertical axis follows the same priority: Top, then Bottom, then VerticalCenter;
            // with none set, region.Y is left unchanged.
            if ((alignment & Align.Top) != 0)
            {
                region.Y = this.ClientArea.Y + (int)(this.ClientArea.Height * verticalMargin);
            }
            else if ((alignment & Align.Bottom) != 0)
            {
                region.Y = this.ClientArea.Y + (int)(this.ClientArea.Height * (1f - verticalMargin)) - region.Height;
            }
            else if ((alignment & Align.VerticalCenter) != 0)
            {
                region.Y = this.ClientArea.Y + ((this.ClientArea.Height - region.Height) / 2) + (int)(verticalMargin * this.ClientArea.Height);
            }
            return region;
        }
    }
}
