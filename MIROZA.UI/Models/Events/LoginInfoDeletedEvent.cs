namespace MIROZA.UI.Models.Events
{
    /// <summary>
    /// Sent when the stored login is deleted; Credentials is null when a new URL was saved.
    /// </summary>
    public class LoginInfoDeletedEvent
    {
        public WebshopCredentials Credentials { get; }

        public LoginInfoDeletedEvent(WebshopCredentials credentials)
        {
            Credentials = credentials;
        }
    }
}
