/*
 * Edits the stored webshop address and removes saved login data. TestUrl probes the address plus
 * "/Version" and records the result in IsWsUrlReachable and the test button text. Save writes the
 * trimmed address to configuration first, then runs TestUrl, reports an error if the address
 * cannot be reached, and reloads configuration only on success. DeleteLoginInfo removes stored
 * credentials and the "ApiToken" setting, reloads configuration and publishes a
 * LoginInfoDeletedEvent.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using MIROZA.UI.Models;
using MIROZA.UI.Models.Events;

using Talvano.Webshop.Client.Models.Miroza;

namespace MIROZA.UI.ViewModels
{
    public partial class SettingsViewModel : PropertyChangedBase
    {
        private string _webshopUrl;

        public string WebshopUrl
        {
            get => _webshopUrl;
            set
            {
                _webshopUrl = value;
                NotifyOfPropertyChange(() => WebshopUrl);

                // Clearing the address resets the delete button text and re-evaluates its guard. A
                // non-empty value leaves the delete button untouched.
                if (string.IsNullOrEmpty(_webshopUrl))
                {
                    _deleteButtonText = Strings.DeleteButtonText_Default;
                    NotifyOfPropertyChange(() => DeleteButtonText);
                    NotifyOfPropertyChange(() => CanDeleteLoginInfo);
                }
            }
        }

        public void DeleteLoginInfo()
        {
            // Once the text reads "Deleted", later clicks do nothing. Emptying WebshopUrl resets
            // the text and allows another deletion.
            if (_deleteButtonText is "Deleted")
                return;

            WebshopCredentials wsCreds = new();
            // The deletion, the config reload and the event happen only when Get returns true;
            // otherwise nothing changes.
            if(wsCreds.Get())
            {
                wsCreds.Delete();
                DeleteButtonText = "Deleted";
                Config.DeleteConfigValue("ApiToken");
                _ = config.LoadConfig();
                _ = eventAggregator.PublishOnUIThreadAsync(new LoginInfoDeletedEvent(wsCreds));
            }
        }

        public async Task TestUrl()
        {
            try
            {
                TestingUrl = true;
                // Trailing slashes are trimmed so the path never contains "//Version".
                var res = await httpClient.GetAsync($"{WebshopUrl.TrimEnd('/')}/Version");
                res.EnsureSuccessStatusCode();
                TestButtonText = Strings.TestSuccessText;
                IsWsUrlReachable = true;
            }
            catch (Exception e)
            {
                // The exception message is appended to the button text, so the reason for failure
                // shows in the view.
                TestButtonText = $"{Strings.TestFailedText}: {e.Message}";
                IsWsUrlReachable = false;
            }
            finally
            {
                TestingUrl = false;

                // CanTestUrl and CanSave depend on TestingUrl and IsWsUrlReachable, so they are
                // refreshed after every test.
                NotifyOfPropertyChange(() => CanTestUrl);
                NotifyOfPropertyChange(() => CanSave);
                NotifyOfPropertyChange(() => TestingUrl);
            }
        }

        public async Task Save()
        {
            // TrimEnd runs before the try block, so a null WebshopUrl throws here instead of
            // reaching the error box.
            var url = WebshopUrl.TrimEnd('/');
            try
            {
                // The address is written before it is tested, so an unreachable address remains
                // saved even though an error is shown.
                Config.SetConfigValue("WebshopUrl", url);
                await TestUrl();
                // TestUrl handles its own exceptions, so reachability is read from the flag and
                // turned into an exception that reaches the shared error box.
                if (!IsWsUrlReachable)
                    throw new Exception(Strings.UnreachableUrl);
                _ = MessageBox.Show(Strings.ConfigSavedSuccessfully,
                    Strings.ConfigSavedSuccessfullyTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Information);
                config.LoadConfig();
            }
            catch (Exception e)
            {
                _ = MessageBox.Show(
                    $"{Strings.ErrorDuringSave}{e}",
                    Strings.SaveErrorTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
        }
    }
}
