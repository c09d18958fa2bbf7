/*
 * Loads every bitmap font described by the XML files in the content font folder and keeps each one
 * under the name given on its root element. Each file names a texture asset, so LoadContent needs
 * the texture manager to be able to supply textures. Each file also gives the tile grid of that
 * texture and whether the font is fixed width. Fixed-width fonts get one full-tile metric per
 * tile. Other fonts read a pixel padding and width for each character and convert them to
 * fractions of a tile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sumo
{
    public class FontManager
    {
        private readonly SumoGame _game;

        private readonly Dictionary<string, BitmapFont> _bitmapFonts = new Dictionary<string, BitmapFont>();

        public FontManager(SumoGame game)
        {
            _game = game;
        }

        public void LoadContent()
        {
            // Every file in the folder is parsed as a font, so any non-font file there would make
            // LoadFont throw.
            var files = Directory.GetFiles("./Content/BitmapFonts/");

            foreach(var f in files)
            {
                LoadFont(f);
            }
        }

        private void LoadFont(String filename)
        {
            using var reader = new XmlTextReader(filename);

            // With no resolver, external resources referenced by the XML, such as DTDs, are not
            // fetched.
            reader.XmlResolver = null;

            reader.WhitespaceHandling = WhitespaceHandling.None;

            // Read moves onto the root element so its name attribute can be taken before
            // ReadStartElement moves past it.
            reader.Read();

            var name = reader.GetAttribute("name");

            reader.ReadStartElement("BitmapFont");

            // ReadElementString reads elements in order, so the file must list TextureAsset, Tiles
            // and FixedWidth in exactly this sequence.
            var texture = _game.TextureManager.GetTexture(reader.ReadElementString("TextureAsset"));

            var tiles = ConversionHelper.ToVector2(reader.ReadElementString("Tiles"));

            var fixedWidth = ConversionHelper.ToBool(reader.ReadElementString("FixedWidth"));

            // Example: a 256-pixel-wide texture with 16 tiles across gives 16 pixels per tile.
            var pixelsPerTile = texture.Width / tiles.X;

            var characterMetrics = new List<BitmapCharacterMetrics>();

            if(fixedWidth == true)
            {
                // Example: a 16 by 16 grid gives 256 metrics, each with padding 0 and width 1
                // tile.
                for(var loop = 0; loop < (tiles.X * tiles.Y); loop++)
                {
                    characterMetrics.Add(new BitmapCharacterMetrics(0, 1));
                }
            }
            else
            {
                reader.ReadStartElement("Chars");

                reader.MoveToContent();

                // Reads sibling Char elements until the closing Chars tag, adding one metric per
                // Char in document order.
                while(reader.NodeType != XmlNodeType.EndElement)
                {
                    // Pixels are divided by the tile width in pixels; for example, padding 2 and
                    // width 8 at 16 pixels per tile give 0.125 and 0.5.
                    var paddingLeft = ConversionHelper.ToFloat(reader.GetAttribute("PaddingLeft")) / pixelsPerTile;

                    var width = ConversionHelper.ToInt(reader.GetAttribute("Width")) / pixelsPerTile;

                    characterMetrics.Add(new BitmapCharacterMetrics(paddingLeft, width));

                    reader.ReadStartElement("Char");

                    reader.ReadEndElement();

                    reader.MoveToContent();
                }
            }

            var bitmapFont = new BitmapFont(_game, texture, tiles, fixedWidth, characterMetrics.ToArray());

            // Dictionary.Add throws if two files declare the same font name.
            _bitmapFonts.Add(name, bitmapFont);
        }

        /// <summary>
        /// Returns null rather than throwing when no font of that name was loaded.
        /// </summary>
        public BitmapFont GetBitmapFont(String name)
        {
            if(_bitmapFonts.ContainsKey(name) == false)
            {
                return null;
            }

            return _bitmapFonts[name];
        }
    }
}
