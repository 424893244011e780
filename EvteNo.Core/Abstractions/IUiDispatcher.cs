/*
 * Declares running actions on the UI thread, either fire-and-forget or awaited, and whether the
 * caller already is there.
 */
namespace EvteNo.Core.Abstractions;

public interface IUiDispatcher
{
	void RunOnUi(Action action);

	Task RunOnUiAsync(Action action);

	Task RunOnUiAsync(Func<Task> action);

	bool IsOnUiThread { get; }
}
