/*
 * Settings screen whose XAML bindings resolve against the view model passed to its constructor.
 */
namespace EvteNo.Pages
{
    public partial class SettingsPage : ContentPage
    {
        public SettingsPage(ViewModels.SettingsViewModel vm)
        {
            InitializeComponent();
            BindingContext = vm;
        }
    }
}
