using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class ListControl : MenuControl
    {
        public Vector2 ButtonSize;

        public BitmapFont Font;

        public Vector2 FontSize;

        public TextureInfo NextImageInfo;

        public TextureInfo PreviousImageInfo;

        public TextAlign TextAlign;

        public ListControl(SumoGame game)
            : base(game)
        {
        }

        public int Count { get; set; }

        public int SelectedIndex { get; set; }

        public string SelectedText { get; set; }

        public void AddOption(string option)
        {
            throw new NotImplementedException();
        }

        public void AddOption(int option)
        {
            throw new NotImplementedException();
        }

        public void ClearOptions()
        {
            throw new NotImplementedException();
        }

        public void SetSelectedItemByText(string text)
        {
            throw new NotImplementedException();
        }
    }
}
