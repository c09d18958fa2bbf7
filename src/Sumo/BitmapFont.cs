using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sumo
{
    /// <summary>
    /// A font drawn from a texture of tiles, one character per tile in rows from the top left,
    /// starting at the space (32). Sizes are in world units: a font size of (1, 1) makes a whole
    /// tile one unit square, so a fixed-width character moves the text on by the font size's X and a
    /// proportional one by its width times X.
    /// </summary>
    public class BitmapFont
    {
        public const int FirstCharacter = 32;

        private readonly BitmapCharacterMetrics[] _characterMetrics;

        public BitmapFont(SumoGame game, Texture2D texture, Vector2 tiles, bool fixedWidth, BitmapCharacterMetrics[] characterMetrics)
        {
            Texture = texture;
            Tiles = tiles;
            FixedWidth = fixedWidth;
            _characterMetrics = characterMetrics;
        }

        public Texture2D Texture { get; private set; }

        /// <summary>
        /// Columns and rows of tiles.
        /// </summary>
        public Vector2 Tiles { get; private set; }

        public bool FixedWidth { get; private set; }

        /// <summary>
        /// The tile of a character; characters the font lacks are shown as '?'.
        /// </summary>
        public int GetTileIndex(char character)
        {
            int index = character - FirstCharacter;

            if (index < 0 || index >= _characterMetrics.Length)
            {
                index = '?' - FirstCharacter;
            }

            return index;
        }

        public BitmapCharacterMetrics GetMetrics(char character)
        {
            return _characterMetrics[GetTileIndex(character)];
        }

        /// <summary>
        /// The texture coordinates of a character's glyph: its tile, narrowed to the glyph's width.
        /// </summary>
        public Rect GetSourceRect(char character)
        {
            int index = GetTileIndex(character);
            int columns = (int)Tiles.X;
            float column = index % columns;
            float row = index / columns;
            BitmapCharacterMetrics metrics = _characterMetrics[index];

            return new Rect(row / Tiles.Y, (column + metrics.PaddingLeft) / Tiles.X, (row + 1) / Tiles.Y, (column + metrics.PaddingLeft + metrics.Width) / Tiles.X);
        }

        /// <summary>
        /// Width and height of the text at the font size, e.g. "abc" at (0.5, 0.5) in a
        /// fixed-width font is (1.5, 0.5).
        /// </summary>
        public Vector2 MeasureString(string text, Vector2 fontSize)
        {
            float width = 0.0f;

            if (text != null)
            {
                foreach (char character in text)
                {
                    width += GetMetrics(character).Width * fontSize.X;
                }
            }

            return new Vector2(width, fontSize.Y);
        }

        /// <summary>
        /// The upper left corner of the text when it is aligned at the position: every alignment
        /// centres it vertically; Centre centres it across, CentreRight ends it at the position, and
        /// Left and CentreLeft start it there.
        /// </summary>
        public Vector2 GetTopLeft(string text, Vector2 position, Vector2 fontSize, TextAlign textAlign)
        {
            Vector2 size = MeasureString(text, fontSize);
            float left = position.X;

            switch (textAlign)
            {
                case TextAlign.Centre:
                    left -= size.X / 2.0f;
                    break;
                case TextAlign.CentreRight:
                    left -= size.X;
                    break;
            }

            return new Vector2(left, position.Y + size.Y / 2.0f);
        }
    }
}
