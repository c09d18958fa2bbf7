using System;

namespace Sumo
{
    /// <summary>
    /// A player's profile: name, online guid and password, and the best kills in each mission at
    /// each difficulty (indexed as MissionManager's missions). Saved as XML by PlayerProfileManager.
    /// </summary>
    public class PlayerProfile
    {
        public string Name = String.Empty;

        public string Guid = String.Empty;

        public string Password = String.Empty;

        public int[] EasyKills = new int[0];

        public int[] MediumKills = new int[0];

        public int[] HardKills = new int[0];

        /// <summary>
        /// The best kills of each mission at a difficulty.
        /// </summary>
        public int[] GetKills(Difficulty difficulty)
        {
            switch (difficulty)
            {
                case Difficulty.Medium:
                    return MediumKills;
                case Difficulty.Hard:
                    return HardKills;
                default:
                    return EasyKills;
            }
        }

        /// <summary>
        /// Makes room for the kills of every mission; kills already kept stay. Gives whether any
        /// list grew.
        /// </summary>
        public bool SetMissionCount(int missionCount)
        {
            if (EasyKills.Length >= missionCount && MediumKills.Length >= missionCount && HardKills.Length >= missionCount)
                return false;
            Array.Resize(ref EasyKills, Math.Max(EasyKills.Length, missionCount));
            Array.Resize(ref MediumKills, Math.Max(MediumKills.Length, missionCount));
            Array.Resize(ref HardKills, Math.Max(HardKills.Length, missionCount));
            return true;
        }
    }
}
