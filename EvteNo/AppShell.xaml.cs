using EvteNo.Pages;
using EvteNo.Services;
using EvteNo.ViewModels;

namespace EvteNo;

public partial class AppShell : Shell
{
	public AppShell()
	{
		InitializeComponent();
		Routing.RegisterRoute(nameof(FilterVisitsPage), typeof(FilterVisitsPage));
		Routing.RegisterRoute(nameof(VisitDetailsPage), typeof(VisitDetailsPage));
	}

	/// <summary>
	/// The services are reachable only once the shell is in its window, so the menu gets its view
	/// model here.
	/// </summary>
	protected override void OnParentSet()
	{
		base.OnParentSet();
		if (Parent is Window && Menu.BindingContext is null)
			Menu.AttachViewModel(ServiceHelper.GetRequiredService<MenuViewModel>());
	}
}
