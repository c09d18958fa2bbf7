using System.Collections.Generic;

namespace Sumo
{
    /// <summary>
    /// The players' profiles: one for each of SumoGame.BuiltInPlayerNames, made and saved on the
    /// first start and loaded from storage after.
    /// </summary>
    public class PlayerProfileManager
    {
        private SumoGame _game;

        public PlayerProfileManager(SumoGame game)
        {
            _game = game;
        }

        public List<PlayerProfile> Profiles { get; } = new List<PlayerProfile>();

        /// <summary>
        /// Loads the profiles; MissionManager must be loaded first, so that each profile has room
        /// for the kills of every mission.
        /// </summary>
        public void LoadContent()
        {
            Profiles.Clear();
            foreach (string name in _game.BuiltInPlayerNames)
            {
                PlayerProfile profile = _game.StorageManager.Load<PlayerProfile>(GetLocation(name));
                bool changed = false;
                if (profile == null)
                {
                    profile = new PlayerProfile();
                    profile.Name = name;
                    profile.Guid = System.Guid.NewGuid().ToString();
                    changed = true;
                }
                changed |= profile.SetMissionCount(_game.MissionManager.Count);
                if (changed)
                {
                    Save(profile);
                }
                Profiles.Add(profile);
            }
        }

        public void Save(PlayerProfile profile)
        {
            _game.StorageManager.Save(profile, GetLocation(profile.Name));
        }

        private static string GetLocation(string name)
        {
            return "Profiles/" + name + ".xml";
        }
    }
}
