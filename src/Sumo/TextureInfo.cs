#region Using Statements

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

#endregion

namespace Sumo
{
    /// <summary>
    /// Texture info stuct attached to picture quads.
    /// </summary>
    public class TextureInfo
    {
        /// <summary>
        /// Texture Id
        /// </summary>
        public int TextureId;

        /// <summary>
        /// Texture
        /// </summary>
        public Texture2D Texture;

        /// <summary>
        /// Name of this particular picture
        /// </summary>
        public string Name;

        /// <summary>
        /// Source Rect
        /// </summary>
        public Rect SourceRect;

        /// <summary>
        /// Origin, used for sprite rotation.
        /// </summary>
        public Vector2 Origin;

        /// <summary>
        /// Style
        /// </summary>
        public string Style;
    }
}
