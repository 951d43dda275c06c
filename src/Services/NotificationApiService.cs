/*
 * Fetches the user's notifications with a bearer token. Also defines the item record used by the
 * shared list, the poller and the page.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ElviNex.Services
{
    public record NotificationItem(int Id, string Title, string Message);

    public class NotificationApiService(HttpClient httpClient)
    {
        public async Task<List<NotificationItem>> GetNotificationsAsync(string userToken)
        {
            var response = await httpClient.SendAsync(new(HttpMethod.Get, "api/notifications") { Headers = { Authorization = new("Bearer", userToken) } });
            // A non-success status throws HttpRequestException rather than returning an empty
            // list.
            return await response.EnsureSuccessStatusCode().Content.ReadFromJsonAsync<List<NotificationItem>>();
        }
    }
}
