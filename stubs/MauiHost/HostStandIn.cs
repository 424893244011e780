// Stand-in for the Android host, which no build here can target: it does the host's part and no
// more. It gives MAUI a dispatcher, starts the app through MauiProgram.CreateMauiApp(), gives the
// app and its window a handler that carries the app's services, creates the window, and creates
// the shell page that is current after each navigation, as the platform renderer would.
using EvteNo;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Dispatching;

namespace MauiHost;

public static class HostStandIn
{
	/// <summary>
	/// Starts the app and returns its window; shown tells each page that the window shows.
	/// </summary>
	public static Window Start(Action<Page> shown)
	{
		DispatcherProvider.SetCurrent(new DispatcherProviderStandIn());

		var mauiApp = MauiProgram.CreateMauiApp();
		var app = (Application)mauiApp.Services.GetRequiredService<IApplication>();
		var context = new MauiContext(mauiApp.Services);
		app.Handler = new HandlerStandIn(context);

		var window = (Window)((IApplication)app).CreateWindow(null);
		window.Handler = new HandlerStandIn(context);
		// A new root page has its window as parent only after the change is told.
		window.ChildAdded += (_, e) => Show((Page)e.Element, shown);
		Show(window.Page, shown);
		return window;
	}

	static void Show(Page root, Action<Page> shown)
	{
		if (root is Shell shell)
		{
			ShowShellPage(shell, shown);
			shell.PropertyChanged += (_, e) =>
			{
				if (e.PropertyName == nameof(Shell.CurrentState))
					ShowShellPage(shell, shown);
			};
		}
		else
		{
			shown(root);
		}
	}

	static void ShowShellPage(Shell shell, Action<Page> shown)
	{
		var content = (IShellContentController)shell.CurrentItem.CurrentItem.CurrentItem;
		var page = shell.CurrentItem.CurrentItem.Stack.LastOrDefault() ?? content.GetOrCreateContent();
		shown(page);
	}

	sealed class HandlerStandIn : IElementHandler
	{
		public HandlerStandIn(IMauiContext context) => MauiContext = context;

		public IMauiContext MauiContext { get; private set; }

		public IElement VirtualView { get; private set; }

		public object PlatformView => null;

		public void SetMauiContext(IMauiContext mauiContext) => MauiContext = mauiContext;

		public void SetVirtualView(IElement view) => VirtualView = view;

		public void UpdateValue(string property) { }

		public void Invoke(string command, object args) { }

		public void DisconnectHandler() => VirtualView = null;
	}

	sealed class DispatcherProviderStandIn : IDispatcherProvider
	{
		readonly DispatcherStandIn _dispatcher = new();

		public IDispatcher GetForCurrentThread() => _dispatcher;
	}

	/// <summary>
	/// Every thread counts as the UI thread: work runs at once on the calling thread.
	/// </summary>
	sealed class DispatcherStandIn : IDispatcher
	{
		public bool IsDispatchRequired => false;

		public bool Dispatch(Action action)
		{
			action();
			return true;
		}

		public bool DispatchDelayed(TimeSpan delay, Action action)
		{
			Task.Delay(delay).ContinueWith(_ => action());
			return true;
		}

		public IDispatcherTimer CreateTimer() => throw new NotSupportedException();
	}
}
