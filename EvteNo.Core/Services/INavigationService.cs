/*
 * Navigates by view model type, given generically or as a Type and optionally with a parameter,
 * and can go back or drop the last back-stack page.
 */
using EvteNo.Core.ViewModels;

namespace EvteNo.Core.Services;

public interface INavigationService
{
	Task InitializeAsync();

	Task NavigateToAsync<TViewModel>() where TViewModel : ViewModelBase;

	Task NavigateToAsync<TViewModel>(object parameter) where TViewModel : ViewModelBase;

	Task NavigateToAsync(Type viewModelType);

	Task NavigateToAsync(Type viewModelType, object parameter);

	Task NavigateBackAsync();

	Task RemoveLastFromBackStackAsync();
}
