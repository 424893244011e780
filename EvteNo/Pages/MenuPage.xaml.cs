/*
 * Menu view that receives its view model after construction, binds it, and starts the view model's
 * async initialization only once the view has loaded.
 */
using System.Diagnostics;
using EvteNo.Controls;
using EvteNo.Converters;
using EvteNo.ViewModels;
using EvteNo.Resx;
using MvvmHelpers;

namespace EvteNo.Pages;

public partial class MenuPage : ContentView
{
    public MenuPage()
    {
        Trace.WriteLine("[Menu] Constructor ejecutado");
        InitializeComponent();
    }

    /// <summary>
    /// Call before the view loads, so the Loaded handler is attached in time.
    /// </summary>
    public void AttachViewModel(MenuViewModel vm)
    {
        BindingContext = vm;

        Trace.WriteLine($"[Menu] ViewModel asignado correctamente: {vm.GetType().Name}");

        // Cargar MenuItems y Profile desde el VM
        Loaded += async (_, __) =>
        {
            Trace.WriteLine("[Menu] Loaded → Inicializando VM...");
            // The event handler does not wait for this call, so loading finishes before
            // initialization completes.
            await vm.InitializeAsync(null);
        };
    }
}
