/*
 * Builds the MAUI app host and its service container, which MainApplication calls at startup. The
 * API services all get one HttpClient, whose base address comes from the environment.
 */
using System;
using System.Net.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Hosting;
using Microsoft.Maui.Hosting;
using ElviNex.Services;
using ElviNex.Views;

namespace ElviNex
{
    public static class MauiProgram
    {
        public static MauiApp CreateMauiApp()
        {
            var builder = MauiApp.CreateBuilder().UseMauiApp<App>();
            // If the variable is unset, the sample host is used. Relative paths such as
            // api/auth/login resolve against this address, so a URL with a path needs a trailing
            // slash.
            var apiUrl = Environment.GetEnvironmentVariable("ELVINEX_API_URL") ?? "https://sampleco.example/";
            // Singletons share one HttpClient and one notification list across services, while
            // pages are transient and built anew each time.
            builder.Services.AddSingleton(new HttpClient { BaseAddress = new(apiUrl) })
                .AddSingleton<ApiService>()
                .AddSingleton<NotificationApiService>()
                .AddSingleton<InternalNotificationService>()
                .AddSingleton<NotificationBackgroundService>()
                .AddTransient<LoginPage>()
                .AddTransient<MainPage>();
            return builder.Build();
        }
    }
}
