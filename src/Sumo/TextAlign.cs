namespace Sumo
{
    /// <summary>
    /// Where a string sits against its position. Every alignment centres the text vertically on the
    /// position; Left and CentreLeft both start the text there.
    /// </summary>
    public enum TextAlign
    {
        Left,
        Centre,
        CentreLeft,
        CentreRight
    }
}
