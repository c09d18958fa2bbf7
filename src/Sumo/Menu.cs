using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class Menu
    {
        protected static Vector2 FontSize;

        protected static Vector2 SmallFontSize;

        protected static Colour CaptionColour;

        public static Colour FocusColour;

        protected static Colour LabelColour;

        public static Colour StandardColour;

        protected SumoGame _game;

        protected BitmapFont _bitmapFont;

        protected MenuManager _menuManager;

        public Menu(SumoGame game, string title)
        {
        }

        protected MenuManager MenuManager { get; set; }

        public virtual bool AllowsBack { get; set; }

        protected void AddControl(MenuControl control)
        {
            throw new NotImplementedException();
        }

        protected void AddControl(MenuControl control, int tabIndex)
        {
            throw new NotImplementedException();
        }

        protected void Close()
        {
            throw new NotImplementedException();
        }

        protected virtual void OnAddedToManager()
        {
            throw new NotImplementedException();
        }

        protected virtual bool OnBack()
        {
            throw new NotImplementedException();
        }

        public virtual void OnClosed()
        {
            throw new NotImplementedException();
        }

        protected virtual void OnUpdate()
        {
            throw new NotImplementedException();
        }
    }
}
