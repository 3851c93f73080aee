/*
 * Hosts one child screen at a time and switches between the image upload screen and the settings
 * screen with ActivateItemAsync. Setting IsMenuUnlocked to true also opens the upload screen. A
 * LockMenuEvent sets it back to false and leaves the active screen as it is. Logout asks for
 * confirmation before ending the whole process.
 */
using System;
using System.Windows;
using MIROZA.UI.Models;
using MIROZA.UI.Models.Events;
using System.Threading.Tasks;
using System.Threading;

using Caliburn.Micro;

namespace MIROZA.UI.ViewModels
{
    public partial class MainViewModel : Conductor<object>, IHandle<LockMenuEvent>
    {
        private bool _isMenuUnlocked;
        private bool _isImgUploadActive;
        private bool _isSettingsActive;

        public bool IsMenuUnlocked
        {
            get => _isMenuUnlocked;
            set
            {
                _isMenuUnlocked = value;

                // Only unlocking activates a screen; locking leaves the current child in place.
                if(value is true)
                    DisplayImageUpload();

                NotifyOfPropertyChange(() => IsImgUploadActive);
                NotifyOfPropertyChange(() => IsMenuUnlocked);
            }
        }

        public bool IsImgUploadActive
        {
            get => _isImgUploadActive;
            set
            {
                _isImgUploadActive = value;
                NotifyOfPropertyChange(() => IsImgUploadActive);
            }
        }

        public bool IsSettingsActive
        {
            get => _isSettingsActive;
            set
            {
                _isSettingsActive = value;
                NotifyOfPropertyChange(() => IsSettingsActive);
            }
        }

        /// <summary>
        /// Only delegates to the base activation and adds no behaviour of its own.
        /// </summary>
        protected override Task OnActivateAsync(CancellationToken cancellationToken)
        {
            return base.OnActivateAsync(cancellationToken);
        }

        public void DisplayImageUpload()
        {
            // The activation task is discarded, so this returns before the screen has finished
            // activating.
            _ = ActivateItemAsync(imageUploadViewModel);
        }

        public void DisplaySettings()
        {
            // The settings screen replaces whichever child is active, because a Conductor<object>
            // holds one item.
            _ = ActivateItemAsync(settingsViewModel);
        }

        public void Logout()
        {
            // A Yes answer terminates the process directly. No screen deactivation or other
            // shutdown handling runs first.
            var answer = MessageBox.Show(
                Strings.LogoutUsingVpnPrompt,
                Strings.LogoutUsingVpnPromptTitle,
                MessageBoxButton.YesNo,
                MessageBoxImage.Information
                );

            // The process exits only when the user answers Yes.
            if (answer == MessageBoxResult.Yes)
                Environment.Exit(0);
        }

        public Task HandleAsync(LockMenuEvent message, CancellationToken cancellationToken)
        {
            // Going through the property setter raises its change notices, so any view bound to
            // IsMenuUnlocked updates.
            IsMenuUnlocked = false;
            return Task.CompletedTask;
        }
    }
}
