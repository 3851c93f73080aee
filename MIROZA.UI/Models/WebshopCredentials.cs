using Talvano.Webshop.Client.Library.Utils;
using Talvano.Webshop.Client.Models.Miroza;

namespace MIROZA.UI.Models
{
    /// <summary>
    /// The webshop URL and the stored login session, kept where the library's HttpManager reads
    /// them.
    /// </summary>
    public class WebshopCredentials
    {
        public string WebshopUrl { get; private set; }
        public ActiveSession Session { get; private set; }

        public WebshopCredentials()
        {
        }

        public WebshopCredentials(string webshopUrl, ActiveSession session)
        {
            WebshopUrl = webshopUrl;
            Session = session;
        }

        public void Save()
        {
            ConfigManager.WebshopUrl = WebshopUrl;
            ConfigManager.RefreshToken = Session;
        }

        /// <summary>
        /// Loads the stored login; false when there is none.
        /// </summary>
        public bool Get()
        {
            WebshopUrl = ConfigManager.WebshopUrl;
            Session = ConfigManager.RefreshToken;
            return Session != null;
        }

        public void Delete()
        {
            ConfigManager.RefreshToken = null;
            Session = null;
        }
    }
}
