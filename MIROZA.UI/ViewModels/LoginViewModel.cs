/*
 * Collects an email and password and sends them as an AuthenticateUserRequest. On success it
 * stores credentials built from the configured webshop address and the session, then publishes a
 * LoginEvent with the request and the session's user. CanLogin is the Caliburn.Micro guard for
 * Login. Waiting, Email and Password each notify it, so the button is enabled only when both
 * fields have text and no request is in flight.
 */
using System;
using System.Windows;
using Talvano.Webshop.Client.Models;
using Talvano.Webshop.Client.Models.Miroza;
using MIROZA.UI.Models;
using MIROZA.UI.Models.Events;
using System.Threading.Tasks;

using Caliburn.Micro;
namespace MIROZA.UI.ViewModels
{
    public partial class LoginViewModel : PropertyChangedBase
    {
        private bool _waiting;
        private string _email;
        private string _password;

        public bool Waiting
        {
            // Only CanLogin is notified, not Waiting itself.
            get => _waiting; set
            {
                _waiting = value;
                NotifyOfPropertyChange(nameof(CanLogin));
            }
        }

        public string Email
        {
            get => _email; set
            {
                _email = value;
                NotifyOfPropertyChange(nameof(CanLogin));
            }
        }

        public string Password
        {
            get => _password; set
            {
                _password = value;
                NotifyOfPropertyChange(nameof(CanLogin));
            }
        }

        /// <summary>
        /// Empty or null strings count as missing, but whitespace-only input passes this check.
        /// </summary>
        public bool CanLogin => !Waiting && string.IsNullOrEmpty(Email) is false && string.IsNullOrEmpty(Password) is false;

        public async Task Login()
        {
            try
            {
                Waiting = true;
                var request = new AuthenticateUserRequest(Email, Password);
                ActiveSession session = await authSvc.AuthenticateUserAsync(request);
                // A null session means the service refused without throwing. The user is told and
                // nothing is saved or published.
                if (session is null)
                {
                    MessageBox.Show(
                        Strings.LoginFailedMessage,
                        Strings.LoginFailedTitle,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error
                    );
                    Waiting = false;
                    return;
                }

                WebshopCredentials wsCreds = new(config.WebshopUrl, session);

                wsCreds.Save();

                // The LoginEvent is published without awaiting, so Login finishes without waiting
                // for subscribers.
                _ = eventAggregator.PublishOnUIThreadAsync(new LoginEvent(request, session.User));
            }
            catch(Exception e)
            {
                // Only an exception whose message is exactly that JSON body is shown as wrong
                // credentials. Any other error shows the full exception text.
                MessageBox.Show(
                    e.Message == "{\"message\":\"Login failed\"}" 
                        ? Strings.UserOrPassIncorrect 
                        : $"{Strings.ErrorHasOccurred}{e}",
                    Strings.LoginFailedTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
            finally
            {
                // Runs on every path, including the early return above, so the Login button is
                // enabled again.
                Waiting = false;
            }
        }
    }
}
