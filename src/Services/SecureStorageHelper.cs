/*
 * Reads and writes the username and web token in MAUI secure storage under two fixed keys. Reads
 * give null when nothing is saved.
 */
using System.Threading.Tasks;
using Microsoft.Maui.Storage;

namespace ElviNex.Services
{
    public static class SecureStorageHelper
    {
        public static Task<string> GetUserNameAsync() => SecureStorage.GetAsync("username");

        public static Task<string> GetUserTokenWebAsync() => SecureStorage.GetAsync("user_token_web");

        public static Task SaveUserInfoAsync(string username, string token) =>
            Task.WhenAll(SecureStorage.SetAsync("username", username), SecureStorage.SetAsync("user_token_web", token));

        /// <summary>
        /// RemoveAll is synchronous, so Task.Run moves it off the caller. It also wipes keys other
        /// than these two.
        /// </summary>
        public static Task ClearUserInfoAsync() => Task.Run(SecureStorage.RemoveAll);
    }
}
