/*
 * Code-behind for the login screen. The button sends the entered credentials through ApiService
 * and, on success, switches Shell to the MainPage route.
 */
using System;
using Microsoft.Maui.Controls;
using ElviNex.Services;

namespace ElviNex.Views
{
    public partial class LoginPage : ContentPage
    {
        private readonly ApiService _apiService;

        public LoginPage(ApiService apiService)
        {
            InitializeComponent();
            _apiService = apiService;
        }

        /// <summary>
        /// An async void handler, so every exception must be caught here or it would crash the app.
        /// </summary>
        private async void LoginButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (!await _apiService.LoginAsync(UsernameEntry.Text, PasswordEntry.Text))
                {
                    await DisplayAlert("خطا", "نام کاربری یا رمز عبور اشتباه است", "تایید");
                    return;
                }
                // The // prefix makes MainPage the root, so Back does not lead to login.
                await Shell.Current.GoToAsync("//MainPage");
            }
            catch (Exception ex)
            {
                await DisplayAlert("خطا", $"خطا در ورود: {ex.Message}", "تایید");
            }
        }
    }
}
