using EvteNo.Core.Services;
using EvteNo.Helpers;
using EvteNo.Services;
using EvteNo.ViewModels;

namespace EvteNo.Pages;

public partial class VisitsPage : ContentPage, IQueryAttributable
{
    private bool _initialized;

    public VisitsPage()
    {
        InitializeComponent();
        BindingContext = ServiceHelper.GetRequiredService<VisitsViewModel>();
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();

        // The flag makes the parameterless load run once, on the first appearance, unless navigation
        // data has already loaded the list; later returns to the page keep the existing list.
        if (!_initialized && BindingContext is VisitsViewModel vm)
        {
            _initialized = true;

            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                await vm.InitializeAsync(null);
            });
        }
    }

    public async void ApplyQueryAttributes(IDictionary<string, object> query)
    {
        // Only a "navigationData" entry triggers a load; other query keys are ignored and the list
        // stays as it is.
        if (BindingContext is VisitsViewModel vm && query.TryGetValue(NavigationKeys.Data, out object? navData))
        {
            _initialized = true;

            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                await vm.InitializeAsync(navData);
            });
        }
    }

    protected override bool OnBackButtonPressed()
    {
        // Si estás en Android, interceptar el botón físico
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            // Queued rather than awaited, because the override must return synchronously.
            MainThread.BeginInvokeOnMainThread(async () =>
            {
                // Mostrar confirmación antes de salir
                bool answer = await DisplayAlert(
                    "Salir",
                    "¿Deseas salir de la aplicación?",
                    "Sí", "No");

                if (answer)
                {
                    var appService = ServiceHelper.GetService<IApplicationService>();
                    appService?.CloseApp();
                }
            });

            // Returning true consumes the press even while the dialog is still open; the page
            // never navigates back, and the app closes only if the user confirms.
            return true; // Evita el comportamiento por defecto (atrás en la navegación)
        }

        // En otras plataformas, comportamiento predeterminado
        return base.OnBackButtonPressed();
    }
}
