namespace Sumo
{
    /// <summary>
    /// A state of the game (menus, the start of a level, play, score entry): the game updates the
    /// current one each frame.
    /// </summary>
    public class GameState
    {
        public void Update()
        {
            OnUpdate();
        }

        /// <summary>
        /// Called when the game changes to this state.
        /// </summary>
        public virtual void OnEnter()
        {
        }

        /// <summary>
        /// Whether the scene is held still in this state (a paused match).
        /// </summary>
        public bool IsPaused { get; protected set; }

        protected SumoGame _game = SumoGame.Instance;

        protected virtual void OnUpdate()
        {
        }
    }
}
