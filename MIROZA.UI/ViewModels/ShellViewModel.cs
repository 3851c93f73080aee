/*
 * Decides which screen the application starts on and reacts to login, configuration and
 * credential-deletion events. On activation it subscribes itself to the event aggregator and then
 * runs DoChecks. Without a configured webshop address, DoChecks shows the config screen. Otherwise
 * it pings the product service: a null reply leads to the login screen, and any other reply
 * publishes a LoginEvent and activates the main screen. Subscribing first lets this class receive
 * the LoginEvent that DoChecks publishes.
 */
using System;
using System.Windows;
using MIROZA.UI.Models;
using MIROZA.UI.Models.Events;
using System.Threading.Tasks;
using System.Net.Http;
using Talvano.Webshop.Client.Models.Miroza;
using System.Threading;
using Caliburn.Micro;

namespace MIROZA.UI.ViewModels
{
    public partial class ShellViewModel : Conductor<object>, 
        IHandle<LoginEvent>, 
        IHandle<LoginInfoDeletedEvent>, 
        IHandle<ConfigSaveEvent>
    {
        private bool _waiting;

        public bool Waiting
        {
            get => _waiting; set
            {
                _waiting = value;
                NotifyOfPropertyChange(() => Waiting);
            }
        }

        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            // Must happen before DoChecks so the handlers below receive events that DoChecks
            // publishes.
            eventAggregator.SubscribeOnPublishedThread(this);
            await base.OnActivateAsync(cancellationToken);
            DoChecks();
        }

        /// <summary>
        /// Because this is async void, callers cannot await it, and exceptions after its first
        /// await do not reach them.
        /// </summary>
        protected async void DoChecks()
        {
            if (!IsConfigured())
            {
                Configure();
                return;
            }

            if(await IsAuthenticated() is false)
            {
                Authenticate();
            }
            else
            {
                // A LoginEvent with null request and user signals an existing session rather than
                // a fresh login.
                _ = eventAggregator.PublishOnCurrentThreadAsync(new LoginEvent(null, null));
                DisplayName = Strings.MenuTitle;
                ActivateItemAsync(mainViewModel);
            }
        }

        protected void EndCheck()
        {
            _ = ActivateItemAsync(mainViewModel);
        }

        protected bool IsConfigured()
        {
            // Only an empty string counts as unconfigured; a whitespace-only address passes.
            return config.WebshopUrl.Length != 0;
        }

        protected void Configure()
        {
            _ = MessageBox.Show(Strings.NotConfiguredMessage,
                Strings.NotConfiguredTitle, 
                MessageBoxButton.OK, 
                MessageBoxImage.Information);
            DisplayName = Strings.WebshopImageUploaderWithConfig;
            _ = ActivateItemAsync(configViewModel);
        }

        protected async Task<bool> IsAuthenticated()
        {
            // Any non-null result for the id "ping" is taken as proof that the current session is
            // accepted.
            var json = await productService.GetByIdAsync("ping");
            return json is not null;
        }

        protected async Task Authenticate()
        {
            // Addresses that do not contain this fixed host string end the application after the
            // warning. The login screen is reached only for addresses that do contain it.
            if(!config.WebshopUrl.Contains("https://webshop.example"))
            {
                _ = MessageBox.Show(
                    Strings.DontHaveVpnMessage,
                    Strings.DontHaveVpnMessageTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);
                Environment.Exit(0);
            }
            DisplayName = "Webshop Uid: Login";
            _ = ActivateItemAsync(loginViewModel);
        }

        public Task HandleAsync(ConfigSaveEvent args, CancellationToken cancellationToken)
        {
            // The trimmed address goes to stored configuration, while the settings screen receives
            // the untrimmed value.
            Config.SetConfigValue("WebshopUrl", args.WebshopUrl.TrimEnd('/'));
            config.LoadConfig();
            settingsViewModel.WebshopUrl = args.WebshopUrl;
            DisplayName = Strings.MenuTitle;
            // Published with a null payload; this class's own handler clears Waiting and changes
            // the window title.
            _ = eventAggregator.PublishOnCurrentThreadAsync(new LoginInfoDeletedEvent(null));
            _ = ActivateItemAsync(imageUploadViewModel);
            // Reruns the startup checks against the newly saved address, which may switch to the
            // login or main screen.
            DoChecks();
            return Task.CompletedTask;
        }

        public Task HandleAsync(LoginEvent message, CancellationToken cancellationToken)
        {
            DisplayName = Strings.MenuTitle;
            // The image upload screen is activated directly, and DisplayName is set to the menu
            // title first.
            _ = ActivateItemAsync(imageUploadViewModel);
            return Task.CompletedTask;
        }

        public Task HandleAsync(LoginInfoDeletedEvent message, CancellationToken cancellationToken)
        {
            // Clears the busy flag and sets the title shown after credentials are removed or
            // configuration is saved.
            Waiting = false;
            DisplayName = Strings.FUIConfigViewModel_DisplayName;
            return Task.CompletedTask;
        }
    }
}
