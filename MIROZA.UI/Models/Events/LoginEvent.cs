using System;
using Talvano.Webshop.Client.Models;
using Talvano.Webshop.Client.Models.Miroza;

namespace MIROZA.UI.Models.Events
{
    public class LoginEvent
    {
        /// <summary>
        /// Both null when a stored session is still good and no login took place.
        /// </summary>
        public LoginEvent(AuthenticateUserRequest request, User user)
        {
            Request = request;
            User = user;
        }

        public AuthenticateUserRequest Request { get; }

        public User User { get; }

        /// <summary>
        /// True exactly when no exception was recorded.
        /// </summary>
        public bool IsSuccessful
        {
            get
            {
                return Exception == null;
            }
        }

        /// <summary>
        /// Init-only, so the result can't change after the event is created.
        /// </summary>
        public Exception Exception { get; init; }

    }
}
