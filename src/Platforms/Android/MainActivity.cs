/*
 * Android launcher activity that hosts the MAUI app with its theme.
 */
using Android.App;
using Microsoft.Maui;

namespace ElviNex
{
    [Activity(Theme = "@style/Maui.MainTheme", MainLauncher = true)]
    public class MainActivity : MauiAppCompatActivity
    {
    }
}
