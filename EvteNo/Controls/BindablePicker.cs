namespace EvteNo.Controls;

/// <summary>
/// A Picker that shows, for each item, the property that DisplayProperty names.
/// </summary>
public class BindablePicker : Picker
{
	public static readonly BindableProperty DisplayPropertyProperty = BindableProperty.Create(
		nameof(DisplayProperty),
		typeof(string),
		typeof(BindablePicker),
		propertyChanged: (bindable, _, value) =>
			((BindablePicker)bindable).ItemDisplayBinding = value is string path ? new Binding(path) : null);

	public string DisplayProperty
	{
		get => (string)GetValue(DisplayPropertyProperty);
		set => SetValue(DisplayPropertyProperty, value);
	}
}
