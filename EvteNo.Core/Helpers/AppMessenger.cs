/*
 * Static publish and subscribe hub: each Publish method hands the raising of its event to the
 * configured dispatcher, so subscribers run wherever the app chooses.
 */
using EvteNo.Core.Models.Visits;

namespace EvteNo.Core.Helpers;

/// <summary>
/// App-wide events; each is raised through the dispatcher that the app configures.
/// </summary>
public static class AppMessenger
{
	/// <summary>
	/// Until ConfigureUiDispatcher is called, events are raised at once on the publishing thread.
	/// </summary>
	static Action<Action> _uiDispatcher = action => action();

	public static event Action<VisitFilter> VisitsSearch;

	public static event Action<string> Logout;

	public static event Action<string> RefreshProfile;

	/// <summary>
	/// Replaces the dispatcher for every later publish; passing null makes publishing throw.
	/// </summary>
	public static void ConfigureUiDispatcher(Action<Action> uiDispatcher)
	{
		_uiDispatcher = uiDispatcher;
	}

	public static void PublishVisitsSearch(VisitFilter filter)
	{
		_uiDispatcher(() => VisitsSearch?.Invoke(filter));
	}

	public static void PublishLogout(string message)
	{
		_uiDispatcher(() => Logout?.Invoke(message));
	}

	public static void PublishRefreshProfile(string message)
	{
		_uiDispatcher(() => RefreshProfile?.Invoke(message));
	}
}
