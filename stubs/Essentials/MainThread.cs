// Stand-in for MAUI Essentials' MainThread, which has no implementation on plain net10.0: the
// work runs at once on the calling thread, which counts as the UI thread.
namespace Microsoft.Maui.ApplicationModel;

public static class MainThread
{
	public static bool IsMainThread => true;

	public static void BeginInvokeOnMainThread(Action action) => action();

	public static Task InvokeOnMainThreadAsync(Action action)
	{
		action();
		return Task.CompletedTask;
	}

	public static Task InvokeOnMainThreadAsync(Func<Task> funcTask) => funcTask();

	public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask) => funcTask();
}
