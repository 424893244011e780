using System.Globalization;
using EvteNo.Core.Models;

namespace EvteNo.Converters;

/// <summary>
/// A visit that is already over is grey; the others take the accent colour.
/// </summary>
public class VisitColorDisplayConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		var visit = value as Visit;
		var end = visit?.EndTime ?? visit?.StartTime;
		return end < DateTime.UtcNow ? Colors.Gray : Application.Current.Resources["Accent"];
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
		throw new NotSupportedException();
}
