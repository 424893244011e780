/*
 * Formats a visit's time span by converting its UTC times to Spain time. A visit without a start
 * shows nothing.
 */
using System.Globalization;
using EvteNo.Core.Helpers;
using EvteNo.Core.Models;

namespace EvteNo.Converters;

/// <summary>
/// A visit's start and end in Spain time, e.g. "09:30 - 10:00".
/// </summary>
public class VisitTimeDisplayConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value is not Visit { StartTime: DateTime start } visit)
			return string.Empty;

		var text = start.ToSpainTimeZone(true).ToString("HH:mm");
		// A missing end shows only the start, e.g. 07:30 UTC in summer shows 09:30 alone.
		return visit.EndTime is DateTime end ? $"{text} - {end.ToSpainTimeZone(true):HH:mm}" : text;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
		throw new NotSupportedException();
}
