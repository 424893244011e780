using System.Windows.Input;

namespace EvteNo.Core.ViewModels;

/// <summary>
/// Runs an asynchronous action with a typed parameter; a parameter of another type arrives as the
/// type's default.
/// </summary>
public class AsyncCommand<T> : ICommand
{
	readonly Func<T, Task> _execute;

	public event EventHandler CanExecuteChanged;

	public AsyncCommand(Func<T, Task> execute)
	{
		_execute = execute;
	}

	public bool CanExecute(object parameter) => true;

	public async void Execute(object parameter)
	{
		await _execute(parameter is T value ? value : default);
	}
}
