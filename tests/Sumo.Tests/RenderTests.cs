/*
 * Checks drawing, text layout, texture lookup, colour and rectangle maths, and typed text on the
 * shared game. Render is the only drawing helper: a test passes it a clear colour and a draw
 * action, and gets back the pixels of an offscreen 320 by 180 target, row by row, to scan at y *
 * 320 + x. The other tests call fonts, the texture manager, Colour, Rect and InputHelper directly
 * and compare them with worked numbers. The one test that changes a setting puts it back in a
 * finally block, because the game outlives the test.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Sumo.Tests
{
    /// <summary>
    /// Drawing, fonts, textures, colours, rectangles and keyboard text entry.
    /// </summary>
    [Collection("Game")]
    public class RenderTests
    {
        private readonly GameFixture _f;

        public RenderTests(GameFixture fixture)
        {
            _f = fixture;
        }

        /// <summary>
        /// Renders into a 320 by 180 target cleared to the colour and returns its pixels.
        /// </summary>
        private Color[] Render(Color clear, Action draw)
        {
            GraphicsDevice device = _f.Game.GraphicsDevice;
            using (var target = new RenderTarget2D(device, 320, 180))
            {
                device.SetRenderTarget(target);
                device.Clear(clear);
                draw();
                // The back buffer is set again before the pixels are read, so the target is
                // unbound and later drawing goes back to the screen.
                device.SetRenderTarget(null);
                var pixels = new Color[320 * 180];
                target.GetData(pixels);
                // The target is disposed on leaving, after its pixels are copied into the returned
                // array.
                return pixels;
            }
        }

        [Fact]
        public void WorldSpriteBatchDrawsTextWhereItIsAlignedAndNowhereElse()
        {
            SumoGame game = _f.Game;
            BitmapFont font = game.FontManager.GetBitmapFont("Standard");
            Effect effect = game.EffectManager.GetEffect("BasicEffect");

            // "HH" at font size 4, centred on the origin: 8 by 4 world units in the middle.
            Color[] pixels = Render(Color.Black, () =>
            {
                game.WorldSpriteBatch.Begin(effect);
                game.WorldSpriteBatch.DrawString(font, Vector2.Zero, new Vector2(4), "HH", TextAlign.Centre, Color.White, RenderState.Transparent);
                game.WorldSpriteBatch.End();
            });

            // The camera is 25 units away with a 45 degree view: 180 pixels span about 20.7 units.
            float pixelsPerUnit = 180 / (2 * 25 * (float)Math.Tan(MathHelper.PiOver4 / 2));
            int inside = 0, outside = 0;
            for (int y = 0; y < 180; y++)
            {
                for (int x = 0; x < 320; x++)
                {
                    // Pixels with red below 128 are taken as the black clear colour.
                    if (pixels[y * 320 + x].R < 128)
                        continue;
                    bool inBox = Math.Abs(x - 160) <= 4 * pixelsPerUnit + 1 && Math.Abs(y - 90) <= 2 * pixelsPerUnit + 1;
                    if (inBox) inside++; else outside++;
                }
            }

            Assert.True(inside > 100, "text drawn: " + inside);
            Assert.Equal(0, outside);
            Assert.True(effect is BasicEffect basic && basic.TextureEnabled && basic.VertexColorEnabled);
        }

        [Fact]
        public void ScanlinesDarkenEveryOtherRowOnlyWhenSwitchedOn()
        {
            SumoGame game = _f.Game;
            bool saved = game.EnvironmentSettings.ShowScanlines;
            try
            {
                game.EnvironmentSettings.ShowScanlines = true;
                Color[] on = Render(Color.White, () => Scanlines.Draw(game));
                game.EnvironmentSettings.ShowScanlines = false;
                Color[] off = Render(Color.White, () => Scanlines.Draw(game));

                // Row 10 keeps full white and row 11 drops to between 100 and 150 in red, the
                // every-other-row darkening; with the setting off, every pixel stays white.
                Assert.Equal(255, on[10 * 320 + 5].R);
                Assert.InRange(on[11 * 320 + 5].R, 100, 150);
                Assert.All(off, pixel => Assert.Equal(Color.White, pixel));
            }
            finally
            {
                game.EnvironmentSettings.ShowScanlines = saved;
            }
        }

        [Fact]
        public void EveryTextureNameTheCodeAsksForIsListedAndUnknownNamesGiveNull()
        {
            TextureManager textures = _f.Game.TextureManager;
            string[] names = { "AButton", "BombPowerup", "FlameThrowerPowerup", "HealthPowerup", "HomingPowerup", "ImmunePowerup", "LaserPowerup", "LightningPowerup", "M", "MachineGunPowerup", "Medal1", "Mousepointer", "NextItem", "O", "Padlock", "PreviousItem", "RailgunPowerup", "S", "ShotgunPowerup", "SumoLogo", "SumoProfile", "SumoProfileOutline", "U" };

            foreach (string name in names)
            {
                // Each name must be listed, map back to the same texture through its id, and cover
                // its whole texture: top 0, left 0, bottom 1, right 1.
                TextureInfo info = textures.GetTextureInfo(name);
                Assert.True(info != null, name);
                Assert.Same(info.Texture, textures.GetTexture(info.TextureId));
                Assert.Equal(new[] { 0f, 0f, 1f, 1f }, new[] { info.SourceRect.Top, info.SourceRect.Left, info.SourceRect.Bottom, info.SourceRect.Right });
            }

            // Every ship in the data manager's list names a texture that must be listed too.
            foreach (string name in _f.Game.DataManager.ShipList.Select(ship => ship.TextureAsset))
            {
                Assert.True(textures.GetTextureInfo(name) != null, name);
            }

            // Listed with no file: the blank texture, id 0. Names that share a file share its id.
            Assert.Equal(0, textures.GetTextureInfo("Bar").TextureId);
            Assert.Equal(textures.GetTextureInfo("BoxingGlove").TextureId, textures.GetTextureInfo("StandardBullet").TextureId);

            // A gamer tag with no picture: null, so UnlockFullVersionControl falls back.
            Assert.Null(textures.GetTextureInfo("player1"));
            Assert.Null(textures.GetTexture("player1"));
            Assert.Same(_f.Game.FontManager.GetBitmapFont("Standard").Texture, textures.GetTexture("StandardFont"));
        }

        [Fact]
        public void FixedWidthFontMeasuresWholeTilesAndMapsCharactersToTiles()
        {
            BitmapFont font = _f.Game.FontManager.GetBitmapFont("Standard");

            Assert.True(font.FixedWidth);
            Assert.Equal(new Vector2(16, 6), font.Tiles);
            // Fixed width: 11 characters at size 0.5 measure 11 times 0.5 = 5.5 wide and 0.5 high.
            Assert.Equal(new Vector2(5.5f, 0.5f), font.MeasureString("press start", new Vector2(0.5f)));

            // 'A' is character 65, tile 33: column 1 of row 2.
            Rect a = font.GetSourceRect('A');
            // Tiles start at character 32, so 65 - 32 = 33 = 2 * 16 + 1; row 2 of 6 gives top 2/6
            // and bottom 3/6, and column 1 of 16 gives left 1/16 and right 2/16.
            Assert.Equal(new[] { 2 / 6f, 1 / 16f, 3 / 6f, 2 / 16f }, new[] { a.Top, a.Left, a.Bottom, a.Right });
            // Characters the font lacks show as '?'.
            Assert.Equal(font.GetSourceRect('?'), font.GetSourceRect('\u00e9'));
        }

        [Fact]
        public void ProportionalFontMeasuresGlyphWidthsAndAlignsText()
        {
            // Two rows of 16 tiles: ' ' is 0.25 tiles wide, '!' 0.5 starting a quarter in, the
            // rest 1.
            var metrics = Enumerable.Repeat(new BitmapCharacterMetrics(0, 1), 32).ToArray();
            metrics[0] = new BitmapCharacterMetrics(0, 0.25f);
            metrics[1] = new BitmapCharacterMetrics(0.25f, 0.5f);
            // Each metric is an offset and a width in tiles, one per tile; the font is built with
            // no texture and false for fixed width.
            var font = new BitmapFont(_f.Game, null, new Vector2(16, 2), false, metrics);
            var size = new Vector2(2, 1);

            // '!' at 0.5, ' ' at 0.25 and '#' at 1 tile add up to 1.75 tiles, which times size 2
            // is 3.5 wide; the height is the size's 1, and a null string measures 0.
            Assert.Equal(new Vector2(2 * (0.5f + 0.25f + 1), 1), font.MeasureString("! #", size));
            Assert.Equal(0f, font.MeasureString(null, size).X);

            Rect bang = font.GetSourceRect('!');
            // '!' is tile 1, so its glyph runs from 1 + 0.25 to 1 + 0.25 + 0.5 tiles, out of 16
            // tiles across.
            Assert.Equal(new[] { 1.25f / 16, 1.75f / 16 }, new[] { bang.Left, bang.Right });

            // "!!" is 2 wide: aligned at (10, 5) its top is 5.5, its left edge moves by alignment.
            Assert.Equal(new Vector2(10, 5.5f), font.GetTopLeft("!!", new Vector2(10, 5), size, TextAlign.Left));
            Assert.Equal(new Vector2(10, 5.5f), font.GetTopLeft("!!", new Vector2(10, 5), size, TextAlign.CentreLeft));
            // The top is the position plus half the height, 5 + 0.5; Centre moves the left edge by
            // half the width, 10 - 1, and CentreRight moves it by the whole width, 10 - 2.
            Assert.Equal(new Vector2(9, 5.5f), font.GetTopLeft("!!", new Vector2(10, 5), size, TextAlign.Centre));
            Assert.Equal(new Vector2(8, 5.5f), font.GetTopLeft("!!", new Vector2(10, 5), size, TextAlign.CentreRight));
        }

        [Fact]
        public void ColoursStepLikeArenaTilesAndClampAndPremultiplyOnlyWhenConverted()
        {
            // Arena: delta = target - colour, then colour += delta / 60 each frame for 60 frames.
            var colour = new Colour(0.1f, 0.1f, 0.1f, 1.0f);
            var target = new Colour(0.05f, 0.05f, 0.05f, 0.0f);
            Colour delta = target - colour;
            Assert.Equal(-0.05f, delta.R, 5);
            for (int i = 0; i < 60; i++)
                colour = colour + (delta / 60.0f);
            // Sixty steps of -0.05/60 reach the target within 1e-4 in every channel, alpha 1 to 0
            // included; float rounding keeps the result from being exact.
            Assert.Equal(new[] { 0.05f, 0.05f, 0.05f, 0f }, new[] { colour.R, colour.G, colour.B, colour.A }, new FloatComparer(1e-4f));

            // Clamped, and premultiplied by alpha as BlendState.AlphaBlend expects.
            Assert.Equal(new Color(255, 0, 255, 255), new Colour(1.5f, -0.2f, 1.0f, 3f).ToColor());
            // Premultiplied: red 1 and green 0.5 are scaled by alpha 0.5 to 0.5 and 0.25.
            Assert.Equal(new Color(0.5f, 0.25f, 0f, 0.5f), new Colour(1, 0.5f, 0, 0.5f).ToColor());
            Assert.Equal(Color.Transparent, new Colour(1, 1, 1, 0).ToColor());

            Colour halfway = ColourHelper.Lerp(Colour.Red, Colour.White, 0.5f);
            // Red to white at 0.5: green and blue go halfway from 0 to 1, while red and alpha stay
            // 1.
            Assert.Equal(new[] { 1f, 0.5f, 0.5f, 1f }, new[] { halfway.R, halfway.G, halfway.B, halfway.A });
        }

        [Fact]
        public void RectsContainPointsOnAndInsideTheirEdges()
        {
            // Bounds centred on (0, 0), as AssignTeamControl builds them from position and size.
            var size = new Vector2(4, 2);
            var bounds = new Rect(Vector2.Zero - size / 2.0f, size);
            // Position (-2, -1) and size (4, 2) give top -1 + 2 = 1 and bottom -1: y grows upward.
            Assert.Equal(new[] { 1f, -2f, -1f, 2f }, new[] { bounds.Top, bounds.Left, bounds.Bottom, bounds.Right });
            Assert.True(bounds.Contains(new Vector2(1.9f, -0.9f)));
            // Contains counts the edges: the corner (2, 1) is inside, but a point 0.1 beyond an
            // edge is not.
            Assert.True(bounds.Contains(new Vector2(2, 1)));
            Assert.False(bounds.Contains(new Vector2(2.1f, 0)));
            Assert.False(bounds.Contains(new Vector2(0, -1.1f)));

            // TextBoxControl's box: top above bottom. A texture rectangle has top below bottom.
            Assert.True(new Rect(0.25f, 0, -0.25f, 6.375f).Contains(new Vector2(3.2f, 0)));
            Assert.True(new Rect(0, 0, 1, 1).Contains(new Vector2(0.5f, 0.5f)));
            // A default Rect has no area, so a point off it is outside.
            Assert.False(new Rect().Contains(new Vector2(0.1f, 0)));
        }

        [Fact]
        public void KeyboardInputTypesAtTheCursorWithinTheMaximumLength()
        {
            string text = "ac";
            int cursor = 1;

            void Press(params Keys[] keys)
            {
                // An empty state first, then the keys, so each press counts as newly pressed in
                // this frame; the text may grow to at most 5 characters.
                InputHelper.SetKeyboard(new KeyboardState());
                InputHelper.SetKeyboard(new KeyboardState(keys));
                InputHelper.HandleKeyboardInput(ref text, ref cursor, 5);
            }

            // The letter goes in at the cursor, between a and c, and the cursor moves past it.
            Press(Keys.B);
            Assert.Equal(("abc", 2), (text, cursor));

            // Held from the frame before: typed once only.
            InputHelper.SetKeyboard(new KeyboardState(Keys.B));
            InputHelper.HandleKeyboardInput(ref text, ref cursor, 5);
            Assert.Equal("abc", text);
            // The key still reads as pressed but not as just pressed, which is why it was not
            // typed again.
            Assert.True(InputHelper.KeyboardKeyPressed(Keys.B));
            Assert.False(InputHelper.KeyboardKeyJustPressed(Keys.B));

            Press(Keys.LeftShift, Keys.D);
            // Shift with D gives a capital D, and D7 types the digit 7, giving "abD7c" with the
            // cursor after the 7.
            Press(Keys.D7);
            Assert.Equal(("abD7c", 4), (text, cursor));

            // Full at 5: no more letters, but Back and Delete still work.
            Press(Keys.X);
            Assert.Equal("abD7c", text);
            // Back removes the character before the cursor, the 7, and moves the cursor to 3;
            // Delete then removes the one at the cursor, the c.
            Press(Keys.Back);
            Assert.Equal(("abDc", 3), (text, cursor));
            Press(Keys.Delete);
            Assert.Equal(("abD", 3), (text, cursor));

            // Enter, arrows and other keys type nothing; a cursor past the end is pulled back.
            cursor = 9;
            Press(Keys.Enter, Keys.Left, Keys.OemQuestion);
            Assert.Equal(("abD", 3), (text, cursor));
            // Space and OemMinus type ' ' and '-', each added at the end because the cursor is
            // there.
            Press(Keys.Space);
            Press(Keys.OemMinus);
            Assert.Equal(("abD -", 5), (text, cursor));

            // A null text is treated as empty: Back leaves "" with the cursor at 0.
            text = null;
            cursor = 0;
            Press(Keys.Back);
            Assert.Equal((string.Empty, 0), (text, cursor));
        }

        /// <summary>
        /// Compares float arrays within a tolerance; every value hashes to 0, so values within the
        /// tolerance of each other never differ in hash.
        /// </summary>
        private class FloatComparer : System.Collections.Generic.IEqualityComparer<float>
        {
            private readonly float _tolerance;

            public FloatComparer(float tolerance)
            {
                _tolerance = tolerance;
            }

            public bool Equals(float x, float y)
            {
                return Math.Abs(x - y) <= _tolerance;
            }

            public int GetHashCode(float value)
            {
                return 0;
            }
        }
    }
}
