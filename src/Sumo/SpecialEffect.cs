namespace Sumo
{
    /// <summary>
    /// A cosmetic actor that draws something of its own (nothing by default).
    /// </summary>
    public class SpecialEffect : Actor
    {
        public SpecialEffect(SumoGame game)
            : base(game)
        {
            _textureName = null;
        }

        public override ActorType ActorType
        {
            get { return ActorType.SpecialEffect; }
        }
    }
}
