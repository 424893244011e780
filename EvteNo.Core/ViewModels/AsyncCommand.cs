using System.Windows.Input;

namespace EvteNo.Core.ViewModels;

/// <summary>
/// Runs an asynchronous action; the command can always execute.
/// </summary>
public class AsyncCommand : ICommand
{
	readonly Func<object, Task> _execute;

	public event EventHandler CanExecuteChanged;

	public AsyncCommand(Func<Task> execute)
		: this(_ => execute())
	{
	}

	public AsyncCommand(Func<object, Task> execute)
	{
		_execute = execute;
	}

	public bool CanExecute(object parameter) => true;

	public async void Execute(object parameter)
	{
		await _execute(parameter);
	}
}
