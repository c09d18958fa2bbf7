namespace Sumo
{
    /// <summary>
    /// A single player mission: its title and description, the options of its match (rules, bots,
    /// teams, human and bot counts) and the kills that earn each medal.
    /// </summary>
    public class Mission
    {
        public string Title;

        public string Description;

        public GameOptions GameOptions;

        public int GoldMedal;

        public int SilverMedal;

        public int BronzeMedal;

        /// <summary>
        /// The best medal that a number of kills reaches in this mission.
        /// </summary>
        public Medal GetMedal(int kills)
        {
            if (kills >= GoldMedal)
                return Medal.Gold;
            if (kills >= SilverMedal)
                return Medal.Silver;
            if (kills >= BronzeMedal)
                return Medal.Bronze;
            return Medal.None;
        }
    }
}
