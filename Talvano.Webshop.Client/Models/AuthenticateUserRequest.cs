/*
 * Carries an email and password, fixed at construction, which AuthService passes to the webshop
 * client's Login.
 */
namespace Talvano.Webshop.Client.Models
{
    /// <summary>
    /// A user's login credentials.
    /// </summary>
    public class AuthenticateUserRequest
    {
        public string Email { get; }
        public string Password { get; }

        public AuthenticateUserRequest(string email, string password)
        {
            Email = email;
            Password = password;
        }
    }
}
