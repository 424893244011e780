using EvteNo.Core.Abstractions;
using EvteNo.Core.Services;
using EvteNo.Core.ViewModels;
using EvteNo.Resx;

namespace EvteNo.ViewModels;

/// <summary>
/// The app's name and version, read from the app's assembly.
/// </summary>
public class AboutViewModel : ViewModelBase
{
	public AboutViewModel(IDialogService dialogService, INavigationService navigationService, IUiDispatcher uiDispatcher)
		: base(dialogService, navigationService, uiDispatcher)
	{
		Title = AppResources.AboutMenuItem;
	}

	public string AppName => typeof(AboutViewModel).Assembly.GetName().Name;

	public string Version => typeof(AboutViewModel).Assembly.GetName().Version?.ToString(3);
}
