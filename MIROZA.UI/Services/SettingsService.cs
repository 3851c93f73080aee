/*
 * Keeps the images folder path in an app-level Settings object, loaded lazily from the user-scoped
 * ImagesFolderPath setting and written back by Save.
 */
using MIROZA.UI.Properties;
using static Caliburn.Micro.IoC;

namespace MIROZA.UI.Services
{
    public class Settings
    {
        public string ImageFilePath { get; set; } = "";
    }

    public class SettingsService
    {
        private Settings _settings;

        public Settings Settings
        {
            get
            {
                // Read from the stored setting on first access; later reads return the same cached
                // object.
                if (_settings == null)
                {
                    var settingValue = Properties.Settings.Default.ImagesFolderPath;
                    _settings = new Settings { ImageFilePath = settingValue };
                }
                return _settings;
            }
            set
            {
                _settings = value;
            }
        }


        /// <summary>
        /// Copies from the cached object, which exists only after Settings has been read or set.
        /// </summary>
        public void Save()
        {
            Properties.Settings.Default.ImagesFolderPath = _settings.ImageFilePath;
            Properties.Settings.Default.Save();
        }
    }
}
