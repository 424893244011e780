/*
 * Inverts a boolean in both directions; null or non-boolean input counts as false and so gives
 * true.
 */
using System.Globalization;

namespace EvteNo.Converters;

public class NegateBooleanConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
		!(value is bool boolean && boolean);

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
		!(value is bool boolean && boolean);
}
