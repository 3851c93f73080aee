/*
 * Collects what the shell window works with: the event aggregator, Config, ProductService and the
 * view models of the main, config, settings, login and upload screens. The constructor stores them
 * unchanged.
 */
using Caliburn.Micro;
using MIROZA.UI.Services;

namespace MIROZA.UI.ViewModels
{
    public partial class ShellViewModel
    {
        private readonly IEventAggregator eventAggregator;
        private readonly Config config;
        private readonly ProductService productService;
        /// <summary>
        /// MainViewModel also holds an ImageUploadViewModel and a SettingsViewModel, so the shell
        /// can reach those screens directly or through it.
        /// </summary>
        private readonly MainViewModel mainViewModel;
        private readonly ConfigViewModel configViewModel;
        private readonly SettingsViewModel settingsViewModel;
        private readonly LoginViewModel loginViewModel;
        private readonly ImageUploadViewModel imageUploadViewModel;

        public ShellViewModel(IEventAggregator eventAggregator, Config config, ProductService productService,
            MainViewModel mainViewModel, ConfigViewModel configViewModel, SettingsViewModel settingsViewModel,
            LoginViewModel loginViewModel, ImageUploadViewModel imageUploadViewModel)
        {
            this.eventAggregator = eventAggregator;
            this.config = config;
            this.productService = productService;
            this.mainViewModel = mainViewModel;
            this.configViewModel = configViewModel;
            this.settingsViewModel = settingsViewModel;
            this.loginViewModel = loginViewModel;
            this.imageUploadViewModel = imageUploadViewModel;
        }
    }
}
