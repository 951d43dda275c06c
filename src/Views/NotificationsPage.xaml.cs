/*
 * Code-behind for a page that refetches notifications every time it appears, using the token given
 * to its constructor. It saves them in the shared list and shows them as text.
 */
using System;
using Microsoft.Maui.Controls;
using ElviNex.Services;

namespace ElviNex.Views
{
    public partial class NotificationsPage : ContentPage
    {
        private readonly NotificationApiService _notificationService;
        private readonly InternalNotificationService _internalNotificationService;
        private readonly string _userToken;

        public NotificationsPage(NotificationApiService notificationService,
            InternalNotificationService internalNotificationService,
            string userToken)
        {
            InitializeComponent();
            _notificationService = notificationService;
            _internalNotificationService = internalNotificationService;
            _userToken = userToken;
        }

        protected override async void OnAppearing()
        {
            try
            {
                // On failure the shared list keeps its earlier contents, so the label below still
                // shows the last good fetch after the alert.
                _internalNotificationService.Notifications = await _notificationService.GetNotificationsAsync(_userToken);
            }
            catch (Exception ex)
            {
                await DisplayAlert("خطا", $"خطا در دریافت نوتیفیکیشن ها: {ex.Message}", "تایید");
            }
            // Each item shows its title line and then its message, with a blank line between
            // items. An empty list leaves the label blank.
            NotificationsLabel.Text = string.Join("\n\n", _internalNotificationService.Notifications.ConvertAll(n => $"{n.Title}\n{n.Message}"));
        }
    }
}
