using EvteNo;
using EvteNo.Core.Helpers;
using EvteNo.Pages;
using EvteNo.Resx;
using EvteNo.Services;
using EvteNo.ViewModels;
using EvteNoApi;
using MauiHost;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvteNo.Tests;

/// <summary>
/// Starts the API stand-in once on a free loopback port, and the app on the host stand-in for
/// each test, from a clean store.
/// </summary>
public abstract class TestApp : IDisposable
{
	static readonly Lazy<string> ApiAddress = new(() =>
	{
		var api = ApiServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
		api.StartAsync().GetAwaiter().GetResult();
		return api.Urls.First() + "/";
	});

	protected Window Window;

	protected TestApp()
	{
		GlobalSettings.BaseAddress = ApiAddress.Value;
		Settings.Store = new MauiPreferencesStore();
		Settings.ClearSession();
		Settings.VisitFilter = string.Empty;
		Settings.UserId = string.Empty;
		Settings.LanguageId = "es";
		AppResources.Culture = null;
	}

	protected Page Start()
	{
		Window = HostStandIn.Start(_ => { });
		return Window.Page;
	}

	protected AppShell Shell => (AppShell)Window.Page;

	protected T CurrentViewModel<T>() => (T)Shell.CurrentPage.BindingContext;

	protected MenuViewModel Menu => (MenuViewModel)((MenuPage)Shell.FlyoutContent).BindingContext;

	/// <summary>
	/// Signs in through the login page's own view model and waits for the loaded visits list.
	/// </summary>
	protected async Task<VisitsViewModel> SignInAsync(string user = "ana", string password = "ana123")
	{
		var login = (LoginViewModel)((NavigationPage)Start()).CurrentPage.BindingContext;
		login.UserName.Value = user;
		login.Password.Value = password;
		login.SignInCommand.Execute(null);
		await Until(() => Window.Page is AppShell && Shell.CurrentPage is VisitsPage);
		var visits = CurrentViewModel<VisitsViewModel>();
		await Until(() => !visits.IsBusy && visits.Title != AppResources.VisitsTitlePage);
		return visits;
	}

	protected static async Task Until(Func<bool> condition)
	{
		for (var i = 0; i < 100 && !condition(); i++)
			await Task.Delay(50);
		Assert.True(condition());
	}

	public void Dispose()
	{
		(Window?.Handler?.MauiContext?.Services as IDisposable)?.Dispose();
	}
}
