/*
 * MAUI page code-behind that loads its XAML, then binds it to the given view model.
 */
using EvteNo.ViewModels;
using Microsoft.Maui.Controls;

namespace EvteNo.Pages
{
    public partial class FilterVisitsPage : ContentPage
    {
        public FilterVisitsPage(FilterVisitsViewModel vm)
        {
            InitializeComponent();
            // XAML bindings on this page resolve against this view model.
            BindingContext = vm;
        }
    }
}
