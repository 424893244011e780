/*
 * Describes a menu entry by its title, its kind and the view model type it opens. Only the enabled
 * and selected flags raise change events.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using EvteNo.Core.Models.Enums;

namespace EvteNo.Core.Models;

/// <summary>
/// One side menu entry; IsEnabled and IsSelected notify so the menu's triggers follow them.
/// </summary>
public class MenuItem : INotifyPropertyChanged
{
	bool _isEnabled;
	bool _isSelected;

	public event PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	/// Title, MenuItemType and ViewModelType raise no change event, so bindings see only the values
	/// set before binding.
	/// </summary>
	public string Title { get; set; }

	public MenuItemType MenuItemType { get; set; }

	public Type ViewModelType { get; set; }

	public bool IsEnabled
	{
		get => _isEnabled;
		set
		{
			// The event is raised even when the new value equals the old one.
			_isEnabled = value;
			OnPropertyChanged();
		}
	}

	public bool IsSelected
	{
		get => _isSelected;
		set
		{
			_isSelected = value;
			OnPropertyChanged();
		}
	}

	void OnPropertyChanged([CallerMemberName] string propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
