using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Sumo
{
    public class StorageManager
    {
        public StorageManager(SumoGame game)
        {
        }

        public EnvironmentSettings LoadSettings()
        {
            return new EnvironmentSettings();
        }

        public void Delete(string location)
        {
            throw new NotImplementedException();
        }

        public void Save(BotProfile botProfile, string location)
        {
            throw new NotImplementedException();
        }
    }
}
