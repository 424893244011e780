namespace EvteNo.Core.Helpers;

public static class GlobalSettings
{
	/// <summary>
	/// Months ahead of today that the default visits range covers.
	/// </summary>
	public const int VisitsMonth = 1;

	/// <summary>
	/// Base address of the EvteNo API; it points at this machine unless it is set elsewhere.
	/// </summary>
	public static string BaseAddress { get; set; } = "http://localhost:5080/";
}
