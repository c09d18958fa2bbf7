namespace Sumo
{
    /// <summary>
    /// How an actor moves and collides: its circle, its mass and the share of its velocity lost
    /// each update.
    /// </summary>
    public class PhysicsData
    {
        public float CollisionRadius;

        public float Mass;

        public float Drag;
    }
}
