namespace Sumo
{
    /// <summary>
    /// Where a glyph sits in its tile, in tile widths: the empty space at its left and its width,
    /// which is also how far the text moves on after it.
    /// </summary>
    public struct BitmapCharacterMetrics
    {
        public float PaddingLeft;

        public float Width;

        public BitmapCharacterMetrics(float paddingLeft, float width)
        {
            PaddingLeft = paddingLeft;
            Width = width;
        }
    }
}
