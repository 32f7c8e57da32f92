using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Eltetec.Common.Helpers;
using Newtonsoft.Json;

namespace Eltetec.Common.DataAccess.Providers.WebService
{
    /// <summary>
    /// Sends requests relative to the base URL and reads their JSON answers. Whether the server
    /// answered is kept in IsConnected, and ConnectionChanged is raised when that changes.
    /// </summary>
    public class WebServiceProvider : RemoteDataProvider
    {
        private HttpClient _client;

        public string BaseUrl { get; private set; }

        /// <param name="timeout">Seconds a request may take before it counts as unreachable.</param>
        public WebServiceProvider(string baseUrl, int timeout)
        {
            BaseUrl = baseUrl;
            _client = new HttpClient { Timeout = TimeSpan.FromSeconds(timeout) };
        }

        /// <summary>
        /// Never throws for an HTTP error or a network failure: the response carries the status
        /// code, or NetworkIsAvailable false. A body that is not JSON of T gives an empty T.
        /// </summary>
        /// <param name="body">Sent as a form (application/x-www-form-urlencoded) when not null.</param>
        public async Task<T> SendAsync<T>(string url, HttpMethod method, Dictionary<string, string> body = null, Dictionary<string, string> headers = null) where T : WebServiceResponse, new()
        {
            var request = new HttpRequestMessage(method, new Uri(BaseUrl).Append(url));
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            if (body != null)
            {
                request.Content = new FormUrlEncodedContent(body);
            }

            HttpResponseMessage response;
            string content;
            try
            {
                response = await _client.SendAsync(request);
                content = await response.Content.ReadAsStringAsync();
            }
            catch (Exception e) when (e.IsWebException() || e is TaskCanceledException)
            {
                Logger.Debug(e.ToString());
                SetConnected(false);
                return new T { NetworkIsAvailable = false };
            }
            SetConnected(true);

            T result;
            try
            {
                result = JsonConvert.DeserializeObject<T>(content) ?? new T();
            }
            catch (JsonException)
            {
                result = new T();
            }
            result.Code = response.StatusCode;
            result.NetworkIsAvailable = true;
            return result;
        }

        /// <summary>
        /// Any HTTP answer from the base URL means reachable. Never throws, since an exception
        /// would end the reachability poll.
        /// </summary>
        public override async Task<bool> CheckReachability()
        {
            bool reachable;
            try
            {
                using (await _client.GetAsync(BaseUrl, HttpCompletionOption.ResponseHeadersRead))
                {
                    reachable = true;
                }
            }
            catch (Exception)
            {
                reachable = false;
            }
            SetConnected(reachable);
            return IsConnected;
        }

        private void SetConnected(bool connected)
        {
            if (IsConnected == connected)
            {
                return;
            }

            IsConnected = connected;
            try
            {
                OnConnectionChanged();
            }
            catch (Exception e)
            {
                // A failing listener must not fail the request or end the reachability poll.
                Logger.Debug(e.ToString());
            }
        }
    }
}
