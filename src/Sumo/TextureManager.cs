using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Sumo
{
    /// <summary>
    /// Loads the textures that Content/Data/Textures.xml lists and looks them up by name. Each
    /// entry is <c>&lt;Texture Name="S" File="Textures/S.png" SourceRect="x, y, width, height" /&gt;</c>:
    /// File is relative to Content and SourceRect, in pixels, defaults to the whole image. An entry
    /// with no File, or whose file is missing, gets a plain white texture that the code tints.
    /// Texture ids index the loaded textures; names that share a file share its id.
    /// </summary>
    public class TextureManager
    {
        private SumoGame _game;

        private readonly List<Texture2D> _textures = new List<Texture2D>();

        private readonly Dictionary<string, int> _idsByFile = new Dictionary<string, int>();

        private readonly Dictionary<string, TextureInfo> _infos = new Dictionary<string, TextureInfo>();

        public TextureManager(SumoGame game)
        {
            _game = game;
        }

        public void LoadContent()
        {
            // Id 0 is the blank texture.
            var blank = new Texture2D(_game.GraphicsDevice, 4, 4);
            var white = new Color[16];
            Array.Fill(white, Color.White);
            blank.SetData(white);
            _textures.Add(blank);

            foreach (var element in XDocument.Load(Path.Combine(Platform.Content, "Data", "Textures.xml")).Root.Elements("Texture"))
            {
                var name = (string)element.Attribute("Name");
                var id = LoadFile((string)element.Attribute("File"));
                var texture = _textures[id];

                var source = new Rectangle(0, 0, texture.Width, texture.Height);
                var sourceRect = (string)element.Attribute("SourceRect");
                if (id != 0 && String.IsNullOrEmpty(sourceRect) == false)
                {
                    var values = sourceRect.Split(',');
                    source = new Rectangle(ConversionHelper.ToInt(values[0].Trim()), ConversionHelper.ToInt(values[1].Trim()), ConversionHelper.ToInt(values[2].Trim()), ConversionHelper.ToInt(values[3].Trim()));
                }

                _infos[name] = new TextureInfo
                {
                    Name = name,
                    TextureId = id,
                    Texture = texture,
                    SourceRect = new Rect((float)source.Top / texture.Height, (float)source.Left / texture.Width, (float)source.Bottom / texture.Height, (float)source.Right / texture.Width),
                    Origin = new Vector2(source.Width / 2.0f, source.Height / 2.0f)
                };
            }
        }

        private int LoadFile(string file)
        {
            if (String.IsNullOrEmpty(file))
            {
                return 0;
            }

            if (_idsByFile.TryGetValue(file, out var id) == false)
            {
                var path = Path.Combine(Platform.Content, file);
                id = 0;
                if (File.Exists(path))
                {
                    _textures.Add(WithMipmaps(Texture2D.FromFile(_game.GraphicsDevice, path)));
                    id = _textures.Count - 1;
                }

                _idsByFile[file] = id;
            }

            return id;
        }

        /// <summary>
        /// A copy of the texture with premultiplied alpha, as the batches blend, and with its
        /// smaller levels made, so that text and images drawn much smaller than their pixels stay
        /// whole instead of losing thin strokes. Each level averages 2 by 2 pixels of the one above.
        /// </summary>
        private Texture2D WithMipmaps(Texture2D source)
        {
            int width = source.Width;
            int height = source.Height;
            var pixels = new Color[width * height];
            source.GetData(pixels);
            for (int i = 0; i < pixels.Length; i++)
            {
                pixels[i] = Color.FromNonPremultiplied(pixels[i].R, pixels[i].G, pixels[i].B, pixels[i].A);
            }

            var texture = new Texture2D(_game.GraphicsDevice, width, height, true, SurfaceFormat.Color);
            texture.SetData(0, null, pixels, 0, pixels.Length);

            for (int level = 1; level < texture.LevelCount; level++)
            {
                int levelWidth = Math.Max(1, width / 2);
                int levelHeight = Math.Max(1, height / 2);
                var levelPixels = new Color[levelWidth * levelHeight];

                for (int y = 0; y < levelHeight; y++)
                {
                    for (int x = 0; x < levelWidth; x++)
                    {
                        Vector4 sum = Vector4.Zero;
                        for (int i = 0; i < 4; i++)
                        {
                            sum += pixels[Math.Min(y * 2 + i / 2, height - 1) * width + Math.Min(x * 2 + i % 2, width - 1)].ToVector4();
                        }

                        levelPixels[y * levelWidth + x] = new Color(sum / 4);
                    }
                }

                texture.SetData(level, null, levelPixels, 0, levelPixels.Length);
                pixels = levelPixels;
                width = levelWidth;
                height = levelHeight;
            }

            source.Dispose();

            return texture;
        }

        /// <summary>
        /// The whole texture of a listed name, or null for a name that is not listed.
        /// </summary>
        public Texture2D GetTexture(string name)
        {
            var info = GetTextureInfo(name);

            return info == null ? null : info.Texture;
        }

        /// <summary>
        /// The texture behind an id from a TextureInfo; an unknown id gives the blank texture.
        /// </summary>
        public Texture2D GetTexture(int textureId)
        {
            return textureId >= 0 && textureId < _textures.Count ? _textures[textureId] : _textures[0];
        }

        /// <summary>
        /// The info of a listed name. A name that is not listed gives null, never an exception:
        /// UnlockFullVersionControl asks for a gamer's picture by gamer tag and falls back to the
        /// SumoProfile picture when there is none, so every name the game draws must be listed.
        /// </summary>
        public TextureInfo GetTextureInfo(string name)
        {
            if (name == null || _infos.TryGetValue(name, out var info) == false)
            {
                return null;
            }

            return info;
        }
    }
}
