namespace Sumo
{
    /// <summary>
    /// Match rules; PointsBattle is zero and therefore the default value.
    /// </summary>
    public enum GameMode
    {
        PointsBattle,
        TimeAttack
    }
}
