/*
 * Base of the view models: it keeps the dialog, navigation and UI dispatcher services passed to
 * its constructor, and raises PropertyChanged for Title and IsBusy. Subclasses override
 * InitializeAsync to receive navigation data. Both RaisePropertyChanged overloads end in the same
 * event, one taking a name and one an expression.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using EvteNo.Core.Abstractions;
using EvteNo.Core.Services;

namespace EvteNo.Core.ViewModels;

public abstract class ViewModelBase : INotifyPropertyChanged
{
	string _title = string.Empty;
	bool _isBusy;

	public event PropertyChangedEventHandler PropertyChanged;

	protected ViewModelBase(IDialogService dialogService, INavigationService navigationService, IUiDispatcher uiDispatcher)
	{
		DialogService = dialogService;
		NavigationService = navigationService;
		Ui = uiDispatcher;
	}

	public IDialogService DialogService { get; }

	public INavigationService NavigationService { get; }

	public IUiDispatcher Ui { get; }

	public string Title
	{
		get => _title;
		set
		{
			_title = value;
			RaisePropertyChanged(() => Title);
		}
	}

	public bool IsBusy
	{
		get => _isBusy;
		set
		{
			// The change is raised even when the value is unchanged, so every set refreshes the
			// bindings.
			_isBusy = value;
			RaisePropertyChanged(() => IsBusy);
		}
	}

	/// <summary>
	/// The default ignores the navigation data and completes at once.
	/// </summary>
	public virtual Task InitializeAsync(object navigationData) => Task.CompletedTask;

	/// <summary>
	/// Raises the change of the property that the expression reads, e.g. () => Title.
	/// </summary>
	public void RaisePropertyChanged<T>(Expression<Func<T>> property)
	{
		// Only a member-access body such as () => Title works; any other expression throws
		// InvalidCastException.
		RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
	}

	public void RaisePropertyChanged([CallerMemberName] string propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
