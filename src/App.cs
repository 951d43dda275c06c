/*
 * Builds the single window, a Shell with no flyout and two routed pages. LoginPage comes first, so
 * the app opens on login, and later moves to the MainPage route.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using ElviNex.Views;

namespace ElviNex
{
    public class App : Application
    {
        protected override Window CreateWindow(IActivationState activationState) => new(new Shell
        {
            FlyoutBehavior = FlyoutBehavior.Disabled,
            Items =
            {
                new ShellContent { Route = "LoginPage", ContentTemplate = new(typeof(LoginPage)) },
                new ShellContent { Route = "MainPage", ContentTemplate = new(typeof(MainPage)) }
            }
        });
    }
}
