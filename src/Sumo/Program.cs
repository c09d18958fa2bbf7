namespace Sumo
{
    /// <summary>
    /// The start: runs one SumoGame until its window closes.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (SumoGame game = new SumoGame())
            {
                game.Run();
            }
        }
    }
}
