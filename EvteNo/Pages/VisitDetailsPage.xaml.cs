using EvteNo.Services;
using EvteNo.ViewModels;

namespace EvteNo.Pages;

public partial class VisitDetailsPage : ContentPage, IQueryAttributable
{
	public VisitDetailsPage(VisitDetailsViewModel vm)
	{
		InitializeComponent();
		BindingContext = vm;
	}

	/// <summary>
	/// The visit arrives under the "navigationData" key; other keys are ignored.
	/// </summary>
	public async void ApplyQueryAttributes(IDictionary<string, object> query)
	{
		if (query.TryGetValue(NavigationKeys.Data, out var data))
			await ((VisitDetailsViewModel)BindingContext).InitializeAsync(data);
	}
}
