using System.Globalization;

namespace EvteNo.Core.Helpers;

public static class Extensions
{
	static readonly TimeZoneInfo SpainTimeZone = TimeZoneInfo.FindSystemTimeZoneById("Europe/Madrid");

	/// <summary>
	/// Converts to Spain's time; isUtc tells that the value is UTC whatever its Kind, otherwise it
	/// is read as local time. E.g. 23:30 UTC in summer is 01:30 the next day in Spain.
	/// </summary>
	public static DateTime ToSpainTimeZone(this DateTime date, bool isUtc)
	{
		var utc = isUtc ? DateTime.SpecifyKind(date, DateTimeKind.Utc) : date.ToUniversalTime();
		return TimeZoneInfo.ConvertTimeFromUtc(utc, SpainTimeZone);
	}

	/// <summary>
	/// Capitalises each word, e.g. "CENTRO NORTE" gives "Centro Norte".
	/// </summary>
	public static string ToProper(this string text)
	{
		if (string.IsNullOrEmpty(text))
			return text;

		var textInfo = CultureInfo.InvariantCulture.TextInfo;
		return textInfo.ToTitleCase(textInfo.ToLower(text));
	}
}
