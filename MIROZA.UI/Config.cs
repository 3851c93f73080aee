/*
 * Each change reads the whole settings.json into a string dictionary, edits one key and rewrites
 * the file as indented JSON; a missing file reads as empty, so the first write creates it.
 * WebshopUrl stays empty until LoadConfig runs, and ImageDir reads and writes SettingsService
 * directly, saving on every assignment.
 */
using System.Collections.Generic;
using System.IO;
using MIROZA.UI.Services;
using Newtonsoft.Json;
using Talvano.Webshop.Client.Library.Utils;

namespace MIROZA.UI
{
    /// <summary>
    /// Key/value settings in the library's config folder; the images folder is kept by
    /// SettingsService. LoadConfig hands the webshop URL to the library.
    /// </summary>
    public class Config
    {
        private static string FilePath => Path.Combine(ConfigManager.ConfigDirectory, "settings.json");

        private readonly SettingsService _settingsService;

        public Config(SettingsService settingsService)
        {
            _settingsService = settingsService;
        }

        public string WebshopUrl { get; private set; } = "";

        public string ImageDir
        {
            get => _settingsService.Settings.ImageFilePath;
            set
            {
                _settingsService.Settings.ImageFilePath = value;
                _settingsService.Save();
            }
        }

        public Config LoadConfig()
        {
            // A missing WebshopUrl key gives an empty string, and that empty string is then also
            // handed to ConfigManager.
            WebshopUrl = Read().GetValueOrDefault("WebshopUrl", "");
            ConfigManager.WebshopUrl = WebshopUrl;
            return this;
        }

        public static void SetConfigValue(string key, string value)
        {
            var values = Read();
            values[key] = value;
            // Keys not touched are written back unchanged, and setting a key that already exists
            // overwrites its value.
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
        }

        public static void DeleteConfigValue(string key)
        {
            var values = Read();
            // Removing a key that isn't there still rewrites the file.
            values.Remove(key);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
        }

        private static Dictionary<string, string> Read()
        {
            return File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }
    }
}
