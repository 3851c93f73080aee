/*
 * Stores what the login screen uses: the event aggregator, the Config that holds the webshop URL,
 * and AuthService, which creates a client for each login.
 */
using Caliburn.Micro;
using MIROZA.UI.Services;

namespace MIROZA.UI.ViewModels
{
    public partial class LoginViewModel
    {
        private readonly IEventAggregator eventAggregator;
        private readonly Config config;
        private readonly AuthService authSvc;

        public LoginViewModel(IEventAggregator eventAggregator, Config config, AuthService authSvc)
        {
            this.eventAggregator = eventAggregator;
            this.config = config;
            this.authSvc = authSvc;
        }
    }
}
