using System;
using System.Threading.Tasks;
using Talvano.Webshop.Client.Library.Webshop.Client.V1;
using Talvano.Webshop.Client.Models;
using Talvano.Webshop.Client.Models.Miroza;

namespace MIROZA.UI.Services
{
    public class AuthService
    {
        private readonly Func<IWebshopClient> _client;

        public AuthService(Func<IWebshopClient> client)
        {
            _client = client;
        }

        /// <summary>
        /// The session of the logged-in user; a refused login throws with the server's reply.
        /// </summary>
        public Task<ActiveSession> AuthenticateUserAsync(AuthenticateUserRequest request)
        {
            return _client().Login(request.Email, request.Password);
        }
    }
}
