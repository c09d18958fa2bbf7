using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A choice of text options shown one at a time between a previous and a next arrow. Left and
    /// right (or a click on an arrow) step through the options and stop at the first and the last.
    /// SelectedIndex is kept as it is set, even outside the options (menus set it before adding
    /// options, and -1 means nothing is selected); SelectedText is then null.
    /// </summary>
    public class ListControl : MenuControl
    {
        private const float Gap = 0.25f;

        public Vector2 ButtonSize;

        public BitmapFont Font;

        public Vector2 FontSize;

        public TextureInfo NextImageInfo;

        public TextureInfo PreviousImageInfo;

        public TextAlign TextAlign;

        private readonly List<string> _options = new List<string>();

        public ListControl(SumoGame game)
            : base(game)
        {
            SelectedIndex = -1;
        }

        public int Count
        {
            get { return _options.Count; }
        }

        public int SelectedIndex { get; set; }

        public string SelectedText
        {
            get { return SelectedIndex >= 0 && SelectedIndex < _options.Count ? _options[SelectedIndex] : null; }
        }

        public override string LeftRightButtonText
        {
            get { return "change value"; }
        }

        public override Rect Bounds
        {
            get
            {
                Vector2 position = RelativePosition;
                float halfHeight = Math.Max(FontSize.Y, ButtonSize.Y) / 2.0f;
                return new Rect(position.Y + halfHeight, position.X, position.Y - halfHeight, NextButtonLeft + ButtonSize.X);
            }
        }

        /// <summary>
        /// Where the next arrow starts: after the widest option, so it stays put as the text changes.
        /// </summary>
        private float NextButtonLeft
        {
            get
            {
                float width = 0.0f;
                if (Font != null)
                {
                    foreach (string option in _options)
                    {
                        width = Math.Max(width, Font.MeasureString(option, FontSize).X);
                    }
                }
                return RelativePosition.X + ButtonSize.X + Gap + width + Gap;
            }
        }

        public void AddOption(string option)
        {
            _options.Add(option);
        }

        public void AddOption(int option)
        {
            AddOption(option.ToString());
        }

        /// <summary>
        /// Removes every option. The selection index stays, so a list refilled in the same order
        /// keeps its place.
        /// </summary>
        public void ClearOptions()
        {
            _options.Clear();
        }

        /// <summary>
        /// Selects the option with the text; when none has it the selection stays as it was.
        /// </summary>
        public void SetSelectedItemByText(string text)
        {
            int index = _options.IndexOf(text);
            if (index >= 0)
            {
                SelectedIndex = index;
            }
        }

        protected override bool OnIncreaseValue()
        {
            if (SelectedIndex >= _options.Count - 1)
            {
                return false;
            }

            SelectedIndex = Math.Max(SelectedIndex + 1, 0);
            return true;
        }

        protected override bool OnDecreaseValue()
        {
            if (SelectedIndex <= 0 || _options.Count == 0)
            {
                return false;
            }

            SelectedIndex = Math.Min(SelectedIndex - 1, _options.Count - 1);
            return true;
        }

        /// <summary>
        /// A press on the previous arrow steps back, and one on the next arrow steps on.
        /// </summary>
        protected override void OnMouseDown(EventArgs e)
        {
            Vector2 mouse = _game.MenuManager.MousePosition;
            if (!Bounds.Contains(mouse))
            {
                return;
            }

            if (mouse.X <= RelativePosition.X + ButtonSize.X + Gap / 2.0f)
            {
                DecreaseValue();
            }
            else if (mouse.X >= NextButtonLeft - Gap / 2.0f)
            {
                IncreaseValue();
            }
        }

        protected override void OnDraw(WorldSpriteBatch worldSpriteBatch, float percentDone)
        {
            Colour colour = GetDrawColour();
            Vector2 position = RelativePosition;
            Vector2 buttonSize = GetDrawSize(ButtonSize);

            DrawButton(worldSpriteBatch, PreviousImageInfo, new Vector2(position.X + ButtonSize.X / 2.0f, position.Y), buttonSize, colour, SelectedIndex > 0);
            DrawButton(worldSpriteBatch, NextImageInfo, new Vector2(NextButtonLeft + ButtonSize.X / 2.0f, position.Y), buttonSize, colour, SelectedIndex < _options.Count - 1);

            if (Font != null)
            {
                worldSpriteBatch.DrawString(Font, new Vector2(position.X + ButtonSize.X + Gap, position.Y), GetDrawSize(FontSize), SelectedText, TextAlign, colour.ToColor(), RenderState);
            }
        }

        /// <summary>
        /// An arrow is dimmed when there is no option that way.
        /// </summary>
        private void DrawButton(WorldSpriteBatch worldSpriteBatch, TextureInfo textureInfo, Vector2 centre, Vector2 size, Colour colour, bool enabled)
        {
            if (textureInfo == null)
            {
                return;
            }

            if (!enabled)
            {
                colour.A *= 0.25f;
            }

            worldSpriteBatch.Draw(new QuadStruct(centre, size, 0.0f), textureInfo.TextureId, textureInfo.SourceRect, colour.ToColor(), RenderState);
        }
    }
}
