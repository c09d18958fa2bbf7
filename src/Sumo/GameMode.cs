namespace Sumo
{
    /// <summary>
    /// Match rules.
    /// </summary>
    public enum GameMode
    {
        PointsBattle,
        TimeAttack
    }
}
