/*
 * Holds a bot's name, identifier, storage location and four skill values. Save and Delete pass the
 * profile and its Location to the game's storage manager, so Location decides where the profile is
 * written or removed.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace Sumo
{
    public class BotProfile
    {
        public Boolean SystemBot;

        public String Name = String.Empty;

        public String Guid = String.Empty;

        public String Location = String.Empty;

        public Single Accuracy;

        public Single Agility;

        public Single Aggression;

        public Single Intelligence;

        public void Save()
        {
            SumoGame.Instance.StorageManager.Save(this, Location);
        }

        public void Delete()
        {
            SumoGame.Instance.StorageManager.Delete(Location);
        }
    }
}
