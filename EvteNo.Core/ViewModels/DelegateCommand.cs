/*
 * Command that runs a synchronous action, ignores its parameter and never disables itself.
 */
using System.Windows.Input;

namespace EvteNo.Core.ViewModels;

public class DelegateCommand : ICommand
{
	readonly Action _execute;

	public event EventHandler CanExecuteChanged;

	public DelegateCommand(Action execute)
	{
		_execute = execute;
	}

	public bool CanExecute(object parameter) => true;

	public void Execute(object parameter)
	{
		_execute();
	}
}
