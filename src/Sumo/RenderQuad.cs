/*
 * Two render records: WorldQuad holds a quad, a tint and a render state, and WorldSprite adds a
 * texture id and texture coordinates.
 */
using Microsoft.Xna.Framework;

namespace Sumo
{
    public struct WorldSprite
    {
        public QuadStruct Quad;
        public int TextureId;
        public Rect TextureCoordinates;
        public Color Tint;
        public RenderState RenderState;
    }

    public struct WorldQuad
    {
        public QuadStruct Quad;
        public Color Tint;
        public RenderState RenderState;
    }
}
