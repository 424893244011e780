/*
 * Shows alerts, yes/no confirmations, action sheets and a loading indicator. The confirmation
 * defaults to OK and Cancel buttons.
 */
namespace EvteNo.Core.Services;

public interface IDialogService
{
	Task ShowAlertAsync(string message, string title, string buttonText);

	Task<bool> ShowConfirmAsync(string message, string title, string accept = "OK", string cancel = "Cancel");

	Task<string> ShowActionSheetAsync(string title, string cancel, string destruction, params string[] buttons);

	Task ShowLoadingAsync(string message = "Cargando...");

	Task HideLoadingAsync();
}
