using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class MenuManager
    {
        private SumoGame _game;

        public MenuManager(SumoGame game)
        {
            _game = game;
        }

        public void LoadContent()
        {
        }

        public void Update()
        {
        }

        public void Draw()
        {
        }

        public bool GlobalActionsEnabled { get; set; }

        public Vector2 MousePosition { get; set; }

        public int PrimaryControllerId { get; set; }

        public ControlType PrimaryNavigation { get; set; }

        public Menu TopMenu { get; set; }

        public void AddMenu(Menu menu)
        {
            throw new NotImplementedException();
        }

        public void Busy(string message)
        {
            throw new NotImplementedException();
        }

        public void CloseAllMenus()
        {
            throw new NotImplementedException();
        }

        public Menu GetMenu(MenuType menuType)
        {
            throw new NotImplementedException();
        }

        public void Ready()
        {
            throw new NotImplementedException();
        }

        public void SetPrimaryControllerId()
        {
            throw new NotImplementedException();
        }
    }
}
