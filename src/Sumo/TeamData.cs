/*
 * A team's name and its Colour; Name is null in a default value.
 */
using Microsoft.Xna.Framework;
namespace Sumo
{
    public struct TeamData
    {
        public string Name;
        public Colour Colour;
    }
}
