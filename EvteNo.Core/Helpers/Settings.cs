using EvteNo.Core.Services;

namespace EvteNo.Core.Helpers;

/// <summary>
/// Values kept between runs, stored through the preferences store that the app hands in.
/// </summary>
public static class Settings
{
	const string LanguageIdKey = "language_id";
	const string UserIdKey = "user_id";
	const string VisitFilterKey = "visit_filter";
	const string AccessTokenKey = "access_token";
	const string CentersKey = "centers";
	const string CurrentPortalKey = "current_portal";
	const string CurrentCenterKey = "current_center";
	const string CurrentAgendaKey = "current_agenda";

	public static IPreferencesStore Store { get; set; }

	public static string LanguageId
	{
		get => Store.GetString(LanguageIdKey, "es");
		set => Store.SetString(LanguageIdKey, value);
	}

	public static string UserId
	{
		get => Store.GetString(UserIdKey, string.Empty);
		set => Store.SetString(UserIdKey, value);
	}

	/// <summary>
	/// The saved visits filter as XML; empty when none is saved.
	/// </summary>
	public static string VisitFilter
	{
		get => Store.GetString(VisitFilterKey, string.Empty);
		set => Store.SetString(VisitFilterKey, value);
	}

	public static string AccessToken
	{
		get => Store.GetString(AccessTokenKey, string.Empty);
		set => Store.SetString(AccessTokenKey, value);
	}

	/// <summary>
	/// The signed-in user's centres as XML.
	/// </summary>
	public static string Centers
	{
		get => Store.GetString(CentersKey, string.Empty);
		set => Store.SetString(CentersKey, value);
	}

	public static string CurrentPortal
	{
		get => Store.GetString(CurrentPortalKey, string.Empty);
		set => Store.SetString(CurrentPortalKey, value);
	}

	public static string CurrentCenter
	{
		get => Store.GetString(CurrentCenterKey, string.Empty);
		set => Store.SetString(CurrentCenterKey, value);
	}

	public static string CurrentAgenda
	{
		get => Store.GetString(CurrentAgendaKey, string.Empty);
		set => Store.SetString(CurrentAgendaKey, value);
	}

	/// <summary>
	/// Forgets the session: token, centres and current portal, centre and agenda.
	/// </summary>
	public static void ClearSession()
	{
		Store.Remove(AccessTokenKey);
		Store.Remove(CentersKey);
		Store.Remove(CurrentPortalKey);
		Store.Remove(CurrentCenterKey);
		Store.Remove(CurrentAgendaKey);
	}
}
