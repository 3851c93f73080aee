/*
 * Checks a webshop address before accepting it. Save sends a GET to the address plus "/Version",
 * and only a success status publishes a ConfigSaveEvent on the UI thread. Waiting and WebshopUrl
 * both notify CanSave, which Caliburn.Micro uses as the guard for Save. The button is therefore
 * off while the address is blank or a check is running.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using MIROZA.UI.Models;

namespace MIROZA.UI.ViewModels
{
    public partial class ConfigViewModel : PropertyChangedBase
    {
        private bool _waiting;
        private string _webshopUrl;

        public bool Waiting
        {
            get => _waiting; set
            {
                _waiting = value;
                NotifyOfPropertyChange(nameof(CanSave));
                NotifyOfPropertyChange(nameof(Waiting));
            }
        }

        public string WebshopUrl
        {
            get => _webshopUrl;
            set
            {
                _webshopUrl = value;
                NotifyOfPropertyChange(nameof(CanSave));
                NotifyOfPropertyChange(nameof(WebshopUrl));
            }
        }

        /// <summary>
        /// Whitespace-only input counts as blank, so "   " keeps Save disabled.
        /// </summary>
        public bool CanSave => string.IsNullOrWhiteSpace(WebshopUrl) is false && !Waiting;

        public async Task Save()
        {
            try
            {
                Waiting = true;
                var res = await httpClient.GetAsync(WebshopUrl.TrimEnd('/') + "/Version");
                res.EnsureSuccessStatusCode();
                _ = eventAggregator.PublishOnUIThreadAsync(new ConfigSaveEvent(WebshopUrl));
            }
            catch
            {
                // Any failure lands here, including a non-success status thrown by
                // EnsureSuccessStatusCode and a network error. The user then gets one generic
                // error box.
                MessageBox.Show(
                    Strings.ShellViewModel_CantSave,
                    Strings.ShellViewModel_CantSave_Title,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
            finally
            {
                Waiting = false;
            }
        }
    }
}
