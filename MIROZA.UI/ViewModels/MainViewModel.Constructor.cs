/*
 * Holds the upload and settings view models the main screen shows, and subscribes itself to the
 * event aggregator so that its handlers run on the publishing thread.
 */
using Caliburn.Micro;

namespace MIROZA.UI.ViewModels
{
    public partial class MainViewModel
    {
        private readonly ImageUploadViewModel imageUploadViewModel;
        private readonly SettingsViewModel settingsViewModel;

        public MainViewModel(IEventAggregator eventAggregator, ImageUploadViewModel imageUploadViewModel, SettingsViewModel settingsViewModel)
        {
            this.imageUploadViewModel = imageUploadViewModel;
            this.settingsViewModel = settingsViewModel;
            eventAggregator.SubscribeOnPublishedThread(this);
        }
    }
}
