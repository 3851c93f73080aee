/*
 * Holds the settings screen's URL and button states. Whether Delete and Save are offered is
 * derived from the delete button's text and from the test flags.
 */
using System.Net.Http;
using Caliburn.Micro;

namespace MIROZA.UI.ViewModels
{
    public partial class SettingsViewModel
    {
        private readonly IEventAggregator eventAggregator;
        private readonly Config config;
        private readonly HttpClient httpClient;
        private string _deleteButtonText = Strings.DeleteButtonText_Default;
        private string _testButtonText;

        public SettingsViewModel(IEventAggregator eventAggregator, Config config, HttpClient httpClient)
        {
            this.eventAggregator = eventAggregator;
            this.config = config;
            this.httpClient = httpClient;
            // Starts from the URL that LoadConfig read, so a Config that was never loaded gives an
            // empty box.
            _webshopUrl = config.WebshopUrl;
        }

        public string DeleteButtonText
        {
            get => _deleteButtonText;
            set
            {
                _deleteButtonText = value;
                NotifyOfPropertyChange(() => DeleteButtonText);
                // CanDeleteLoginInfo is derived from this text, so it is notified along with it.
                NotifyOfPropertyChange(() => CanDeleteLoginInfo);
            }
        }

        /// <summary>
        /// Disabled only while the text is exactly Deleted; the default text leaves the button
        /// enabled.
        /// </summary>
        public bool CanDeleteLoginInfo => _deleteButtonText is not "Deleted";

        public string TestButtonText
        {
            get => _testButtonText;
            set
            {
                _testButtonText = value;
                NotifyOfPropertyChange(() => TestButtonText);
            }
        }

        /// <summary>
        /// Neither flag raises a change notice, so CanTestUrl and CanSave update in the view only
        /// when they are notified.
        /// </summary>
        public bool TestingUrl { get; set; }

        public bool IsWsUrlReachable { get; set; }

        public bool CanTestUrl => !TestingUrl;

        /// <summary>
        /// Saving follows a test that reached the URL.
        /// </summary>
        public bool CanSave => !TestingUrl && IsWsUrlReachable;
    }
}
