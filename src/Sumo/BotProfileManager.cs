using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Sumo
{
    /// <summary>
    /// Holds every bot profile: the system bots from the game's data, then the player's own bots
    /// from storage. The menus, the missions and the match all find bots here by name.
    /// </summary>
    public class BotProfileManager
    {
        private static readonly string SystemBotsFile = Path.Combine(Platform.ContentRoot, "Data", "SystemBots.xml");
        private const string BotsFolder = "Bots";

        private SumoGame _game;

        public BotProfileManager(SumoGame game)
        {
            _game = game;
            Profiles = new List<BotProfile>();
        }

        /// <summary>
        /// The system bots in the data's order, then the own bots by name.
        /// </summary>
        public List<BotProfile> Profiles { get; private set; }

        /// <summary>
        /// Reads the system bots, then every saved bot file. A saved file with a system bot's Guid
        /// holds that bot's edited values; any other is an own bot.
        /// </summary>
        public void LoadContent()
        {
            Profiles.Clear();

            List<BotProfile> systemBots;
            using (Stream stream = File.OpenRead(SystemBotsFile))
            {
                systemBots = (List<BotProfile>)new XmlSerializer(typeof(List<BotProfile>), new XmlRootAttribute("SystemBots")).Deserialize(stream);
            }

            foreach (BotProfile systemBot in systemBots)
            {
                systemBot.SystemBot = true;
                systemBot.Location = LocationOf(systemBot.Guid);
                Profiles.Add(systemBot);
            }

            foreach (string file in _game.StorageManager.GetFileNames(BotsFolder + "/*.xml"))
            {
                BotProfile saved = _game.StorageManager.Load<BotProfile>(file);
                if (saved == null)
                    continue;

                BotProfile systemBot = systemBots.Find(bot => bot.Guid == saved.Guid);
                if (systemBot != null)
                {
                    systemBot.Accuracy = saved.Accuracy;
                    systemBot.Agility = saved.Agility;
                    systemBot.Aggression = saved.Aggression;
                    systemBot.Intelligence = saved.Intelligence;
                }
                else if (!saved.SystemBot && FindByName(saved.Name) == null)
                {
                    saved.Location = file;
                    Profiles.Add(saved);
                }
            }

            SortOwnBots();
        }

        /// <summary>
        /// The profile with the name, whatever its case, or null.
        /// </summary>
        public BotProfile FindByName(string name)
        {
            return Profiles.Find(bot => string.Equals(bot.Name, name.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Makes, saves and adds an own bot with middling values. Gives null, adding nothing, when
        /// the name is blank or another bot has it, since bots are found by name.
        /// </summary>
        public BotProfile Create(string name)
        {
            name = name.Trim();
            if (name.Length == 0 || FindByName(name) != null)
                return null;

            string guid = System.Guid.NewGuid().ToString();
            BotProfile botProfile = new BotProfile { Name = name, Guid = guid, Location = LocationOf(guid), Accuracy = 0.5f, Agility = 0.5f, Aggression = 0.5f, Intelligence = 0.5f };
            botProfile.Save();
            Profiles.Add(botProfile);
            SortOwnBots();
            return botProfile;
        }

        /// <summary>
        /// Removes an own bot and its file. A system bot is refused: gives false.
        /// </summary>
        public bool Delete(BotProfile botProfile)
        {
            if (botProfile.SystemBot || !Profiles.Remove(botProfile))
                return false;

            botProfile.Delete();
            return true;
        }

        private static string LocationOf(string guid)
        {
            return BotsFolder + "/" + guid + ".xml";
        }

        /// <summary>
        /// Keeps the system bots first as they are and orders the own bots after them by name.
        /// </summary>
        private void SortOwnBots()
        {
            int systemCount = Profiles.FindAll(bot => bot.SystemBot).Count;
            Profiles.Sort(systemCount, Profiles.Count - systemCount, Comparer<BotProfile>.Create((a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase)));
        }
    }
}
