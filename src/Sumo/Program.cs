using System;
using System.IO;

namespace Sumo
{
    /// <summary>
    /// The start: runs one SumoGame until its window closes, in the game's own folder, where it
    /// reads ./Content.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            using (SumoGame game = new SumoGame())
            {
                game.Run();
            }
        }
    }
}
