/*
 * About screen whose bindings come from the injected AboutViewModel.
 */
using EvteNo.ViewModels;

namespace EvteNo.Pages;

public partial class AboutPage : ContentPage
{
	public AboutPage(AboutViewModel vm)
	{
		InitializeComponent();
		BindingContext = vm;
	}
}
