/*
 * Main page shown after login. It greets the user by the stored name, starts the shared background
 * notification service and handles three buttons: opening the notifications page, logging out and
 * forcing a notification check. The constructor receives every service it uses and keeps them in
 * readonly fields. The same _backgroundService instance is started in the constructor, stopped on
 * logout and asked for an immediate check on refresh.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Storage;
using ElviNex.Services;

namespace ElviNex.Views
{
    public partial class MainPage : ContentPage
    {
        private readonly ApiService _apiService;
        private readonly NotificationApiService _notificationService;
        private readonly InternalNotificationService _internalNotificationService;
        private readonly NotificationBackgroundService _backgroundService;

        public MainPage(ApiService apiService,
            NotificationApiService notificationService,
            InternalNotificationService internalNotificationService,
            NotificationBackgroundService backgroundService)
        {
            InitializeComponent();
            _apiService = apiService;
            _notificationService = notificationService;
            _internalNotificationService = internalNotificationService;
            _backgroundService = backgroundService;

            // The task is discarded rather than awaited. That is acceptable here because
            // SetWelcomeMessageAsync catches all of its own exceptions.
            _ = SetWelcomeMessageAsync();

            // شروع بررسی خودکار نوتیفیکیشن‌های داخلی
            StartBackgroundService();
        }

        /// <summary>
        /// Declared async void so the constructor can start it without awaiting. Any exception from
        /// StartAsync is swallowed, so a failed start leaves the page usable but with no automatic
        /// checks.
        /// </summary>
        private async void StartBackgroundService()
        {
            try
            {
                await _backgroundService.StartAsync();
            }
            catch (Exception)
            {
            }
        }

        private async Task SetWelcomeMessageAsync()
        {
            try
            {
                var username = await SecureStorageHelper.GetUserNameAsync();
                // A null or empty stored name falls back to a fixed default name.
                if (string.IsNullOrEmpty(username))
                {
                    username = "کاربر";
                }

                // بررسی وجود توکن برای اطمینان از موفق بودن لاگین
                var token = await SecureStorageHelper.GetUserTokenWebAsync();
                // Only whether a token exists is logged, never its value.
                System.Diagnostics.Debug.WriteLine($"MainPage: Username = {username}, Token exists = {!string.IsNullOrEmpty(token)}");

                // The label is set through the main thread because the awaits above may resume on
                // another thread.
                await MainThread.InvokeOnMainThreadAsync(() =>
                {
                    WelcomeLabel.Text = $"خوش آمدید {username}";
                });
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine($"MainPage: Error - {ex.Message}");
                await MainThread.InvokeOnMainThreadAsync(() =>
                {
                    // On any failure the greeting is set to a fixed text using the default name.
                    WelcomeLabel.Text = "خوش آمدید کاربر";
                });
            }
        }

        private async void NotificationsButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                // دوباره userToken را بگیریم
                string userToken = await SecureStorageHelper.GetUserTokenWebAsync();
                // The token is read again on each click. If it is missing, an alert is shown and
                // no navigation happens.
                if (string.IsNullOrEmpty(userToken))
                {
                    await DisplayAlert("خطا", "توکن کاربر یافت نشد. لطفا مجددا وارد شوید.", "تایید");
                    return;
                }

                // A new page instance is built on each click and given the token just read.
                var notificationsPage = new NotificationsPage(_notificationService, _internalNotificationService, userToken);
                await Navigation.PushAsync(notificationsPage);
            }
            catch (Exception ex)
            {
                await DisplayAlert("خطا", $"خطا در بارگذاری صفحه نوتیفیکیشن ها: {ex.Message}", "تایید");
            }
        }

        private async void LogoutButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                bool answer = await DisplayAlert("تایید", "آیا مطمئن هستید که می‌خواهید خارج شوید؟", "بله", "خیر");
                // On confirmation the steps run in order: stop the service, server logout, clear
                // secure storage, remove preference keys, then navigate. If any step throws, the
                // remaining steps are skipped, an error alert is shown and the user stays on this
                // page.
                if (answer)
                {
                    // توقف backgroundService قبل از logout
                    await _backgroundService.StopAsync();

                    await _apiService.LogoutAsync();

                    // پاک کردن تمام داده های ذخیره شده
                    await SecureStorageHelper.ClearUserInfoAsync();

                    // پاک کردن از Preferences نیز برای اطمینان
                    Preferences.Remove("user_token");
                    Preferences.Remove("username");
                    Preferences.Remove("is_logged_in");

                    // The absolute route (leading //) resets the Shell navigation stack to the
                    // login page.
                    await Shell.Current.GoToAsync("//LoginPage");
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("خطا", $"خطا در خروج: {ex.Message}", "تایید");
            }
        }

        private async void RefreshNotifications_Clicked(object sender, EventArgs e)
        {
            try
            {
                await _backgroundService.ForceCheckAsync();
                // The confirmation appears only after ForceCheckAsync finishes without throwing.
                await DisplayAlert("تایید", "نوتیفیکیشن‌ها بررسی شدند", "تایید");
            }
            catch (Exception ex)
            {
                await DisplayAlert("خطا", $"خطا در بررسی نوتیفیکیشن‌ها: {ex.Message}", "تایید");
            }
        }
    }
}
