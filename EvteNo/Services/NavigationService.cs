/*
 * Drives Shell navigation from view-model types. A type name becomes a route by swapping
 * "ViewModel" for "Page", and a lone parameter is wrapped in a dictionary. NavigateToRouteAsync
 * then runs each request one at a time under a static lock on the main thread, normalizing routes
 * so tab pages become absolute and detail pages stay relative. Errors from GoToAsync are traced
 * rather than rethrown.
 */
using EvteNo.Core.Services;
using EvteNo.Core.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.Maui.ApplicationModel;

namespace EvteNo.Services;

public sealed class NavigationService : INavigationService
{
	/// <summary>
	/// One permit is shared by every instance, so a second navigation waits until the first
	/// GoToAsync finishes; the finally block releases it even when Shell is absent or navigation
	/// fails.
	/// </summary>
	private static readonly SemaphoreSlim _navLock = new(1, 1);

	private static readonly HashSet<string> TopLevelRoutes = new()
	{
		"VisitsPage","SettingsPage","AboutPage"
	};

	public Task InitializeAsync() => NavigateToRouteAsync("LoginPage");

    public Task NavigateToAsync<TViewModel>() where TViewModel : ViewModelBase =>
        InternalNavigateToAsync(typeof(TViewModel), null);

    public Task NavigateToAsync<TViewModel>(object parameter) where TViewModel : ViewModelBase =>
        InternalNavigateToAsync(typeof(TViewModel), parameter);

    public Task NavigateToAsync(Type viewModelType) =>
        InternalNavigateToAsync(viewModelType, null);

    public Task NavigateToAsync(Type viewModelType, object parameter) =>
        InternalNavigateToAsync(viewModelType, parameter);

    public Task NavigateBackAsync() =>
        NavigateToRouteAsync("..");
	public Task RemoveLastFromBackStackAsync()
	{
		return Task.CompletedTask;
	}

	static Task InternalNavigateToAsync(Type viewModelType, object parameter)
	{
		var route = GetRoute(viewModelType);

		// Si ya viene un diccionario de parámetros, úsalo
		var dict = parameter as IDictionary<string, object>;

		// Si no, y llega un objeto suelto, lo metemos bajo la clave "navigationData"
		if (dict == null && parameter != null)
		{
			dict = new Dictionary<string, object> { [NavigationKeys.Data] = parameter };
		}

		return NavigateToRouteAsync(route, dict);
	}

	static string NormalizeRoute(string route)
	{
		if (string.IsNullOrWhiteSpace(route)) return route;

		// Permite 'back' y rutas ya absolutas/back
		if (route == ".." || route.StartsWith("../", StringComparison.Ordinal))
			return route;

		var qIndex = route.IndexOf('?', StringComparison.Ordinal);
		// For "SettingsPage/?tab=1" the path becomes "SettingsPage" once slashes are trimmed and
		// the query "?tab=1" is kept, so the result is "//SettingsPage?tab=1".
		var path = (qIndex >= 0 ? route.Substring(0, qIndex) : route).Trim('/');
		var query = qIndex >= 0 ? route.Substring(qIndex) : string.Empty;

		if (TopLevelRoutes.Contains(path))
			return "//" + path + query;      // ⇦ Tabs: Absoluta

		return path + query;                  // ⇦ Detalle: Relativa
	}

	static async Task NavigateToRouteAsync(string route, IDictionary<string, object> parameters = null)
	{
		await _navLock.WaitAsync().ConfigureAwait(false);
		try
		{
			await MainThread.InvokeOnMainThreadAsync(async () =>
			{
				// While Shell is not the current app nothing is navigated, yet the caller's task
				// still completes normally.
				if (Shell.Current == null) return;

				Trace.WriteLine($"[Navigation] NormalizeRoute => {route}");
				// Normaliza todo pare evitar errors
				route = NormalizeRoute(route);
				// A top-level page has nothing to pop, so going back from it returns to the visits.
				if (route == ".." && Shell.Current.CurrentItem.CurrentItem.Stack.Count <= 1)
					route = "//VisitsPage";
				Trace.WriteLine($"[Navigation] Route Normaliced => {route}");

				try
				{
					Trace.WriteLine($"[Navigation] Parameters: {parameters}");

					// An empty dictionary takes the overload without parameters, the same as null.
					if (parameters == null || parameters.Count == 0)
					{
						await Shell.Current.GoToAsync(route, true);
					}
					else
					{
						await Shell.Current.GoToAsync(route, true, parameters);
					}
				}
				catch (Exception ex)
				{
					Trace.WriteLine($"[Navigation] Failed to GoToAsync('{route}'): {ex}");
				}
			});
		}
		finally
		{
			_navLock.Release();
		}
	}

	/// <summary>
	/// Every occurrence is replaced, so VisitDetailsViewModel maps to VisitDetailsPage; a type name
	/// without the suffix is used unchanged.
	/// </summary>
	static string GetRoute(Type vmType) => vmType.Name.Replace("ViewModel", "Page");
}
