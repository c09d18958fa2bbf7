/*
 * Anchor choice of BottomLeft or Centre, with BottomLeft as the default zero value.
 */
namespace Sumo
{
    public enum CentreOfGravity
    {
        BottomLeft,
        Centre
    }
}
