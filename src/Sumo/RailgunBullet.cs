using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A slug too fast to see: it is drawn as the RailgunBulletSpecialEffect's line of particles
    /// from where it was fired to where it stopped.
    /// </summary>
    public class RailgunBullet : Bullet
    {
        public RailgunBullet(SumoGame game)
            : base(game)
        {
            Speed = 2.5f;
            Damage = 35.0f;
            Push = 0.3f;
            Lifetime = 30;
            TrailTemplate = null;
            _textureName = null;
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.RailgunBullet; }
        }

        protected override void OnAddedToScene()
        {
            RailgunBulletSpecialEffect effect = (RailgunBulletSpecialEffect)_game.ActorFactory.Create(ActorClass.RailgunBulletSpecialEffect);
            effect.Position = Position;
            effect.Target = this;
            effect.PlayerId = _playerId;
            effect.Tint = _tint;
            _scene.AddNonDeterministicActor(effect);
        }
    }
}
