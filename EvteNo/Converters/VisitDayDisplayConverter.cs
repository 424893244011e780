using System.Globalization;
using EvteNo.Core.Helpers;
using EvteNo.Core.Models;
using EvteNo.Resx;

namespace EvteNo.Converters;

/// <summary>
/// The short weekday of a visit's start in Spain time, in the UI language.
/// </summary>
public class VisitDayDisplayConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
		value is Visit { StartTime: DateTime start }
			? start.ToSpainTimeZone(true).ToString("ddd", AppResources.Culture ?? culture)
			: string.Empty;

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
		throw new NotSupportedException();
}
