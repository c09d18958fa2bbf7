using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A missile that turns (HomingSystem) toward the nearest ship it may hit.
    /// </summary>
    public class HomingBullet : Bullet
    {
        public HomingBullet(SumoGame game)
            : base(game)
        {
            Speed = 0.3f;
            Damage = 12.0f;
            Push = 0.15f;
            Lifetime = 180;
            TrailTemplate = "HomingTrail";
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.HomingBullet; }
        }

        /// <summary>
        /// Radians the missile may turn each update.
        /// </summary>
        public const float TurnRate = 0.1f;

        protected override void OnUpdate(GameTime gameTime)
        {
            Actor target = _scene.Nearest(Position, actor => CanHit(actor as Ship));

            if (target != null)
            {
                HomingSystem.FaceTarget(Position, target.Position, ref _direction, TurnRate);
                Velocity = VectorHelper.Polar(Speed, _direction);
            }

            base.OnUpdate(gameTime);
        }
    }
}
