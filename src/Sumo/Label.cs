using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Text in the world, centred on the label's position in the "Standard" bitmap font, at
    /// FontSize times Scale, in its tint.
    /// </summary>
    public class Label : Actor
    {
        protected Vector2 FontSize = new Vector2(0.5f);

        protected Vector2 Scale = Vector2.One;

        protected string Text;

        public Label(SumoGame game)
            : base(game)
        {
            _textureName = null;
        }

        public override ActorType ActorType
        {
            get { return ActorType.Label; }
        }

        protected override void OnDraw(WorldSpriteBatch worldSpriteBatch, float percentDone)
        {
            BitmapFont font = _game.FontManager.GetBitmapFont("Standard");
            if (font != null && !string.IsNullOrEmpty(Text))
                worldSpriteBatch.DrawString(font, Position, FontSize * Scale, Text, TextAlign.Centre, _tint.ToColor(), RenderState.Transparent);
        }
    }
}
