/*
 * Wraps a RestSharp client to send JSON or multipart file requests to the webshop API and to
 * return typed results or raw strings. The constructor sets the user agent, the API key header and
 * the camelCase JSON settings on the shared client once. Every later call goes through
 * SendRequest, which builds the request, logs it and executes it. On a 401 reply,
 * AccessTokenGetter supplies a fresh access token, which becomes the client's JWT authenticator
 * before the request is retried. Other failures are logged and thrown as HttpException, and
 * DeleteAuth, SetBaseUrl and GetBaseUrl change or read the same client, so they affect all later
 * requests.
 */
using Talvano.Webshop.Client.Library.Models;
using RestSharp;
using RestSharp.Authenticators;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using RestSharp.Serializers.NewtonsoftJson;

namespace Talvano.Webshop.Client.Library.Utils
{
    [ComVisible(false)]
    public class HttpManager
    {
        /// <summary>
        /// Replaceable token source used after a 401 reply. It receives the shared client and must
        /// return the access token string, and the default reads the stored refresh token.
        /// </summary>
        public Func<IRestClient, Task<string>> AccessTokenGetter { get; set; } = GetAccessToken;
        private readonly IRestClient _client;

        public HttpManager(string apiUrl) : this(new RestClient(apiUrl))
        {
            
        }

        public HttpManager(IRestClient client)
        {
            _client = client;
            var apiVersion = Assembly.GetExecutingAssembly().GetName().Version;
            var osPlatform = Environment.OSVersion.Platform.ToString();
            var osVersion = $"{Environment.OSVersion.Version.Major}.{Environment.OSVersion.Version.Minor}";
            // On 64-bit Windows 10 the user agent part becomes "(Win32NT 10.0; Win64; x64)".
            var systemSize = Environment.Is64BitOperatingSystem ? ("Win64; x64") : ("Win32; x32");
            _client.UserAgent = $"Mozilla/5.0 ({osPlatform} {osVersion}; {systemSize}) N/A Talvano.WebshopClient/{apiVersion}";
            // The key is read once here, so a later change to ConfigManager.ApiKey does not reach
            // this client's default header.
            _client.AddDefaultHeader("X-Api-Key", ConfigManager.ApiKey);
            // Requests and responses use camelCase names and omit null properties. Dates are
            // written with milliseconds and a literal trailing Z.
            _client.UseNewtonsoftJson(new JsonSerializerSettings
            {
                ContractResolver = new DefaultContractResolver
                {
                    NamingStrategy = new CamelCaseNamingStrategy()
                },
                NullValueHandling = NullValueHandling.Ignore,
                DateFormatString = "yyyy-MM-ddTHH\\:mm\\:ss.fffZ"
            });
        }

        public void DeleteAuth()
        {
            // Without an authenticator, the next request carries only the API key, and a 401 reply
            // then makes _SendRequest fetch a new token.
            _client.Authenticator = null;
        }

        public void SetBaseUrl(Uri baseUrl)
        {
             _client.BaseUrl = baseUrl;
        }

        public Uri GetBaseUrl() 
        {
            return _client.BaseUrl;
        }

        public async Task<TResult> SendRequest<TResult>(Method method, string path, object data = null, bool returnRawJsonString = false, bool sendFiles = false) where TResult : class
        {
            return await _SendRequest<TResult>(method, path, data, returnRawJsonString: returnRawJsonString, sendFiles: sendFiles);
        }

        private async Task<TResult> _SendRequest<TResult>(Method method, string path, object data, int counter = 0, bool returnRawJsonString = false, bool sendFiles = false) where TResult : class
        {
            // The raw content is cast through object to TResult, which succeeds only when TResult
            // is string.
            if (returnRawJsonString && typeof(TResult) != typeof(string))
            {
                throw new ArgumentException("TResult must be string if returnRawJsonString is true");
            }

            var requestId = Guid.NewGuid();
            Logger.LogRequest($"({requestId}) [Sends {method} to {path}]", data);

            IRestRequest request = null;
            if (sendFiles) {
                if (data == null) {
                    throw new ArgumentException("'data' cannot be null if 'sendFiles' is true.");
                }

                // Each entry is a file path sent under the form field "files". A plain string is
                // not an IEnumerable<string>, so it falls through to the ArgumentException below.
                if(data is IEnumerable<string> files) {
                    request = new RestRequest(path, method, DataFormat.None);
                    request.AddHeader("Content-Type", "multipart/form-data");
                    foreach(var file in files) {
                        request.AddFile("files", file);
                    }
                } else if (data is IEnumerable<Stream> fileStreams) {
                    request = new RestRequest(path, method, DataFormat.None);
                    throw new NotImplementedException("'IEnumerable<Stream>' is not supported for files yet.");
                } else {
                    throw new ArgumentException("'data' should be IEnumerable<string> if 'sendFiles' is true.");
                }
            } else if(data != null) {
                request = new RestRequest(path, method, DataFormat.Json);
                request.AddJsonBody(data);
            } else {
                request = new RestRequest(path, method, DataFormat.None);
            }

            var rawResponse = await _client.ExecuteAsync(request);
            if (rawResponse.IsSuccessful)
            {
                // Unless the raw string is requested, the body is deserialized with the camelCase
                // Newtonsoft settings set in the constructor.
                var result = returnRawJsonString ? ((TResult)(object)rawResponse.Content) : _client.Deserialize<TResult>(rawResponse).Data;
                Logger.LogRequest($"({requestId}) [Receives {method} from {path}]", result);
                return result;
            }
            
            // counter counts refresh attempts. Calls with counter 0 to 3 refresh and retry, so a
            // request that keeps getting 401 is sent five times before the exception at counter 4.
            if(rawResponse.StatusCode == HttpStatusCode.Unauthorized)
            {
                if (counter > 3)
                {
                    Logger.logger.Error("Failed to authenticate.");

                    throw new HttpException(rawResponse.Content, rawResponse.ErrorException)
                    {
                        Status = rawResponse.StatusCode,
                        ResponseStatus = rawResponse.ResponseStatus,
                        Content = rawResponse.Content,
                        Error = rawResponse.ErrorMessage
                    };
                }

                // The getter is awaited first because the default one leaves the refresh token as
                // the authenticator. This line then replaces it with the access token before the
                // retry.
                _client.Authenticator = new JwtAuthenticator(await AccessTokenGetter(_client));
                return await _SendRequest<TResult>(method, path, data, counter + 1, returnRawJsonString, sendFiles);
            }

            var httpException = new HttpException(rawResponse.Content, rawResponse.ErrorException)
            {
                Status = rawResponse.StatusCode,
                ResponseStatus = rawResponse.ResponseStatus,
                Content = rawResponse.Content,
                Error = rawResponse.ErrorMessage
            };

            Logger.logger.Error($"({requestId}) [Request {method} to {path} failed]", httpException);
            throw httpException;
        }

        /// <summary>
        /// Authenticates with the stored refresh token, sends a GET to /api/access-token and
        /// returns the body deserialized as a string. It throws when no refresh token is stored,
        /// which ends the retry chain.
        /// </summary>
        private static async Task<string> GetAccessToken(IRestClient client)
        {
            if (ConfigManager.RefreshToken == null)
            {
                throw new Exception("Nincs bejelentkezve.");
            }

            client.Authenticator = new JwtAuthenticator(ConfigManager.RefreshToken.Token);
            return await client.GetAsync<string>(new RestRequest("/api/access-token", DataFormat.Json));
        }
    }
}
