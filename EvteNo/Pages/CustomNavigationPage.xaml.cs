/*
 * Navigation page that takes its title and icon from the root page and forwards query data to its
 * view model.
 */
using EvteNo.Services;
using EvteNo.ViewModels;

namespace EvteNo.Pages;

public partial class CustomNavigationPage : NavigationPage
{
	public CustomNavigationPage()
	{
		InitializeComponent();
	}

	public CustomNavigationPage(Page root)
		: base(root)
	{
		InitializeComponent();

		Title = root?.Title;

		if (root?.IconImageSource != null)
			IconImageSource = root.IconImageSource;
	}

	/// <summary>
	/// Does nothing unless the binding context is a VisitDetailsViewModel and the query holds the
	/// NavigationKeys.Data entry.
	/// </summary>
	public async void ApplyQueryAttributes(IDictionary<string, object> query)
	{
		if (BindingContext is VisitDetailsViewModel viewModel
			&& query.TryGetValue(NavigationKeys.Data, out var data))
		{
			await viewModel.InitializeAsync(data);
		}
	}
}
