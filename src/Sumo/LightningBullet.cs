using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// A bolt that zigzags at random as it flies.
    /// </summary>
    public class LightningBullet : Bullet
    {
        public LightningBullet(SumoGame game)
            : base(game)
        {
            Speed = 0.7f;
            Damage = 6.0f;
            Push = 0.03f;
            Lifetime = 25;
            TrailTemplate = "LightningTrail";
        }

        public override ActorClass ActorClass
        {
            get { return ActorClass.LightningBullet; }
        }

        /// <summary>
        /// Radians the bolt may swerve each update.
        /// </summary>
        public const float Swerve = 0.5f;

        protected override void OnUpdate(GameTime gameTime)
        {
            _direction += RandomHelper.GetFloat(-Swerve, Swerve);
            Velocity = VectorHelper.Polar(Speed, _direction);
            base.OnUpdate(gameTime);
        }
    }
}
