/*
 * Tests the debug tools that the shared GameFixture hosts: the DebugManager's service entry and
 * loaded resources, the output window's line queue and its "output" command, the Properties
 * panel's command and counter text, the AppendNumber extension and Layout placement. Every test
 * class in the "Game" collection shares one Game, so tests that change the output window's limit
 * or a panel's visibility set them back before returning. Private fields are read by reflection
 * through Private.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using PerformanceMeasuring.GameDebugTools;
using Xunit;

namespace GameDebugTools.Tests
{
    /// <summary>
    /// Joins the collection that owns the one GameFixture; xUnit runs the tests of a collection one
    /// at a time, so they never step the Game at once.
    /// </summary>
    [Collection("Game")]
    public class DebugToolsTests
    {
        readonly GameFixture _f;

        public DebugToolsTests(GameFixture fixture)
        {
            _f = fixture;
            // Echoes is shared with every other test, so it is cleared here; exact counts and
            // sequences such as the 12 help lines then see only this test's output.
            _f.Host.Echoes.Clear();
        }

        /// <summary>
        /// Looks only at fields declared on the object's runtime type itself, so an inherited
        /// private field is not found this way.
        /// </summary>
        static T Private<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// A Queue enumerates from its front, so the texts come out oldest first, the order the
        /// asserts expect.
        /// </summary>
        string[] Lines() => Private<Queue<Line>>(_f.OutputWindow, "_lines").Select(l => l.Text).ToArray();

        [Fact]
        public void DebugManagerLoadsFontAndWhitePixel()
        {
            Assert.Same(_f.DebugManager, _f.Game.Services.GetService(typeof(DebugManager)));
            Assert.True(_f.DebugManager.DebugFont.MeasureString("Entities: ~0").X > 0);
            var pixel = new Color[1];
            _f.DebugManager.WhiteTexture.GetData(pixel);
            Assert.Equal(Color.White, pixel[0]);
        }

        [Fact]
        public void OutputKeepsNewestLinesInOrder()
        {
            // Clears lines left by earlier tests so the count starts at zero.
            _f.Host.Run("output cls");
            for (int i = 0; i < 25; i++)
                _f.OutputWindow.Echo("line " + i);
            Assert.Equal(Enumerable.Range(5, 20).Select(i => "line " + i), Lines());

            _f.OutputWindow.MaxLineCount = 3;
            _f.OutputWindow.Echo("last");
            Assert.Equal(new[] { "line 23", "line 24", "last" }, Lines());
            _f.OutputWindow.MaxLineCount = 20;
        }

        [Fact]
        public void OutputCommands()
        {
            var window = _f.OutputWindow;
            _f.Host.Run("output off");
            Assert.False(window.Visible);
            _f.Host.Run("output");
            Assert.True(window.Visible);
            _f.Host.Run("output");
            Assert.False(window.Visible);
            _f.Host.Run("output on");
            Assert.True(window.Visible);
            // With both words given the window ends hidden, so the later, upper-case OFF is the
            // one that counts.
            _f.Host.Run("output on OFF");
            Assert.False(window.Visible);
            _f.Host.Run("output on");

            window.Echo("a");
            _f.Host.Run("output cls");
            Assert.Empty(Lines());
            window.Echo("b");
            Assert.Equal(new[] { "b" }, Lines());

            _f.Host.Run("output --help");
            _f.Host.Run("output /?");
            // The two help requests echo 12 lines to the host and leave the window's own lines and
            // visibility as they were.
            Assert.Equal(12, _f.Host.Echoes.Count);
            Assert.Contains("output [on|off|cls]", _f.Host.Echoes);
            Assert.Contains("       cls    Clear.", _f.Host.Echoes);
            Assert.Equal(new[] { "b" }, Lines());
            Assert.True(window.Visible);
        }

        [Fact]
        public void PropertiesCommandsAndCounters()
        {
            var properties = _f.Properties;
            _f.Host.Run("Properties off");
            Assert.False(properties.Visible);
            _f.Host.Run("Properties");
            Assert.True(properties.Visible);
            _f.Host.Run("Properties");
            Assert.False(properties.Visible);
            _f.Host.Run("Properties on");
            Assert.True(properties.Visible);

            _f.Host.Run("Properties --help");
            Assert.Equal(new[] { "Properties [on|off]", "Options:", "       on     Display Properties.", "       off    Hide Properties." },
                _f.Host.Echoes);
            Assert.True(properties.Visible);

            properties.Entities = 1234;
            properties.Particles = -5;
            properties.DrawRangeElements = 7;
            properties.Draw(new GameTime());
            // The counters follow each other on lines split by '\n', and a negative count is
            // printed as it is.
            Assert.EndsWith("Entities: 1234\nParticles: -5\nWorldSpriteBatch Draws: 7",
                Private<StringBuilder>(properties, "stringBuilder").ToString());
        }

        [Theory]
        [InlineData(0, AppendNumberOptions.None, "0")]
        [InlineData(-1234, AppendNumberOptions.None, "-1234")]
        [InlineData(5, AppendNumberOptions.PositiveSign, "+5")]
        [InlineData(0, AppendNumberOptions.PositiveSign, "0")]
        [InlineData(-5, AppendNumberOptions.PositiveSign, "-5")]
        [InlineData(999, AppendNumberOptions.NumberGroup, "999")]
        [InlineData(1000, AppendNumberOptions.NumberGroup, "1,000")]
        [InlineData(int.MinValue, AppendNumberOptions.NumberGroup, "-2,147,483,648")]
        [InlineData(1234567, AppendNumberOptions.PositiveSign | AppendNumberOptions.NumberGroup, "+1,234,567")]
        public void AppendNumberHonoursOptions(int number, AppendNumberOptions options, string expected)
        {
            Assert.Equal("x" + expected, new StringBuilder("x").AppendNumber(number, options).ToString());
            // The overload without options must give the same text as None.
            if (options == AppendNumberOptions.None)
                Assert.Equal("x" + expected, new StringBuilder("x").AppendNumber(number).ToString());
        }

        /// <summary>
        /// Client area 100,50 1000x500, box 100x40 first at 7,9, margins 0.25 and 0.125.
        /// </summary>
        [Theory]
        [InlineData(Align.None, 7, 9)]
        [InlineData(Align.Left, 350, 9)]
        [InlineData(Align.Left | Align.Right, 350, 9)]
        [InlineData(Align.TopLeft, 350, 112)]
        [InlineData(Align.TopRight, 750, 112)]
        [InlineData(Align.TopCenter, 800, 112)]
        [InlineData(Align.BottomLeft, 350, 447)]
        [InlineData(Align.BottomRight, 750, 447)]
        [InlineData(Align.BottomCenter, 800, 447)]
        [InlineData(Align.CenterLeft, 350, 342)]
        [InlineData(Align.CenterRight, 750, 342)]
        [InlineData(Align.Center, 800, 342)]
        public void LayoutPlacesEachAlignment(Align alignment, int x, int y)
        {
            var layout = new Layout(new Rectangle(100, 50, 1000, 500));
            Assert.Equal(new Rectangle(x, y, 100, 40), layout.Place(new Rectangle(7, 9, 100, 40), 0.25f, 0.125f, alignment));
            // A fractional size of 100.9 by 40.9 must give the same whole-number position,
            // 800,342, as the Rectangle overload; for Center the expected values work out as
            // 100+250+(1000-100)/2 = 800 and 50+62.5+(500-40)/2 = 342.5, stored as 342.
            if (alignment == Align.Center)
                Assert.Equal(new Vector2(x, y), layout.Place(new Vector2(100.9f, 40.9f), 0.25f, 0.125f, alignment));
        }
    }
}
