using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class TextureManager
    {
        private SumoGame _game;

        public TextureManager(SumoGame game)
        {
            _game = game;
        }

        public void LoadContent()
        {
        }

        public Texture2D GetTexture(string name)
        {
            throw new NotImplementedException();
        }

        public TextureInfo GetTextureInfo(string name)
        {
            throw new NotImplementedException();
        }
    }
}
