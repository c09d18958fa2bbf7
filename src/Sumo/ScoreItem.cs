namespace Sumo
{
    /// <summary>
    /// One score of a match, as WebManager.AddOnlineScores sends it to the score server.
    /// </summary>
    public class ScoreItem
    {
        public string Name;

        public int Score;

        public int Kills;

        public int Deaths;

        /// <summary>
        /// The key the server files the score under.
        /// </summary>
        public string Key;
    }
}
