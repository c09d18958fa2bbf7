namespace Sumo
{
    /// <summary>
    /// The match being played.
    /// </summary>
    public class PlayGameState : GameState
    {
        protected override void OnUpdate()
        {
        }
    }
}
