/*
 * Maps a MenuItemType to its icon file name for menu bindings. Conversion works in one direction
 * only.
 */
using System.Globalization;
using EvteNo.Core.Models.Enums;

namespace EvteNo.Converters;

/// <summary>
/// Menu icon file name for each menu item type.
/// </summary>
public class MenuItemTypeConverter : IValueConverter
{
	/// <summary>
	/// Any value that is not a MenuItemType, null included, gives null.
	/// </summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
		value switch
		{
			MenuItemType.Visits => "ic_visits.png",
			MenuItemType.Settings => "ic_settings.png",
			MenuItemType.About => "ic_about.png",
			_ => null
		};

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) =>
		throw new NotSupportedException();
}
