namespace Sumo
{
    /// <summary>
    /// One time attack score; WebManager.AddOnlineScores sends Level and Time where a match score
    /// has its kills and deaths.
    /// </summary>
    public class ScoreItemTimeAttack
    {
        public string Name;

        public int Score;

        public int Level;

        public int Time;

        /// <summary>
        /// The key the server files the score under.
        /// </summary>
        public string Key;
    }
}
