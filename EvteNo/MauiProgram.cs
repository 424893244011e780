using EvteNo.Core.Abstractions;
using EvteNo.Core.DataServices;
using EvteNo.Core.DataServices.Interfaces;
using EvteNo.Core.Helpers;
using EvteNo.Core.Services;
using EvteNo.Core.Services.Base;
using EvteNo.Pages;
using EvteNo.Services;
using EvteNo.ViewModels;
#if ANDROID
using EvteNo.Effects;
using EvteNo.Platforms.Android.Effects;
#endif

namespace EvteNo;

public static class MauiProgram
{
	public static MauiApp CreateMauiApp()
	{
		var builder = MauiApp.CreateBuilder();
		builder.UseMauiApp<App>();
#if ANDROID
		builder.ConfigureEffects(effects =>
		{
			effects.Add<LineColorEffect, EntryLineColorEffectDroid>();
			effects.Add<NumberOfLinesEffect, MaxLinesEffectDroid>();
		});
#endif

		Settings.Store = new MauiPreferencesStore();

		var services = builder.Services;
		services.AddSingleton<RequestProvider>();
		services.AddSingleton<IAuthenticationService, AuthenticationService>();
		services.AddSingleton<IProfileService, ProfileService>();
		services.AddSingleton<IVisitsService, VisitsService>();
		services.AddSingleton<IDialogService, DialogService>();
		services.AddSingleton<INavigationService, NavigationService>();
		services.AddSingleton<IUiDispatcher, UiDispatcher>();
		services.AddSingleton<IApplicationService, ApplicationService>();

		// Menu and Visits subscribe to AppMessenger when they are built, so there is one of each.
		services.AddSingleton<MenuViewModel>();
		services.AddSingleton<VisitsViewModel>();
		services.AddTransient<LoginViewModel>();
		services.AddTransient<FilterVisitsViewModel>();
		services.AddTransient<SettingsViewModel>();
		services.AddTransient<VisitDetailsViewModel>();
		services.AddTransient<AboutViewModel>();

		services.AddTransient<LoginPage>();
		services.AddTransient<VisitsPage>();
		services.AddTransient<FilterVisitsPage>();
		services.AddTransient<SettingsPage>();
		services.AddTransient<VisitDetailsPage>();
		services.AddTransient<AboutPage>();

		return builder.Build();
	}
}
