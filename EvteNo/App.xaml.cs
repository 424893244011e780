/*
 * Prepares the app at startup: sets the resource culture from the saved language if unset, loads
 * XAML resources, adds a hex string copy of each color resource, sends messenger dialogs to the
 * main thread, and shows the shell or a login page by authentication state.
 */
using EvteNo.Core.DataServices.Interfaces;
using EvteNo.Core.Helpers;
using EvteNo.Pages;
using EvteNo.Resx;
using Microsoft.Extensions.DependencyInjection;
using System.Globalization;

namespace EvteNo;

public partial class App : Application
{
    private readonly IServiceProvider _sp;

    public App(IAuthenticationService auth, IServiceProvider sp)
    {
        _sp = sp;
        if (AppResources.Culture is null)
            AppResources.Culture = new CultureInfo(Settings.LanguageId);

        InitializeComponent();
        // Runs after InitializeComponent, which loads the color resources it reads.
        AdaptColorsToHexString();

        // Dialogs opened by view models are shown on the UI thread.
        AppMessenger.ConfigureUiDispatcher(a => MainThread.BeginInvokeOnMainThread(a));

        if (auth.IsAuthenticated)
        {
            MainPage = new AppShell();
        }
        else
        {
            var login = _sp.GetRequiredService<LoginPage>();
            MainPage = new NavigationPage(login);
        }
    }
    protected override Window CreateWindow(IActivationState activationState)
    {
        // A blank white page is used if MainPage was never set.
        var root = MainPage ?? new ContentPage { BackgroundColor = Colors.White };
        return new Window(root);
    }

    private void AdaptColorsToHexString()
    {
        // Keys are copied to a list first because the loop adds entries to Resources while
        // iterating.
        foreach (var resource in Resources.Keys.ToList())
        {
            if (Resources[resource] is Microsoft.Maui.Graphics.Color)
            {
                // For example, a color key "Primary" gets a string entry "PrimaryHexString"
                // holding its ARGB hex, and an existing entry is overwritten.
                var resourceValueKeyName = $"{resource}HexString";
                var resourceValue = ((Microsoft.Maui.Graphics.Color)Resources[resource]).ToArgbHex();

                if (!Resources.ContainsKey(resourceValueKeyName))
                    Resources.Add(resourceValueKeyName, resourceValue);
                else
                    Resources[resourceValueKeyName] = resourceValue;
            }
        }
    }
}
