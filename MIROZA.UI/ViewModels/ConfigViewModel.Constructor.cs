/*
 * Stores the event aggregator and HTTP client the config screen uses; the constructor does nothing
 * else.
 */
using System.Net.Http;
using Caliburn.Micro;

namespace MIROZA.UI.ViewModels
{
    public partial class ConfigViewModel
    {
        private readonly IEventAggregator eventAggregator;
        private readonly HttpClient httpClient;

        public ConfigViewModel(IEventAggregator eventAggregator, HttpClient httpClient)
        {
            this.eventAggregator = eventAggregator;
            this.httpClient = httpClient;
        }
    }
}
