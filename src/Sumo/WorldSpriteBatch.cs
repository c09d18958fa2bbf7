using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class WorldSpriteBatch
    {
        private SumoGame _game;

        public WorldSpriteBatch(SumoGame game)
        {
            _game = game;
        }

        public void Begin(Effect effect)
        {
            throw new NotImplementedException();
        }

        public void Draw(QuadStruct quad, int textureId, Rect textureCoordinates, Color tint, RenderState renderState)
        {
            throw new NotImplementedException();
        }

        public void DrawString(BitmapFont font, Vector2 position, Vector2 fontSize, string text, TextAlign textAlign, Color tint, RenderState renderState)
        {
            throw new NotImplementedException();
        }

        public void End()
        {
            throw new NotImplementedException();
        }
    }
}
