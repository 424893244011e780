using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace EvteNo.Services;

public static class RootNav
{
    public static Task SetLoginRootAsync()
        => MainThread.InvokeOnMainThreadAsync(() =>
        {
            var login = ServiceHelper.GetRequiredService<Pages.LoginPage>();
            // Usa NavigationPage para permitir Push/Pop en el Login
            Application.Current.MainPage = new NavigationPage(login);
        });

    public static Task SetShellRootAsync()
        => MainThread.InvokeOnMainThreadAsync(() =>
        {
            // Shell será la raíz real de la app
            Application.Current.MainPage = new AppShell();
        });
}
