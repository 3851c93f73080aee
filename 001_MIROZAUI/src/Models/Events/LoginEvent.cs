using System;

namespace MIROZA.UI.Models.Events
{
    public class LoginEvent
    {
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
