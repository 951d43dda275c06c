/*
 * Polls the API about once a minute with the stored token and replaces the shared list with each
 * result until stopped.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace ElviNex.Services
{
    public class NotificationBackgroundService(NotificationApiService notificationService, InternalNotificationService internalNotificationService)
    {
        private CancellationTokenSource _cancellation = new();

        public async Task ForceCheckAsync() => internalNotificationService.Notifications =
            await notificationService.GetNotificationsAsync(await SecureStorageHelper.GetUserTokenWebAsync());

        public async Task StartAsync()
        {
            // Each start makes a new source, so StopAsync cancels only the most recent loop.
            _cancellation = new();
            while (true)
            {
                // Failures, such as an unknown token, are swallowed, and the list keeps its last
                // value.
                try { await ForceCheckAsync(); } catch (Exception) { }
                await Task.Delay(TimeSpan.FromMinutes(1), _cancellation.Token);
            }
        }

        public Task StopAsync() => _cancellation.CancelAsync();
    }
}
