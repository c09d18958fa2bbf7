using Microsoft.Xna.Framework;

namespace Sumo
{
    /// <summary>
    /// Sizes and physics of one ActorClass, from Content/Data/ActorData.xml. TextureAsset null
    /// means the texture named like the class.
    /// </summary>
    public class ActorData
    {
        public Vector2 BaseSize = Vector2.One;

        public float CollisionRadius = 0.5f;

        public float Mass = 1.0f;

        public float Drag;

        public string TextureAsset;
    }
}
