/*
 * Event arguments that carry a single webshop URL string to handlers.
 */
using System;

namespace MIROZA.UI.Models
{
    public class ConfigSaveEvent: EventArgs
    {
        public ConfigSaveEvent(string webshopUrl)
        {
            WebshopUrl = webshopUrl;
        }

        public string WebshopUrl { get; set; }
    }
}
