namespace Sumo
{
    /// <summary>
    /// The spawn animation shared by actors that appear in the arena: the actor grows from nothing
    /// to full size over SpawnTicks updates.
    /// </summary>
    public static class SpawnSystem
    {
        public const int SpawnTicks = 30;

        /// <summary>
        /// Starts the animation.
        /// </summary>
        public static void DefaultSpawn(Actor actor)
        {
            actor.SpawnTicks = SpawnTicks;
            actor.SpawnScale = 0.0f;
        }

        /// <summary>
        /// Advances the animation by one update; true once it has finished.
        /// </summary>
        public static bool HandleSpawning(Actor actor)
        {
            if (actor.SpawnTicks > 0)
                actor.SpawnTicks--;
            actor.SpawnScale = 1.0f - (float)actor.SpawnTicks / SpawnTicks;
            return actor.SpawnTicks == 0;
        }
    }
}
