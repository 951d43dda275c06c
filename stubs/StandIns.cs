// Stand-ins for the tests, in memory: MAUI's SecureStorage and the ElviNex web API.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using System.Threading.Tasks;
using ElviNex.Services;

namespace ElviNex.Stubs
{
    public class WebApiHandler : HttpMessageHandler
    {
        public Dictionary<(string, string), List<NotificationItem>> Users { get; } = new();
        private readonly Dictionary<string, List<NotificationItem>> _signedIn = new();

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var token = request.Headers.Authorization?.Parameter ?? "";
            object answer = null;
            if (request.RequestUri.AbsolutePath == "/api/auth/login")
            {
                var login = await request.Content.ReadFromJsonAsync<Dictionary<string, string>>();
                if (Users.TryGetValue((login["username"], login["password"]), out var notifications))
                {
                    _signedIn[token = Guid.NewGuid().ToString()] = notifications;
                    answer = new { token };
                }
            }
            else if (_signedIn.TryGetValue(token, out var notifications))
            {
                answer = request.RequestUri.AbsolutePath == "/api/auth/logout" ? _signedIn.Remove(token) : notifications;
            }
            return new HttpResponseMessage(answer == null ? HttpStatusCode.Unauthorized : HttpStatusCode.OK) { Content = JsonContent.Create(answer) };
        }
    }
}

namespace Microsoft.Maui.Storage
{
    public static class SecureStorage
    {
        /// <summary>
        /// Values live in a static dictionary, in memory and shared by all tests. MAUI, by
        /// contrast, persists them in platform secure storage.
        /// </summary>
        private static readonly Dictionary<string, string> _values = new();

        public static Task<string> GetAsync(string key) => Task.FromResult(_values.GetValueOrDefault(key));

        /// <summary>
        /// This stub stores null values, whereas MAUI throws ArgumentNullException.
        /// </summary>
        public static Task SetAsync(string key, string value) => Task.FromResult(_values[key] = value);

        public static void RemoveAll() => _values.Clear();
    }
}
