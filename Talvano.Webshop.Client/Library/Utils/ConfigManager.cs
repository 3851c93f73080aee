/*
 * Holds process-wide settings as files in a .wsconfig folder relative to the working directory: an
 * API key as plain text and a session object as JSON. The static constructor creates the folder
 * and loads the key before any member can be used. The session is read lazily on its first get and
 * written to disk on every set. WebshopUrl exists only in memory and must be set before a client
 * that reads it is built.
 */
using Talvano.Webshop.Client.Models.Miroza;
using Newtonsoft.Json;
using System;
using System.IO;

namespace Talvano.Webshop.Client.Library.Utils
{
    public static class ConfigManager
    {
        private static ActiveSession _refreshToken;

        public static string ApiKey { get; private set; }
        public static ActiveSession RefreshToken
        {
            get
            {
                if (_refreshToken == null)
                {
                    // While the file is missing the field stays null, so each later get tries the
                    // file again.
                    _refreshToken = ReadRefreshToken();
                }
                return _refreshToken;
            }
            set
            {
                // The file is written before the field, so if the write throws, the cached session
                // is unchanged.
                WriteRefreshToken(value);
                _refreshToken = value;
            }
        }

        public static string ConfigDirectory { get => ".wsconfig"; }
        public static string RefreshTokenFileName { get => "refresh.token"; }
        public static string ApiKeyFileName { get => "api.key"; }

        public static string WebshopUrl { get; set; }

        static ConfigManager()
        {
            CreateConfigDirectory();
            ReadApiKey();
        }

        private static void CreateConfigDirectory()
        {
            if (!Directory.Exists(ConfigDirectory))
            {
                try
                {
                    Directory.CreateDirectory(ConfigDirectory);
                }
                catch (Exception ex)
                {
                    // This runs from the static constructor, so the failure surfaces as a
                    // TypeInitializationException and the class cannot be used afterwards.
                    throw new Exception("Nem sikerült létrehozni a konfigurációs mappát!", ex);
                }
            }
        }

        public static void ReadApiKey()
        {
            var filepath = Path.Combine(ConfigDirectory, ApiKeyFileName);
            if (File.Exists(filepath))
            {
                ApiKey = File.ReadAllText(Path.Combine(ConfigDirectory, ApiKeyFileName));
            }
            else
            {
                // An empty file is created so that the next run finds one; Dispose releases the
                // handle that File.Create opens.
                File.Create(filepath).Dispose();
                ApiKey = "";
            }
        }

        public static void WriteApiKey(string key)
        {
            File.WriteAllText(Path.Combine(ConfigDirectory, ApiKeyFileName), key);
            ApiKey = key;
        }

        private static ActiveSession ReadRefreshToken()
        {
            var filepath = Path.Combine(ConfigDirectory, RefreshTokenFileName);
            if (File.Exists(filepath))
            {
                return JsonConvert.DeserializeObject<ActiveSession>(File.ReadAllText(Path.Combine(ConfigDirectory, RefreshTokenFileName)));
            }
            else
            {
                return null;
            }
        }

        private static void WriteRefreshToken(ActiveSession token)
        {
            // A null session is written as the JSON text null, which ReadRefreshToken turns back
            // into null.
            File.WriteAllText(Path.Combine(ConfigDirectory, RefreshTokenFileName), JsonConvert.SerializeObject(token));
        }
    }
}
