/*
 * xUnit tests that run the services against the in-memory API and storage. Both tests share one
 * static HttpClient, so they share server sessions.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using ElviNex.Services;
using ElviNex.Stubs;
using Xunit;

namespace ElviNex.Tests
{
    public class ElviNexTests
    {
        /// <summary>
        /// Only sara with the password secret can sign in, and her session returns one
        /// notification.
        /// </summary>
        private static readonly HttpClient _httpClient = new(new WebApiHandler
        {
            Users = { [("sara", "secret")] = new() { new(1, "hi", "for sara") } }
        }) { BaseAddress = new("https://sampleco.example/") };
        private readonly ApiService _apiService = new(_httpClient);

        [Fact]
        public async Task SignInAndSignOut()
        {
            await SecureStorageHelper.ClearUserInfoAsync();
            Assert.False(await _apiService.LoginAsync("sara", "wrong"));
            Assert.Null(await SecureStorageHelper.GetUserNameAsync());
            Assert.True(await _apiService.LoginAsync("sara", "secret"));
            Assert.Equal("sara", await SecureStorageHelper.GetUserNameAsync());
            var token = await SecureStorageHelper.GetUserTokenWebAsync();
            await _apiService.LogoutAsync();
            // After logout the server no longer knows the token and answers 401, so
            // EnsureSuccessStatusCode throws.
            await Assert.ThrowsAsync<HttpRequestException>(() => new NotificationApiService(_httpClient).GetNotificationsAsync(token));
        }

        [Fact]
        public async Task BackgroundCheck()
        {
            var held = new InternalNotificationService();
            var backgroundService = new NotificationBackgroundService(new NotificationApiService(_httpClient), held);
            // Whatever the first check does, the loop then waits a minute, so the task cannot be
            // complete yet.
            Assert.False(backgroundService.StartAsync().IsCompleted);
            await _apiService.LoginAsync("sara", "secret");
            var check = backgroundService.StartAsync();
            await backgroundService.StopAsync();
            // Cancellation is seen only by the delay after each check. So when check ends, its
            // first fetch with the new login token has finished and filled held.
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => check);
            Assert.Equal("for sara", Assert.Single(held.Notifications).Message);
        }
    }
}
