using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Storage;

namespace Sumo
{
    /// <summary>
    /// Saves and loads the game's files as XML in its storage container, a folder on disk:
    /// SUMO_SAVE_DIR when that is set, else Sumo in the user's local application data.
    /// </summary>
    public class StorageManager
    {
        private const string SettingsLocation = "Settings.xml";

        private SumoGame _game;
        private StorageContainer _container;

        public StorageManager(SumoGame game)
        {
            _game = game;
            string folder = Environment.GetEnvironmentVariable("SUMO_SAVE_DIR");
            if (string.IsNullOrEmpty(folder))
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Sumo");
            _container = new StorageContainer(folder);
        }

        /// <summary>
        /// Writes an object to a file of the container, making its folder if needed.
        /// </summary>
        public void Save<T>(T item, string location)
        {
            string directory = Path.GetDirectoryName(location);
            if (!string.IsNullOrEmpty(directory))
                _container.CreateDirectory(directory);
            using (Stream stream = _container.CreateFile(location))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, item);
            }
        }

        /// <summary>
        /// Reads an object from a file of the container, or gives the type's default when the
        /// file is missing or unreadable.
        /// </summary>
        public T Load<T>(string location)
        {
            if (!_container.FileExists(location))
                return default(T);
            try
            {
                using (Stream stream = _container.OpenFile(location, FileMode.Open))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }
            }
            catch (InvalidOperationException)
            {
                return default(T);
            }
        }

        public void Delete(string location)
        {
            _container.DeleteFile(location);
        }

        /// <summary>
        /// The files of the container that match a pattern such as "Bots/*.xml".
        /// </summary>
        public string[] GetFileNames(string pattern)
        {
            return _container.GetFileNames(pattern);
        }

        /// <summary>
        /// The saved settings, or new default ones on the first start.
        /// </summary>
        public EnvironmentSettings LoadSettings()
        {
            return Load<EnvironmentSettings>(SettingsLocation) ?? new EnvironmentSettings();
        }

        public void SaveSettings()
        {
            Save(_game.EnvironmentSettings, SettingsLocation);
        }
    }
}
