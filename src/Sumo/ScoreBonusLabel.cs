using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// The points a player just scored, rising from where they were won and fading out over
    /// Lifetime updates.
    /// </summary>
    public class ScoreBonusLabel : Label
    {
        public const int Lifetime = 60;

        private int _ticks;

        public ScoreBonusLabel(SumoGame game)
            : base(game)
        {
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.ScoreBonusLabel; }
        }

        public void SetScore(int score)
        {
            Text = score.ToString();
        }

        protected override void OnInitialise()
        {
            _ticks = 0;
            FontSize = new Vector2(0.6f);
        }

        protected override void OnUpdate(GameTime gameTime)
        {
            Velocity = new Vector2(0.0f, 0.03f);
            _tint.A = 1.0f - (float)_ticks / Lifetime;
            if (++_ticks > Lifetime)
                Deactivate();
        }
    }
}
