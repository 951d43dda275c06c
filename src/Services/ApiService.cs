/*
 * Calls the API's login and logout endpoints. A successful login stores the username and the
 * returned bearer token, and logout reads that token back to authorize its request.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ElviNex.Services
{
    public class ApiService(HttpClient httpClient)
    {
        private record LoginResponse(string Token);

        public async Task<bool> LoginAsync(string username, string password)
        {
            var response = await httpClient.PostAsJsonAsync("api/auth/login", new { username, password });
            if (response.IsSuccessStatusCode)
            {
                var login = await response.Content.ReadFromJsonAsync<LoginResponse>();
                await SecureStorageHelper.SaveUserInfoAsync(username, login.Token);
            }
            // A non-success status, such as 401 for a wrong password, gives false and stores
            // nothing. Network failures throw instead of returning.
            return response.IsSuccessStatusCode;
        }

        public async Task LogoutAsync()
        {
            var userToken = await SecureStorageHelper.GetUserTokenWebAsync();
            await httpClient.SendAsync(new(HttpMethod.Post, "api/auth/logout") { Headers = { Authorization = new("Bearer", userToken) } });
        }
    }
}
