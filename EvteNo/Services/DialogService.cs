/*
 * Shows alerts, confirmations and action sheets on the page currently displayed, running each call
 * on the main thread. GetCurrentPage prefers the Shell's current page when Shell is the root and
 * otherwise uses the root page itself. When there is no page at all, alerts do nothing,
 * confirmations return false and action sheets return null.
 */
using Microsoft.Maui.ApplicationModel;
using EvteNo.Core.Services;

namespace EvteNo.Services;

public class DialogService : IDialogService
{
	// Obtiene la página actual (Shell o NavigationPage/ContentPage) de forma segura
	private static Page GetCurrentPage()
	{
		var root = Application.Current?.MainPage;

		// Si estás usando Shell
		if (root is Shell shell)
			return shell.CurrentPage ?? shell; // CurrentPage es ideal dentro de Shell

		// Cayendo a raíz (NavigationPage, ContentPage, etc.)
		return root;
	}

	public Task ShowAlertAsync(string message, string title, string buttonText) =>
		MainThread.InvokeOnMainThreadAsync(async () =>
		{
			var page = GetCurrentPage();
			if (page is not null)
			{
				await page.DisplayAlert(title, message, buttonText);
			}
		});

	public Task<bool> ShowConfirmAsync(string message, string title, string accept = "OK", string cancel = "Cancel") =>
		MainThread.InvokeOnMainThreadAsync(async () =>
		{
			var page = GetCurrentPage();
			if (page is null) return false;
			
			return await page.DisplayAlert(title, message, accept, cancel);
		});

	public Task<string> ShowActionSheetAsync(string title, string cancel, string destruction, params string[] buttons) =>
		MainThread.InvokeOnMainThreadAsync(async () =>
		{
			var page = GetCurrentPage();
			if (page is null) return null;
			
			// The text of the pressed button is returned, so callers compare it against the
			// cancel, destruction or button strings they passed in.
			return await page.DisplayActionSheet(title, cancel, destruction, buttons);
		});

	public Task ShowLoadingAsync(string message = "Cargando...")
	{
		return MainThread.InvokeOnMainThreadAsync(() =>
		{
		});
	}

	public Task HideLoadingAsync()
	{
		return MainThread.InvokeOnMainThreadAsync(() =>
		{
		});
	}
}
