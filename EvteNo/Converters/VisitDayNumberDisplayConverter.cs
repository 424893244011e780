using System.Globalization;
using EvteNo.Core.Helpers;
using EvteNo.Core.Models;

namespace EvteNo.Converters;

/// <summary>
/// The day of the month of a visit's start in Spain time.
/// </summary>
public class VisitDayNumberDisplayConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
		value is Visit { StartTime: DateTime start } ? start.ToSpainTimeZone(true).Day.ToString() : string.Empty;

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
		throw new NotSupportedException();
}
